/*
 * Base for full-screen pages. Showing one makes SdUIManager close open dialogs and the previous
 * full-screen page.
 */
using UnityEngine;
using brinenor.ui;

namespace brinenor.ui
{
    public abstract class AbsFullScreenPage : AbsPage
    {
        public AbsFullScreenPage(UILife life,bool hasTopbar, string prefabName) : base(life, PageType.FullScreen,hasTopbar, prefabName)
        {
        }
    }
}
