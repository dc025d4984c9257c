/*
 * Popup that announces a newly unlocked skin and can also equip it. Show takes the unlocked config
 * as its first message, sets the icon from a CarConfig or a RoadTailConfig, and plays the reward
 * sound. UseSkin later writes that same config into GameContext's current selection.
 */
using System;
using UnityEngine;
using Song.Unity;
using Song.Unity.UI;
using jalriNor.Excel;
using jalriNor.Cs;
using jalriNor.Devs;

public class DlgNewSkinUnlock : PopUpUIForm {
    public object skinConfig;
    public UISprite skinIcon;

    public override void Awake() {
        base.Awake();

        Type.showType = UIFormShowType.ReverseChange;
        skinIcon = UnityHelper.FindTheChildNode(gameObject, "pifu").gameObject.GetComponent<UISprite>();
	}

    public override void Show(params object[] messages) {
        base.Show(messages);
        if (messages.Length > 0) {
            skinConfig = messages[0];
            // A message of any other type leaves the previous icon in place but still plays the
            // sound.
            if (skinConfig is CarConfig) {
                CarConfig carConfig = (CarConfig)skinConfig;
                skinIcon.spriteName = carConfig.iconName;
                Logger.D("unlock " + carConfig.id + ", " + carConfig.iconName);
            } else if (skinConfig is RoadTailConfig) {
                RoadTailConfig roadTailConfig = (RoadTailConfig)skinConfig;
                Logger.D("unlock " + roadTailConfig.id + ", " + roadTailConfig.iconName);
                skinIcon.spriteName = roadTailConfig.iconName;
            }
            SingletonScript<SoundManager>.Instance.PlaySound(SoundURL.FX_REWARD, false);
        }
    }

    public override void Close() {
        base.Close();
        // Both pages' frozeClick flags are cleared on every close, whichever path closed the
        // popup.
        PageRevive.frozeClick = false;
        PageChallengeWin.frozeClick = false;
    }

    public void UseSkin() {
        if (skinConfig != null) {
            if (skinConfig is CarConfig) {
                GameContext.Instance.car_config = ((CarConfig)skinConfig).id;
            } else if (skinConfig is RoadTailConfig) {
                // A road-tail config sets both the road and the tail selection at once.
                RoadTailConfig roadTailConfig = (RoadTailConfig)skinConfig;
                GameContext.Instance.road_config = roadTailConfig.roadID;
                GameContext.Instance.tail_config = roadTailConfig.tailID;
            }  
        }
    }

    public override void OnClick(GameObject go) {
        switch (go.name) {
            case "Game_skin_ok":
                ClickBackKey();
                break;
            case "Game_skin_use":
                // Nothing in this class clears skinConfig, so UseSkin still equips the config from
                // the last Show after ClickBackKey has run.
                ClickBackKey();
                UseSkin();
                SendMessage("UseSkin", "use_skin", null);
                break;
        }
    }

    public override void OnDrag(GameObject go, Vector2 delta) {

    }

    public override void OnPress(GameObject go, bool pressed) {

    }

    public override void OnHover(GameObject go, bool isOver) {

    }
}
