/*
 * Persistent back button that forwards btn_back clicks to UIManager.ClickBackKey.
 */
using Game;
using Song.Unity;
using Song.Unity.UI;
using UnityEngine;
using jalriNor.Cs;

namespace UI.UIForms {
    public class FixedBtnBack : FixedUIForm {
        public override void Awake() {
            base.Awake();
            Type.showType = UIFormShowType.Normal;
        }

        public override void OnClick(GameObject go) {
            // While GlobalData.frozeClick is set, every click on this form is dropped, including
            // the back button.
            if (Singleton<GlobalData>.Instance.frozeClick) {
                return;
            }
            switch (go.name) {
                case "btn_back":
                    SingletonScript<UIManager>.Instance.ClickBackKey();
                    break;
            }
        }
    }

}
