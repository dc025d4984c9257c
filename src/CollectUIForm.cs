/*
 * Popup that lists up to three collection goals of a word level and starts that level. Show takes
 * the WordLevel as its first message. It walks the eight item counts in a fixed order and writes
 * each positive count into the next free slot. UpdatePos then lays the slots out by how many were
 * filled, and the start button hands the stored level to OldGameManager.
 */
using Song.Unity;
using Song.Unity.UI;
using UnityEngine;
using jalriNor.Excel;

public class CollectUIForm : PopUpUIForm {
	public UILabel lbTitle;
	public UISprite target1;
	public UISprite target2;
	public UISprite target3;
	public UILabel lbCount1;
	public UILabel lbCount2;
	public UILabel lbCount3;

	private UIAnchor anchor1;
	private UIAnchor anchor2;
	private UIAnchor anchor3;
	private UIAnchor lbAnchor1;
	private UIAnchor lbAnchor2;
	private UIAnchor lbAnchor3;

	public WordLevel wordLevel;

	public override void Awake() {
		base.Awake();
		Type.showType = UIFormShowType.ReverseChange;

		lbTitle = UnityHelper.FindTheChildNode(gameObject, "label_popup_04_shouji_01").GetComponent<UILabel>();
		target1 = UnityHelper.FindTheChildNode(gameObject, "popup_04_tanchuang_01").GetComponent<UISprite>();
		target2 = UnityHelper.FindTheChildNode(gameObject, "popup_04_tanchuang_02").GetComponent<UISprite>();
		target3 = UnityHelper.FindTheChildNode(gameObject, "popup_04_tanchuang_03").GetComponent<UISprite>();
		lbCount1 = UnityHelper.FindTheChildNode(gameObject, "label_popup_04_tanchuang_01").GetComponent<UILabel>();
		lbCount2 = UnityHelper.FindTheChildNode(gameObject, "label_popup_04_tanchuang_02").GetComponent<UILabel>();
		lbCount3 = UnityHelper.FindTheChildNode(gameObject, "label_popup_04_tanchuang_03").GetComponent<UILabel>();

		anchor1 = target1.GetComponent<UIAnchor>();
		anchor2 = target2.GetComponent<UIAnchor>();
		anchor3 = target3.GetComponent<UIAnchor>();
		lbAnchor1 = lbCount1.GetComponent<UIAnchor>();
		lbAnchor2 = lbCount2.GetComponent<UIAnchor>();
		lbAnchor3 = lbCount3.GetComponent<UIAnchor>();
	}

	public void StartGame() {
		SingletonScript<OldGameManager>.Instance.StartWordLevel(wordLevel);
	}

	public void Cancel() {
	}

	public override void Show(params object[] messages) {
		base.Show(messages);
		if (messages.Length > 0) {
			// The cast requires the first message to be a WordLevel.
			wordLevel = (WordLevel)messages[0];
			// index is the next slot to fill and starts at 1. After the calls it is one past the
			// number of goals found: spanner 2, screw 5 and every other count 0 leave it at 3.
			int index = 1;
			lbTitle.text = wordLevel.name;
			UpdateWord(ref index, WordState.SPANNER, wordLevel.spannerCount);
			UpdateWord(ref index, WordState.HAMMER, wordLevel.hammerCount);
			UpdateWord(ref index, WordState.TOOLKIT, wordLevel.toolkitCount);
			UpdateWord(ref index, WordState.SCREW, wordLevel.screwCount);
			UpdateWord(ref index, WordState.SCREWDRIVER, wordLevel.screwdriverCount);
			UpdateWord(ref index, WordState.NUT, wordLevel.nutCount);
			UpdateWord(ref index, WordState.SPRAY, wordLevel.sprayCount);
			UpdateWord(ref index, WordState.BOX, wordLevel.boxCount);
			UpdatePos(index);
		}
	}

	/// <summary>
	/// Zero or negative counts are skipped and use no slot. Past the third goal the index still
	/// rises but nothing is written, so at most three goals show.
	/// </summary>
	private void UpdateWord(ref int index, WordState wordState, int count) {
		if (count <= 0) {
			return;
		}
		switch (index) {
		case 1:
			target1.spriteName = Utils.GetWordPicYes(wordState);
			lbCount1.text = "x" + count;
			break;
		case 2:
			target2.spriteName = Utils.GetWordPicYes(wordState);
			lbCount2.text = "x" + count;
			break;
		case 3:
			target3.spriteName = Utils.GetWordPicYes(wordState);
			lbCount3.text = "x" + count;
			break;
		}
		index++;
	}

	/// <summary>
	/// With three goals the first two slots move left to make room for the third; otherwise the two
	/// slots spread wider and the third is hidden, and with one goal the second too.
	/// </summary>
	private void UpdatePos(int count) {
		// count is the slot index from Show, one past the number of goals. So count > 2 means at
		// least two goals, and count > 3 means three or more.
		target2.gameObject.SetActive(count > 2);
		lbCount2.gameObject.SetActive(count > 2);
		if (count > 3) {
			anchor1.relativeOffset.x = 0.21f;
			anchor2.relativeOffset.x = 0.46f;
			lbAnchor1.relativeOffset.x = 0.31f;
			lbAnchor2.relativeOffset.x = 0.56f;
			target3.gameObject.SetActive(true);
			lbCount3.gameObject.SetActive(true);
		} else {
			anchor1.relativeOffset.x = 0.32f;
			anchor2.relativeOffset.x = 0.6f;
			lbAnchor1.relativeOffset.x = 0.42f;
			lbAnchor2.relativeOffset.x = 0.7f;
			target3.gameObject.SetActive(false);
			lbCount3.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Buttons are told apart by GameObject name: the first calls Cancel and the second calls
	/// StartGame.
	/// </summary>
	public override void OnClick(GameObject go) {
		switch (go.name) {
		case "popup_04_anniu_01":
			Cancel();
			break;
		case "popup_04_anniu_02":
			StartGame();
			break;
		}
	}

	/// <summary>
	/// Drag, press and hover are ignored by this popup.
	/// </summary>
	public override void OnDrag(GameObject go, Vector2 delta) { }
	public override void OnPress(GameObject go, bool pressed) { }
	public override void OnHover(GameObject go, bool isOver) { }
}
