/*
 * Settings popup with four toggles that GameContext stores under setting_sound, setting_music,
 * setting_notify and setting_shock. Awake binds each row's off button, off icon and on icon and
 * subscribes OnToggle to all four keys; OnDestroy removes those subscriptions. Clicks only flip
 * the GameContext values. UpdateUI pushes the stored values through OnToggle, which is the one
 * place that redraws a row.
 */
using System;
using UnityEngine;
using Song.Unity;
using Song.Unity.UI;
using Song.Doodle;
using jalriNor.Unity.GameObjects;
using jalriNor.Cs;

public class DlgSetting : PopUpUIForm {
    /// <summary>
    /// Each row has an off overlay button plus off and on icons. The overlay and the off icon are
    /// shown together, and the on icon is shown alone.
    /// </summary>
    private GameObject btnSoundOff,
                       btnMusicOff,
                       btnNotifyOff,
                       btnShockOff;
    private GameObject iconSoundOff,
                       iconMusicOff,
                       iconNotifyOff,
                       iconShockOff;
    private GameObject iconSoundOn,
                       iconMusicOn,
                       iconNotifyOn,
                       iconShockOn;

    private UILabel lbVersion;

    public override void Awake() {
        base.Awake();

        Type.showType = UIFormShowType.ReverseChange;

        // Because the subscription is made in Awake, the rows redraw whenever a key's listeners
        // fire, even for changes made outside this popup, for as long as the form exists.
        GameContext.Instance.RegisterKvListener<bool>("setting_sound", OnToggle);
        GameContext.Instance.RegisterKvListener<bool>("setting_music", OnToggle);
        GameContext.Instance.RegisterKvListener<bool>("setting_notify", OnToggle);
        GameContext.Instance.RegisterKvListener<bool>("setting_shock", OnToggle);

        lbVersion = transform.FindComponent<UILabel>("lb_version");
        btnSoundOff = UnityHelper.FindTheChildNode(gameObject, "shengyin_x").gameObject;
        btnMusicOff = UnityHelper.FindTheChildNode(gameObject, "yinyue_x").gameObject;
        btnNotifyOff = UnityHelper.FindTheChildNode(gameObject, "tongzhi_x").gameObject;
        btnShockOff = UnityHelper.FindTheChildNode(gameObject, "zhengdong_x").gameObject;
                
        iconSoundOff = UnityHelper.FindTheChildNode(gameObject, "shengyin_off").gameObject;
        iconMusicOff = UnityHelper.FindTheChildNode(gameObject, "yinyue_off").gameObject;
        iconNotifyOff = UnityHelper.FindTheChildNode(gameObject, "tongzhi_off").gameObject;
        iconShockOff = UnityHelper.FindTheChildNode(gameObject, "zhengdong_off").gameObject;
                
        iconSoundOn = UnityHelper.FindTheChildNode(gameObject, "shengyin_on").gameObject;
        iconMusicOn = UnityHelper.FindTheChildNode(gameObject, "yinyue_on").gameObject;
        iconNotifyOn = UnityHelper.FindTheChildNode(gameObject, "tongzhi_on").gameObject;
        iconShockOn = UnityHelper.FindTheChildNode(gameObject, "zhengdong_on").gameObject;

        // The label reads as v followed by the platform's version name.
        lbVersion.text = "v" + DoodlePlatform.getVersionName();
    }

    /// <summary>
    /// Undoes each of Awake's four registrations, using the same key and handler.
    /// </summary>
    private void OnDestroy() {
        GameContext.Instance.UnregisterKvListener<bool>("setting_sound", OnToggle);
        GameContext.Instance.UnregisterKvListener<bool>("setting_music", OnToggle);
        GameContext.Instance.UnregisterKvListener<bool>("setting_notify", OnToggle);
        GameContext.Instance.UnregisterKvListener<bool>("setting_shock", OnToggle);
    }

    /// <summary>
    /// Each stored value is passed as both the old and the new value, so the rows match the prefs
    /// even though nothing changed. For example, setting_notify stored as false shows the off
    /// overlay and icon and also calls SetNotifiSwitch(false).
    /// </summary>
    public override void UpdateUI() {
        base.UpdateUI();

        bool sound = GameContext.Instance.GetKvPref<bool>("setting_sound");
        bool music = GameContext.Instance.GetKvPref<bool>("setting_music");
        bool notify = GameContext.Instance.GetKvPref<bool>("setting_notify");
        bool shock = GameContext.Instance.GetKvPref<bool>("setting_shock");
        OnToggle("setting_sound", sound, sound);
        OnToggle("setting_music", music, music);
        OnToggle("setting_notify", notify, notify);
        OnToggle("setting_shock", shock, shock);
    }

    /// <summary>
    /// Only newValue is used. The notify branch is the only one with an effect beyond the view: it
    /// forwards the switch to the platform on every call, including each UpdateUI.
    /// </summary>
    private void OnToggle(string key, bool oldValue, bool newValue, params object[] messages) {
        switch (key) {
            case "setting_sound":
                btnSoundOff.SetActive(!newValue);
                iconSoundOff.SetActive(!newValue);
                iconSoundOn.SetActive(newValue);
                break;
            case "setting_music":
                btnMusicOff.SetActive(!newValue);
                iconMusicOff.SetActive(!newValue);
                iconMusicOn.SetActive(newValue);
                break;
            case "setting_notify":
                btnNotifyOff.SetActive(!newValue);
                iconNotifyOff.SetActive(!newValue);
                iconNotifyOn.SetActive(newValue);
                DoodlePlatform.SetNotifiSwitch(newValue);
                break;
            case "setting_shock":
                btnShockOff.SetActive(!newValue);
                iconShockOff.SetActive(!newValue);
                iconShockOn.SetActive(newValue);
                break;
        }
    }

    public override void OnClick(GameObject go) {
        switch (go.name) {
            case "Setting_Label_x":
                ClickBackKey();
                break;
            case "shengyin_t":
                // Flipping the property is all the click does. No row object is touched here; the
                // row changes only through OnToggle when the key's listeners fire.
                GameContext.Instance.setting_sound = !GameContext.Instance.setting_sound;
                break;
            case "yinyue_t":
                GameContext.Instance.setting_music = !GameContext.Instance.setting_music;
                break;
            case "tongzhi_t":
                GameContext.Instance.setting_notify = !GameContext.Instance.setting_notify;
                break;
            case "zhengdong_t":
                GameContext.Instance.setting_shock = !GameContext.Instance.setting_shock;
                break;
            case "yinyong_t":
                // yinyong_t opens DlgCredits instead of toggling a setting.
                SingletonScript<UIManager>.Instance.Show("DlgCredits");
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
