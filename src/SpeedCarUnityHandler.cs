/*
 * At startup, sets screen, input and frame-rate options, counts a login and listens to platform
 * callbacks. A purchase credits gold, lives or ad removal by item type and refreshes an open IAP
 * dialog. A server time updates the daily bonus. The handlers are removed in OnDestroy.
 */
using sd.util.time;
using Song.Doodle;
using Song.Unity.UI;
using Song.Utils;
using UnityEngine;
using jalriNor.Excel;

public class SpeedCarUnityHandler : MonoBehaviour {
	private void Awake() {
		Screen.fullScreen = true;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;

		Input.multiTouchEnabled = false;
		Application.targetFrameRate = 60;
		
		UnityHandler.Instance.onPurchaseSuccess += this.OnPurchaseSuccess;
		UnityHandler.Instance.onGetServerTime += this.OnGetServerTime;
		GameContext.Instance.login_count++;
		DoodlePlatform.FlushNotify();
		DoodlePlatform.setEnsureNotifies();
	}

	public void OnPurchaseSuccess(int id) {
		GoldItem goldItem = GameModel.Instance.GetGoldItem(id);

		// Type strings other than "gold", "life_count" and "adfree" grant nothing but are still
		// logged as a charge.
		if (goldItem.type.Equals("gold")) {
			DataManager.Instance.AddGold(goldItem.count);
		} else if (goldItem.type.Equals("life_count")) {
			DataManager.Instance.AddLife(goldItem.count);
		} else if (goldItem.type.Equals("adfree")) {
			DataManager.Instance.Adfree();
		}

		if (UIManager.Instance != null) {
			DlgIAP dlgIAP = UIManager.Instance.GetPage<DlgIAP>();
			if (dlgIAP != null && !dlgIAP.IsClose()) {
				dlgIAP.Show();
			}
		}
		FlurryLogger.Instance.Charge(goldItem.id);
	}

	public void OnGetServerTime(long utcSec) {
		Debug.Log("OnGetServerTime: " + TimeHelper.JavaUtcSecondToLocalDateTime(utcSec));
		// The time is stored before the daily bonus update is called.
		WSTimer.loginPlatTime = utcSec;
		DataManager.Instance.UpdateDailyBonus();
	}

	private void OnDestroy() {
		UnityHandler.Instance.onPurchaseSuccess -= this.OnPurchaseSuccess;
		UnityHandler.Instance.onGetServerTime -= this.OnGetServerTime;
	}
}
