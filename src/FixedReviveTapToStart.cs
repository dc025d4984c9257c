/*
 * Tap-to-continue overlay. Showing it hides the pause button; tapping the background closes the
 * overlay, restores the pause button and calls GameManager.ReviveStart.
 */
using Control;
using Song.Unity;
using Song.Unity.UI;
using UnityEngine;

public class FixedReviveTapToStart : FixedUIForm {
    public override void Awake() {
        base.Awake();
        Type.showType = UIFormShowType.Normal;
    }

    public override void Show(params object[] messages) {
        base.Show(messages);
        SingletonScript<UIManager>.Instance.Close("FixedBtnPause");
    }

    public override void OnClick(GameObject go) {
        switch (go.name) {
            case "revive_level_bg":
                SingletonScript<UIManager>.Instance.Close("FixedReviveTapToStart");
                SingletonScript<UIManager>.Instance.Show("FixedBtnPause");
                // ReviveStart runs only after the pause button is back on screen.
                SingletonScript<GameManager>.Instance.ReviveStart();
                break;
        }
    }


}
