/*
 * Drives one level button on the classic-mode level grid. UpdateButton reads the ClassicLevel
 * attached to the NGUIClick, shows its number, star and gift marker, and styles the button as
 * locked or unlocked. A click opens the challenge info dialog with that level, but only while the
 * level is unlocked.
 */
using Song.Unity;
using Song.Unity.UI;
using UnityEngine;
using jalriNor.Excel;
using jalriNor.Unity.GameObjects;

public class ClassicLevelButton : MonoBehaviour {
	private ClassicLevel classicLevel;

	private UILabel lbIndex;
	private GameObject goUnlock;
	private GameObject goLock;
	private GameObject goStar;
	private GameObject goPresent;

	private void Awake() {
		GetComponent<NGUIClick>().onClick += ButtonClick;

		lbIndex = UnityHelper.FindTheChildNode(gameObject, "Label_guanka").GetComponent<UILabel>();
		goUnlock = UnityHelper.FindTheChildNode(gameObject, "juxing_huang").gameObject;
		goStar = UnityHelper.FindTheChildNode(gameObject, "xingxing").gameObject;
		goPresent = gameObject.FindChildRecursive("juxing_liwu").gameObject;
	}

	private void ButtonClick(GameObject go, object obj) {
		if (IsUnlock(classicLevel)) {
			SingletonScript<UIManager>.Instance.Show(UIConfig.DlgChallengeInfo, classicLevel);
		}
	}

	private bool IsUnlock(ClassicLevel level) {
		// A level is unlocked when it is at most one past the completed count: with
		// classic_complete_count 4, levels 1 through 5 are open and level 6 stays locked.
		return Release.unlockAllLevel || level.levelIndex <= GameContext.Instance.classic_complete_count + 1;
	}

	/// <summary>
	/// Updates the view.
	/// </summary>
	public void UpdateButton() {
		UIAnchor[] anchors = GetComponentsInChildren<UIAnchor>();
		foreach (var item in anchors) {
			item.rePosition();		
		}
		UIStretch[] stretchs = GetComponentsInChildren<UIStretch>();
		foreach (var item in stretchs) {
			item.Resize();
		}
		// The caller must set NGUIClick.obj before calling this, and ButtonClick later relies on
		// this field.
		classicLevel = (ClassicLevel)GetComponent<NGUIClick>().obj;
		lbIndex.text = classicLevel.levelIndex.ToString();
		goStar.SetActive(classicLevel.complete);
		goPresent.SetActive(false);
		// The gift marker shows only for levels whose giftIcon is 1 and that are not yet complete.
		if (classicLevel.giftIcon == 1) {
			goPresent.SetActive(!classicLevel.complete);
		}

		if (IsUnlock(classicLevel)) {
			SetUnlock();
		} else {
			SetLock();
		}
	}

	public void SetLock() {
		goUnlock.SetActive(false);
		lbIndex.color = new Color(166/255f, 190/255f, 196/255f);
		lbIndex.effectStyle = UILabel.Effect.None;
	}

	public void SetUnlock() {
		goUnlock.SetActive(true);
		lbIndex.color = Color.white;
		lbIndex.effectStyle = UILabel.Effect.Outline;
	}
}
