namespace Song.Unity.UI
{
    /// <summary>
    /// A pop-up dialogue.
    /// </summary>
    public class PopUpUIForm : BaseUIForm
    {
        protected override UIFormType FormType
        {
            get { return UIFormType.Dialogue; }
        }
    }
}
