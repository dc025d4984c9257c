using jalriNor.Cs;

namespace Game
{
    /// <summary>
    /// Process-wide flags.
    /// </summary>
    public class GlobalData : Singleton<GlobalData>
    {
        /// <summary>
        /// Set once the game was started through GameLaunch and the scene switcher.
        /// </summary>
        public bool isFromLaunch;

        /// <summary>
        /// While set, the back key and the guarded buttons ignore input.
        /// </summary>
        public bool frozeClick;
    }
}
