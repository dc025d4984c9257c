/*
 * Waits a tenth of a second after Start runs, then asks the global scene switcher to enter the
 * "playing" scene.
 */
using System.Collections;
using Song.Unity;
using UnityEngine;
using Song.Unity.UI;
using jalriNor.Unity;

namespace Game
{
	public class GameLaunch : SingletonComponent<GameLaunch>
	{
        public GameLaunch()
        {
        }

        /// <summary>
        /// Unity runs a Start that returns IEnumerator as a coroutine, so the wait below delays the
        /// scene switch without blocking.
        /// </summary>
        private IEnumerator Start()
        {
            yield return new WaitForSeconds(0.1f);

            OnUpdateComplete();
        }

        private void OnUpdateComplete()
        {
            GlobalSingletonScript<brinenor.scene.SceneSwitcher>.Instance.EnterScene("playing");
        }
	}
}
