/*
 * Credits popup that closes through the back-key path when its close button is clicked.
 */
using Song.Unity.UI;
using UnityEngine;
using jalriNor.Unity.GameObjects;

public class DlgCredits : PopUpUIForm {
	private UIScrollView scrollView;

	public override void Awake() {
		base.Awake();
		scrollView = transform.FindComponent<UIScrollView>("credits_tanchuang/Scroll View");
		// The scroll view's panel gets depth 22, one above the form's panel at 21, so NGUI draws
		// the list over the dialog.
		scrollView.GetComponent<UIPanel>().depth = 22;
		panel.depth = 21;
		Type.showType = UIFormShowType.ReverseChange;
	}

	public override void OnClick(GameObject go) {
		switch (go.name) {
		case "credits_close":
			ClickBackKey();
			break;
		}
	}

	public override void OnDrag(GameObject go, Vector2 delta) { }
	public override void OnPress(GameObject go, bool pressed) { }
	public override void OnHover(GameObject go, bool isOver) { }
}
