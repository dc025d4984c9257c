namespace Song.Unity.UI
{
    /// <summary>
    /// A full-screen page.
    /// </summary>
    public class FullScreenUIForm : BaseUIForm
    {
        protected override UIFormType FormType
        {
            get { return UIFormType.Page; }
        }
    }
}
