/*
 * Runs the game session around a single car by driving its lifecycle: start, stop, win, fail,
 * revive, pause and switching between endless, classic and race mode controllers. Each outcome
 * stops the car, updates counters in GameContext, plays sound and opens UI pages. Fail and win
 * pages open from coroutines after half a second. Invincibility after a revive lives in the
 * Unvincible flag and a DOTween sequence. KillSeq cancels both, and reset, win and fail all call
 * it first.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Xml.Serialization;
using DG.Tweening;
using Song.Unity.UI;
using Song.Unity;
using game.mode;
using game;
using Game;
using SpeedCar.FingerInput;
using jalriNor.Excel;
using jalriNor.Cs;

namespace Control
{
	public class GameManager : SingletonScript<GameManager> {
		public AbsGameModeController currentGameMode;

        /// <summary>
        /// Setting this also switches the car's blink effect on or off.
        /// </summary>
        public bool Unvincible
        {
            set
            {
                unvincible = value;

                Car.blink.SetBlink(value);
            }
            get
            {
                return unvincible;
            }
        }

		[SerializeField]
		private bool unvincible;

		[EnumLabelAttribute("游戏模式", new int[]{ 1, 2, 3 ,4, 5})]
		public GameMode gameMode = GameMode.Endless;

		public ClassicLevel levelConfig;

		public int MissionScore { get => currentGameMode.MissionScore; }
		public float MissionTime { get => currentGameMode.MissionTime; }
		public float GameTime { get => currentGameMode.GameTime; }

		public CarManager Car;

		/// <summary>
		/// Serializable pair of a WordState and a count.
		/// </summary>
		[Serializable]
		public class Word
		{
			public WordState word;
			public int count;
		}

		private Sequence seqUnvincible;

		/// <summary>
		/// Writes the backing field directly, so unlike the Unvincible setter it leaves the car's
		/// blink effect unchanged.
		/// </summary>
		public void SetUnvincible()
		{
			unvincible = true;
		}

		public override void Awake()
		{
			base.Awake();
			// If no car is assigned in the inspector, it falls back to the object tagged "Car",
			// which must have a CarManager.
			if(Car == null)
			{
				Car = GameObject.FindWithTag("Car").GetComponent<CarManager>();
			}
			ResetGame();
			// Reapplies the road skin and the blue colour theme whenever the "road_config" value
			// in GameContext changes.
			GameContext.Instance.RegisterKvListener<string> ("road_config", OnRoadChange);
		}

		void OnRoadChange (string key, string oldValue, string newValue, object[] messages)
		{
			currentGameMode.SetRoadSkin ();
			ColorThemeManager.Instance.SetTheme (ColorState.BLUE);
		}

		public bool isGameFinished;

		public void StartGame()
		{
			isGameFinished = false;
			ResetGame();

			SpeedCarFingerInput.Instance.Reset();

			Car.Play();

			SoundManager.Instance.PlaySound (SoundURL.FX_START1, false);
			SoundManager.Instance.SetBgm (true);
			TailSkinManager.Instance.Disable ();
		}

		public void OnStop()
		{
			isGameFinished = true;

			Car.Stop();

			SoundManager.Instance.SetBgm (false);
		}



		public void OnWin()
		{
			KillSeq ();
			OnStop();

			UIManager.Instance.Close("FixedBtnPause");

			StartCoroutine(WinRestartC());

			GameEventHandler.Instance.Notify(GameEvent.OnWin);

			GameContext.Instance.level_finish_count ++;
			Car.apperance.WinEffect ();
			Car.ClassicWinFovEffect ();

			if(GameContext.Instance.daily_first_complete)
			{
				GameContext.Instance.login_finish_count ++;
				GameContext.Instance.daily_first_complete = false;
			}
		}
        /// <summary>
        /// While invincible, a fail is ignored entirely: no counters change, no effect plays and no
        /// page opens. A timeout skips the crash effect but otherwise fails the same way.
        /// </summary>
        public void OnFail(bool isTimeOut = false)
        {
			if (unvincible) return;

			if (gameMode == GameMode.Endless) {
				// Any endless-mode fail marks the tutorial as finished.
				GameContext.Instance.tutor_finished = true;
			}
            KillSeq();
				GameContext.Instance.level_finish_count++;

            if(GameContext.Instance.daily_first_complete)
            {
                GameContext.Instance.login_finish_count ++;
                GameContext.Instance.daily_first_complete = false;
            }
            if(!isTimeOut) Car.FailedCrashEffect();
            if (UIManager.Instance) UIManager.Instance.CloseAll();
            OnStop();

            GameEventHandler.Instance.Notify(GameEvent.OnFail);
            StartCoroutine(FailRestartC());
        }


        /// <summary>
        /// WaitForSeconds runs on scaled time, so the lose sound and revive or fail page wait until
        /// timeScale is non-zero.
        /// </summary>
        private IEnumerator FailRestartC()
		{
			yield return new WaitForSeconds(0.5f);

			SoundManager.Instance.PlaySound (SoundURL.FX_LOSE, true);

			if (gameMode == GameMode.Endless) {
				string name = Car.curLevelSection.transform.root.name;
				FlurryLogger.Instance.Endless_fail (name, GameContext.Instance.level_circle.ToString (), ((int)Car.follower.curDistance).ToString ());
			}
			// Endless runs offer a revive and classic levels show the fail page with their level
			// config. Any other mode opens no page.
			if(currentGameMode is EndlessModeController)
			{
				UIManager.Instance.Show("PageRevive");
			}
			else if(currentGameMode is ClassicModeController)
			{
				UIManager.Instance.Show("PageChallengeFail", levelConfig);
			}
		}

		private IEnumerator WinRestartC()
		{
			yield return new WaitForSeconds(0.5f);

			if(currentGameMode is ClassicModeController)
			{
				UIManager.Instance.Show("PageChallengeWin", levelConfig);
			}
		}

		/// <summary>
		/// Grants invincibility with no end time and resets input and appearance. ReviveStart,
		/// called after the tap-to-start prompt, schedules the end.
		/// </summary>
		public void OnRevive()
		{
			KillSeq ();
			Unvincible = true;
			UIManager.Instance.CloseAll();
			UIManager.Instance.Show ("PageInGameEndless");
			UIManager.Instance.Show ("FixedReviveTapToStart");
			SpeedCarFingerInput.Instance.Reset ();
			isGameFinished = false;
			Car.apperance.Reset ();
		}

		public void ReviveStart()
		{
			SpeedCarFingerInput.Instance.Reset();

			// After GameConfig.unVincibleDuration seconds the callback turns invincibility off
			// through the setter, which also stops the blink.
			seqUnvincible = DOTween.Sequence ().AppendInterval (GameConfig.unVincibleDuration).AppendCallback (()=>Unvincible = false);

			Car.Play();

			SoundManager.Instance.PlaySound (SoundURL.FX_START1, false);
			SoundManager.Instance.SetBgm (true);

			isGameFinished = false;	
		}

		/// <summary>
		/// Kill(false) drops the pending callback, so invincibility is cleared here explicitly.
		/// </summary>
		private void KillSeq()
		{
			if (seqUnvincible != null){
				seqUnvincible.Kill (false);
				seqUnvincible = null;
			}
			Unvincible = false;
		}

		public void OnPause()
		{
			// Freezes scaled time, which also halts tweens and WaitForSeconds until OnContinue
			// restores 1.
			Time.timeScale = 0;
			SoundManager.Instance.SetBgm(false);
			UIManager.Instance.Show("DlgPause");
		}

		public void OnContinue()
		{
			Time.timeScale = 1;
			SoundManager.Instance.SetBgm(true);
		}

		public void ReStart()
		{
			KillSeq();
			ResetGame();
		}

		public void ResetGame()
		{
			KillSeq();

			MessageCenter.SendMessage("speedup", new KeyValuesUpdate("hide", false));
			GameContext.Instance.ResetKv ();
		}

		public void SpeedUpStart()
		{
			MessageCenter.SendMessage("speedup", new KeyValuesUpdate("show", true));
		}

		public void SpeedUpEnd()
		{
			MessageCenter.SendMessage("speedup", new KeyValuesUpdate("hide", false));
		}

		public bool IsTimeMode()
		{
			// Reads the singleton's mode, not this instance's field.
			return GameManager.Instance.gameMode == GameMode.TimeCircle
				|| GameManager.Instance.gameMode == GameMode.TimeScore;
		}

		public void ReturnHome ()
		{
			SoundManager.Instance.SetBgm(false);
			UIManager.Instance.CloseAll();
			FixedLoadingPage loading = UIManager.Instance.GetPage<FixedLoadingPage>();
			// Passes the loading page a switch back to endless mode and a follow-up that shows the
			// main page.
			loading.Transit(() => {
				GameManager.Instance.ChangeGameMode(EndlessModeController.Instance);
			}, () => UIManager.Instance.Show("PageMain"));
		}

		public void ReturnChallenge ()
		{
			SoundManager.Instance.SetBgm(false);
			UIManager.Instance.CloseAll();
			FixedLoadingPage loading = UIManager.Instance.GetPage<FixedLoadingPage>();
			loading.Transit(() => {
				GameManager.Instance.ChangeGameMode(EndlessModeController.Instance);
			}, () => UIManager.Instance.Show("PageChallenge"));
		}

		/// <summary>
		/// Always stops the car first. Exit runs only when a different controller replaces the
		/// current one, so re-selecting the same mode calls Enter again without Exit. Classic mode
		/// reads level.gameMode, so it needs a non-null level.
		/// </summary>
		public void ChangeGameMode(AbsGameModeController gameMode, ClassicLevel level = null)
		{
			this.Car.Stop ();
			if (currentGameMode != gameMode && currentGameMode != null) {
				currentGameMode.Exit ();
			}

			currentGameMode = gameMode;
			levelConfig = level;
			if (currentGameMode is EndlessModeController) {
				this.gameMode = GameMode.Endless;
				currentGameMode.Enter (null);
			} else if (currentGameMode is ClassicModeController) {
				this.gameMode = (GameMode)level.gameMode;
				currentGameMode.Enter (level);
			} else if (currentGameMode is RaceModeController) {
				this.gameMode = GameMode.Race;
				currentGameMode.Enter (null);
			}
		}

		public void StartRace()
		{
			FixedLoadingPage loading = UIManager.Instance.GetPage<FixedLoadingPage>();
			loading.Transit(() => {
				GameManager.Instance.ChangeGameMode(RaceModeController.Instance);
			}, () => {
				GameManager.Instance.ResetGame();
				// Adds the AI component only if the car lacks one and feeds it the current
				// section's AI nodes.
				Car.CarAI ai = Car.gameObject.AddMissingComponent<Car.CarAI>();
				ai.car = Car;
				ai.SetAINodes(Car.curLevelSection.aiNodes);

				RaceModeController.Instance.ShowInGameUI();
			});
		}

		public void StartChallengeLevel(ClassicLevel classicLevel)
		{
			FixedLoadingPage loading = UIManager.Instance.GetPage<FixedLoadingPage>();
			loading.Transit(() => {
				// On a level's first start, one extra analytics event is logged and the cleared
				// firstStart flag is written back through the model.
				if (classicLevel.firstStart) {
					FlurryLogger.Instance.Classic_first_enter(classicLevel.name);
					classicLevel.firstStart = false;

					GameModel.Instance.model.Update<ClassicLevel>(classicLevel);
				}
				FlurryLogger.Instance.Classic_enter(classicLevel.name);
				GameManager.Instance.ChangeGameMode(ClassicModeController.Instance, classicLevel);
			}, () => {
				GameManager.Instance.ResetGame();
				ClassicModeController.Instance.ShowInGameUI();
			});
		}

		public void StartSpeedLevel(SpeedLevel speedLevel)
		{
		}



	}
}
