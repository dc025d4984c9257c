/*
 * Ad test popup whose buttons close it, play a video, toggle the banner or show an interstitial.
 */
using Song.Unity.UI;

namespace UI.UIForms {
	public class DlgAdTest : PopUpUIForm {
		private bool banner = true;

		public override void OnClick(UnityEngine.GameObject go) {
			switch (go.name) {
			case "Setting_Label_x":
				UIManager.Instance.Last();
				break;
			case "btn_video_ad":
				DoodlePlatform.ShowVideoAds();
				break;
			case "btn_banner":
				// The first click passes true, and later clicks alternate.
				DoodlePlatform.SetBanner(banner);
				banner = !banner;
				break;
			case "btn_interval":
				DoodlePlatform.ShowInterstitial();
				break;
			}
		}
	}
}
