using System.Collections;
using Control;
using Song.Unity;
using Song.Unity.UI;
using UnityEngine;

namespace game.mode
{
    /// <summary>
    /// A race against an AI car (Car.CarAI) on the race maps, taken in order; hits score as in
    /// endless, and the end point wins the race when the player is first and loses it otherwise.
    /// Two seconds after the race ends (finished or crashed) the game returns home.
    /// </summary>
    public class RaceModeController : AbsGameModeController
    {
        public static RaceModeController Instance { get; private set; }

        void Awake()
        {
            Instance = this;
        }

        protected override GameObject MapPrefab(int index)
        {
            return mapPrefabs[index % mapPrefabs.Length];
        }

        /// <summary>
        /// With a message, the race page keeps its tap-to-start until the player taps.
        /// </summary>
        public override void ShowInGameUI()
        {
            SingletonScript<UIManager>.Instance.Show("PageInGameRace", "tap_to_start");
        }

        public override void Exit()
        {
            base.Exit();
            var ai = GameManager.Instance.Car.GetComponent<Car.CarAI>();
            if (ai != null)
            {
                ai.Release();
            }
        }

        public override void OnGameEvent(GameEvent e)
        {
            ComboScore(e);
            switch (e)
            {
                case GameEvent.OnEndPoint:
                    if (GameManager.Instance.Car.GetComponent<Car.CarAI>().PlayerRank == 1)
                    {
                        GameManager.Instance.OnWin();
                    }
                    else
                    {
                        // Arriving second is no crash: the car stays whole, as after a time-out.
                        GameManager.Instance.OnFail(true);
                    }
                    break;
                case GameEvent.OnWin:
                case GameEvent.OnFail:
                    StartCoroutine(ReturnHomeC());
                    break;
            }
        }

        IEnumerator ReturnHomeC()
        {
            yield return new WaitForSeconds(2f);
            if (GameManager.Instance.currentGameMode == this)
            {
                GameManager.Instance.ReturnHome();
            }
        }
    }
}
