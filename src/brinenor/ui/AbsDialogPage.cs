/*
 * Base for popup pages. After AbsPage builds the prefab, the constructor wires an optional close
 * button, found at ClosePath, to go back to the previous page. It also sets panel depths so the
 * dialog draws above other UI, then hides the dialog again. Show can play an opening scale tween.
 */
using UnityEngine;
using jalriNor.Unity;
using jalriNor.Unity.GameObjects;
using player.Util.ngui;
using Song.Unity;
using Song.Unity.UI;
using SdExtension.ScreenEffect;

namespace brinenor.ui
{
    public abstract class AbsDialogPage : AbsPage
    {
        protected UIPanel uiPanel;
        protected abstract string ClosePath();
     
        public int dialogDepth = 200;

        protected bool openAnimation = true;

        public AbsDialogPage(UILife life, string prefabName) : base(life, PageType.Dialogue,false, prefabName)
        {
            // The base constructor left the prefab inactive. Activating it lets
            // GetComponentsInChildren below find the child panels, which it skips while they are
            // inactive. ClosePath is called from this constructor, so overrides must not rely on
            // fields set in a subclass constructor.
            panelTrans.gameObject.SetActiveRecursively(true);
            if (ClosePath() != string.Empty && panelTrans.Find(ClosePath()) != null)
            {

                UIWidget widget = panelTrans.FindComponent<UIWidget>(ClosePath());
                if (widget != null)
                {
                    NGUITools.AddMissingComponent<BoxCollider>(widget.gameObject);
                }
                GameObjectHelper.AddButtonScriptInChild(panelTrans,ClosePath(), BtnClosePage, GameObjectHelper.BtnType.Normal, false);
            }

            //fix dialog depth
            uiPanel = panelTrans.GetComponent<UIPanel>();
            uiPanel.depth = dialogDepth;
            UIPanel[] panels = panelTrans.GetComponentsInChildren<UIPanel>();
            for (int i = 0; i < panels.Length; i++)
            {
                UIPanel panel = panels[i];
                if (panel != uiPanel)
                {
                    // Children are numbered by array index, so with panels [root, a, b], a gets
                    // 202 and b gets 203.
                    panel.depth = dialogDepth + 1 + i;
                }
            }
            panelTrans.gameObject.SetActiveRecursively(false);
        }

        

        /// <summary>
        /// 关闭弹窗
        /// </summary>
        protected virtual void BtnClosePage()
        {
            jalriNor.Unity.GlobalSingletonScript<SdUIManager>.Instance.Last();
        }

        public override void Show(params object[] parms)
        {
            base.Show(parms);
            if (openAnimation)
            {
                GameObject.AddScaleTween(0.5f, 1.0f, 0.1f, UITweener.Style.Once, false,OnShowAnimationFinished);
            }
        }

        protected virtual void OnShowAnimationFinished()
        {
            
        }

        public override void Close()
        {
            base.Close();
        }


    }

}
