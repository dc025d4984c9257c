using UnityEngine;

namespace jalriNor.UI
{
    /// <summary>
    /// What a UI action happened on.
    /// </summary>
    public class UIEvent
    {
        public GameObject gameObject;

        public UIEvent(GameObject gameObject)
        {
            this.gameObject = gameObject;
        }
    }
}
