namespace Song.Unity.UI
{
    /// <summary>
    /// A fixed form drawn by the top camera, outside the back stack.
    /// </summary>
    public class TopCameraUIForm : BaseUIForm
    {
        protected override UIFormType FormType
        {
            get { return UIFormType.TopCamera; }
        }
    }
}
