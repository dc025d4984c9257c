/*
 * Base for anchor pages, which SdUIManager shows over the current page, without a top bar.
 */
using jalriNor.Unity;
using UnityEngine;
using SdExtension.ScreenEffect;

namespace brinenor.ui
{
    public abstract class AbsAnchorPage :AbsPage
    {
        public AbsAnchorPage(UILife life, string prefabName) : base(life, PageType.Anchor,false,prefabName) {}
    }
}
