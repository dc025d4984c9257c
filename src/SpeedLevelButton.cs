/*
 * Drives one speed-mode level button. UpdateButton reads the SpeedLevel from NGUIClick.obj and
 * shows its number and completion star. Any click switches to that level, with no lock check.
 */
using Song.Unity;
using UnityEngine;
using jalriNor.Excel;

public class SpeedLevelButton : MonoBehaviour {
	private SpeedLevel speedLevel;

	private UILabel levelIndex;
	private GameObject goComplete;
	private GameObject goStar;

	private void Awake() {
		GetComponent<NGUIClick>().onClick += ButtonClick;
		
		levelIndex = UnityHelper.FindTheChildNode(gameObject, "Label_guanka").GetComponent<UILabel>();
		goComplete = UnityHelper.FindTheChildNode(gameObject, "juxing_huang").gameObject;
		goStar = UnityHelper.FindTheChildNode(gameObject, "xingxing").gameObject;
	}

	private void ButtonClick(GameObject go, object obj) {
		SingletonScript<OldGameManager>.Instance.ChangeToSpeed(speedLevel);
	}

	/// <summary>
	/// Updates the view.
	/// </summary>
	public void UpdateButton() {
		speedLevel = (SpeedLevel)GetComponent<NGUIClick>().obj;
		levelIndex.text = speedLevel.levelIndex.ToString();
		// The complete marker stays hidden whatever the level's state.
		goComplete.SetActive(false);
		goStar.SetActive(speedLevel.complete);
	}
}
