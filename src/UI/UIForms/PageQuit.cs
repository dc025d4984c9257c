/*
 * Runs the quit confirmation page: Awake turns the banner off, yes quits the application, and no
 * returns to the previous form through UIManager.Last.
 */
using Song.Unity;
using Song.Unity.UI;
using UnityEngine;

namespace UI.UIForms
{
    public class PageQuit : FullScreenUIForm
    {
        public override void Awake()
        {
            base.Awake();
            showBanner = false;
        }

        public override void OnClick(GameObject go)
        {
            switch (go.name)
            {
                case "btn_yes":
                    Application.Quit();
                    break;
                case "btn_no":
                    SingletonScript<UIManager>.Instance.Last();
                    break;
            }
        }
    }
}
