/*
 * Three display modes for a form, numbered 0 to 2 implicitly.
 */
namespace Song.Unity.UI
{
    public enum UIFormShowType
    {
        Normal,
        ReverseChange,
        HideOther
    }
}
