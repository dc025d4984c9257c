/*
 * Two UI lifetime scopes, Global at 0 and Local at 1.
 */
namespace brinenor.ui
{
    public enum UILife
    {
        Global,

        Local
    }
}
