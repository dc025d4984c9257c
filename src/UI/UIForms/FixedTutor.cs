/*
 * Tutorial overlay. Tapping its background shows the current game mode's in-game UI and then calls
 * GameManager.StartGame. Show resets acc and sets run, and StartGame clears run.
 */
using Control;
using Game;
using Song.Unity;
using Song.Unity.UI;
using UnityEngine;

namespace UI.UIForms
{
    public class FixedTutor : FixedUIForm
    {
        private bool run;
        private TimeAcc acc = new TimeAcc(5f, true);

        private void StartGame()
        {
            run = false;
            SingletonScript<GameManager>.Instance.currentGameMode.ShowInGameUI();
            SingletonScript<GameManager>.Instance.StartGame();
        }

        public override void Show(params object[] messages)
        {
            base.Show(messages);
            acc.Reset();
            run = true;
        }

        public override void OnClick(GameObject go)
        {
            switch (go.name)
            {
                case "tutor_bg":
                    StartGame();
                    break;
            }
        }
    }
}
