/*
 * Switches lighting between the skin-preview light and the player car's own lights; play lighting
 * is the default from Start onward.
 */
using UnityEngine;
using Song.Unity;
using Car;

namespace Control
{
	public class LightManager : SingletonScript<LightManager> {
		public Light skinCarLight;
		private CarManager player;

		void Start () {
			player = GameManager.Instance.Car;

			SetPlay ();
		}

		public void SetSkin()
		{
			skinCarLight.gameObject.SetActive(true);
			player.apperance.SetLight(false);
		}

		public void SetPlay()
		{
			skinCarLight.gameObject.SetActive(false);
			player.apperance.SetLight(true);
		}
	}
}
