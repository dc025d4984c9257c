/*
 * Page kinds: FullScreen is set to 0, and Dialogue and Anchor follow as 1 and 2.
 */
namespace brinenor.ui
{
    public enum PageType
    {
        FullScreen = 0,

        Dialogue,

        Anchor
    }
}
