/*
 * Four form categories, Page, Dialogue, Fixed and TopCamera, numbered 0 to 3.
 */
namespace Song.Unity.UI
{
    public enum UIFormType
    {
        Page,
        Dialogue,
        Fixed,
        TopCamera
    }
}
