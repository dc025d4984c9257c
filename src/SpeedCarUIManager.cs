/*
 * Registers every UI form of the game by name and handles the back key. UIConfig holds the form
 * names as constants. Init reads them by reflection, maps each name to a prefab path and then
 * loads the loading page, while PreLoadUI loads all of the forms.
 */
using System;
using System.Reflection;
using Game;
using Song.Unity.UI;
using UnityEngine;

/// <summary>
/// The value of each constant, not its field name, is the form key and prefab name, so DlgCredit
/// resolves to "DlgCredits". Any public field added here is registered and preloaded.
/// </summary>
public class UIConfig {
	public const string PageMain = "PageMain";
	public const string PageLoading = "PageLoading";
	public const string PageInGameEndless = "PageInGameEndless";
	public const string PageInGameClassic = "PageInGameClassic";
	public const string PageInGameSpeed = "PageInGameSpeed";
	public const string PageInGameRace = "PageInGameRace";
	public const string PageRevive = "PageRevive";
	public const string PageSkin = "PageSkin";
	public const string PageChallenge = "PageChallenge";
	public const string PageChallengeFail = "PageChallengeFail";
	public const string PageChallengeWin = "PageChallengeWin";
	public const string PageQuit = "PageQuit";
	public const string DlgAdTest = "DlgAdTest";
	public const string DlgDailyBonus = "DlgDailyBonus";
	public const string DlgPause = "DlgPause";
	public const string DlgSetting = "DlgSetting";
	public const string DlgCredit = "DlgCredits";
	public const string DlgIAP = "DlgIAP";
	public const string DlgNotEnoughGold = "DlgNotEnoughGold";
	public const string DlgNewSkinUnlock = "DlgNewSkinUnlock";
	public const string DlgRate = "DlgRate";
	public const string DlgChallengeInfo = "DlgChallengeInfo";
	
	public const string FixedScoreTextEffect = "FixedScoreTextEffect";
	public const string FixedCoin = "FixedCoin";
	public const string FixedBtnBack = "FixedBtnBack";
	public const string FixedBtnPause = "FixedBtnPause";
	public const string FixedReviveTapToStart = "FixedReviveTapToStart";
	public const string FixedSkinNavi = "FixedSkinNavi";
	public const string FixedTutor = "FixedTutor";
	public const string FixedDebug = "FixedDebug";
}

public class SpeedCarUIManager : UIManager {
	private string Path(string name) {
		// For example, "PageMain" becomes "Prefabs/UIPage/PageMain".
		return "Prefabs/UIPage/" + name;
	}

	public override void Init() {
		Type type = typeof(UIConfig);
		UIConfig config = new UIConfig();
		// GetFields returns the public fields, constants included. Static values ignore the
		// instance passed to GetValue.
		FieldInfo[] infos = type.GetFields();
		for (int i = 0; i < infos.Length; i++) {
			string name = infos[i].GetValue(config) as string;
			DicFormPaths.Add(name, Path(name));
		}
		// Paths must be registered before any form loads, so this call comes after the loop.
		LoadUIForm(UIConfig.PageLoading);
	}

	public override void PreLoadUI() {
		Type type = typeof(UIConfig);
		UIConfig config = new UIConfig();
		FieldInfo[] infos = type.GetFields();
		for (int i = 0; i < infos.Length; i++) {
			string name = infos[i].GetValue(config) as string;
			LoadUIForm(name);
		}
	}

	private void Update() {
		// On Android the back button arrives as Escape, and frozeClick suppresses it.
		if (Input.GetKeyUp(KeyCode.Escape) && !GlobalData.Instance.frozeClick) {
			ClickBackKey();
		}
	}
}
