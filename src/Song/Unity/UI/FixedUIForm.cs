namespace Song.Unity.UI
{
    /// <summary>
    /// A fixed form (coin counter, pause or back button, ...) shown beside the pages, outside the back stack.
    /// </summary>
    public class FixedUIForm : BaseUIForm
    {
        protected override UIFormType FormType
        {
            get { return UIFormType.Fixed; }
        }
    }
}
