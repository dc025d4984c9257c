/*
 * Previous and next buttons for the skin page, moved to the top_camera layer. Clicks are ignored
 * while GlobalData.frozeClick is set; otherwise they step PageSkin backward or forward.
 */
using Song.Unity.UI;
using Song.Unity.GameObjects;
using UnityEngine;

namespace UI.UIForms
{
    public class FixedSkinNavi : TopCameraUIForm
    {
        public override void Awake()
        {
            base.Awake();
            GameObjectHelper.SetLayer(transform, "top_camera", true);
        }

        #region BaseUIForm抽象方法

        public override void OnClick(GameObject go)
        {
            if (jalriNor.Cs.Singleton<Game.GlobalData>.Instance.frozeClick)
                return;

            switch (go.name)
            {
                case "btn_last":
                    Song.Unity.SingletonScript<UIManager>.Instance.GetPage<PageSkin>().PreSkin();
                    break;
                case "btn_next":
                    Song.Unity.SingletonScript<UIManager>.Instance.GetPage<PageSkin>().NextSkin();
                    break;
            }
        }

        #endregion
    }
}
