/*
 * Runs the race-mode HUD. The player taps a full-screen collider to call StartGame and start the
 * car's AI. Every frame, the rank label is rewritten from CarAI's PlayerRank while the banner is
 * kept off. Show uses its messages to decide whether the tap prompt appears, then opens the pause
 * overlay.
 */
using Control;
using Song.Unity;
using Song.Unity.UI;
using UnityEngine;
using jalriNor.Unity.GameObjects;

namespace UI.UIForms
{
    public class PageInGameRace : Song.Unity.UI.FullScreenUIForm
    {
        private UILabel lbRank;
        private GameObject tapToStart;


        private GameObject collideBg;
        public bool isStart;

        public override void Awake()
        {
            base.Awake();

            lbRank = transform.FindComponent<UILabel>("lb_rank");
            collideBg = transform.FindChildRecursive("collider_bg").gameObject;
            tapToStart = transform.FindChildRecursive("lb_tap_to_start").gameObject;
        }

        public override void OnClick(GameObject go)
        {
            switch (go.name)
            {
                case "collider_bg":
                    HideStart();
                    SingletonScript<GameManager>.Instance.StartGame();
                    // CarAI is looked up on the GameManager car at each use, here and in every
                    // Update, rather than cached.
                    SingletonScript<GameManager>.Instance.Car.GetComponent<Car.CarAI>().Play();
                    break;
            }
        }

        private void Update()
        {
            DoodlePlatform.SetBanner(false);
            lbRank.text = "RANK " + SingletonScript<GameManager>.Instance.Car.GetComponent<Car.CarAI>().PlayerRank;
        }

        public override void Show(params object[] messages)
        {
            base.Show(messages);
            // With no messages the race starts without a tap prompt, so the prompt is hidden; with
            // any messages it shows (again after an earlier race).
            if (messages.Length > 0)
            {
                tapToStart.SetActive(true);
                collideBg.SetActive(true);
            }
            else
            {
                HideStart();
            }
            
            SingletonScript<UIManager>.Instance.Show("FixedBtnPause");
            if(Release.openUIDebug)
                SingletonScript<UIManager>.Instance.Show("FixedDebug");
        }

        private void HideStart()
        {
            // The prompt and its collider are hidden together, so no tap target remains once the
            // prompt is gone.
            tapToStart.SetActive(false);
            collideBg.SetActive(false);
        }
    }
}
