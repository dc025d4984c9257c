/*
 * Popup that shows a classic level's name and target. Show takes the ClassicLevel as its first
 * message, which is how ClassicLevelButton passes it. The start button hands that stored level to
 * GameManager.StartChallengeLevel, and the other button acts as back.
 */
using Control;
using Song.Unity;
using Song.Unity.UI;
using UnityEngine;
using jalriNor.Excel;

public class DlgChallengeInfo : PopUpUIForm {
	public UILabel lbTitle;
	public UILabel lbTarget;

	public ClassicLevel classicLevel;

	public override void Awake() {
		base.Awake();
		Type.showType = UIFormShowType.Normal;

		lbTitle = UnityHelper.FindTheChildNode(gameObject, "label_popup_05_shouji_01").GetComponent<UILabel>();
		lbTarget = UnityHelper.FindTheChildNode(gameObject, "label_popup_05_shouji_02").GetComponent<UILabel>();
	}

	public override void Show(params object[] messages) {
		base.Show(messages);
		// With no messages, the labels and classicLevel keep what the previous Show set.
		if (messages.Length > 0) {
			classicLevel = (ClassicLevel)messages[0];
			lbTitle.text = classicLevel.name;
			lbTarget.text = classicLevel.target;
		}
	}

	public override void OnClick(GameObject go) {
		switch (go.name) {
		case "popup_05_anniu_01":
			ClickBackKey();
			break;
		case "popup_05_anniu_02":
			SingletonScript<GameManager>.Instance.StartChallengeLevel(classicLevel);
			break;
		}
	}

	public override void OnDrag(GameObject go, Vector2 delta) { }
	public override void OnPress(GameObject go, bool pressed) { }
	public override void OnHover(GameObject go, bool isOver) { }
}
