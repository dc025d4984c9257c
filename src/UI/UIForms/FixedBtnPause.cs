/*
 * Persistent pause button form: a click on btn_pause calls GameManager.OnPause, and any other
 * clicked object is ignored.
 */
using Control;
using Song.Unity;
using Song.Unity.UI;
using UnityEngine;

namespace UI.UIForms {
    public class FixedBtnPause : FixedUIForm {
        public override void Awake() {
            base.Awake();
            Type.showType = UIFormShowType.Normal;
        }

        public override void OnClick(GameObject go) {
            switch (go.name) {
                case "btn_pause":
                    SingletonScript<GameManager>.Instance.OnPause();
                    break;
            }
        }
    }

}
