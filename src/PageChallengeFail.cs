/*
 * Level-failed screen. Show stores the level from its first message and subscribes to the video-ad
 * ready and closed events. A skip button appears only when an ad is ready and the level is not yet
 * complete. Closing the ad marks the level complete and returns to the challenge list. Close
 * removes both subscriptions, so each Show must be paired with a Close.
 */
using Song.Doodle;
using Song.Unity;
using Song.Unity.UI;
using UnityEngine;

public class PageChallengeFail : FullScreenUIForm
{
    public object levelConfig;

    private GameObject gpSkipTrack;

    public override void Awake()
    {
        base.Awake();
        Type.showType = UIFormShowType.ReverseChange;

        gpSkipTrack = transform.Find("btn_skip_track").gameObject;
    }

    private void OnVideoReady()
    {
        SetVideoSkip(DoodlePlatform.IsVideoAdsReady());
    }

    private void OnVideoClosed()
    {
        // The handlers stay subscribed until Close, so this check allows completion only while the
        // page's object is active.
        if (gameObject.activeSelf)
        {
            Skip();
            SingletonScript<Control.GameManager>.Instance.ReturnChallenge();
        }
    }

    public void Skip()
    {
        DataManager.Instance.CompleteLevel(levelConfig);
    }

    #region BaseUIForm抽象方法

    public override void Show(params object[] messages)
    {
        base.Show(messages);
        if (messages.Length > 0)
        {
            levelConfig = messages[0];
        }

        SingletonScript<UnityHandler>.Instance.onVideoReady += OnVideoReady;
        SingletonScript<UnityHandler>.Instance.onVideoClosed += OnVideoClosed;

        SetVideoSkip(DoodlePlatform.IsVideoAdsReady());
        DoodlePlatform.SetBanner(false);
    }

    public override void Close()
    {
        base.Close();
        SingletonScript<UnityHandler>.Instance.onVideoReady -= OnVideoReady;
        SingletonScript<UnityHandler>.Instance.onVideoClosed -= OnVideoClosed;
        SingletonScript<SoundManager>.Instance.StopSoundFade(SoundURL.FX_LOSE);
    }

    /// <summary>
    /// The back key does nothing on this page; the player leaves through the home or retry buttons.
    /// </summary>
    public override void ClickBackKey()
    {
        return;
    }

    private void SetVideoSkip(bool available)
    {
        bool complete = false;

        if (levelConfig != null)
        {
            jalriNor.Excel.ClassicLevel cl = levelConfig as jalriNor.Excel.ClassicLevel;
            complete = cl.complete;
        }

        // Runs on Show and again whenever an ad becomes ready, so the button can appear while the
        // page is open.
        gpSkipTrack.SetActive(available & !complete);
    }

    public override void OnClick(GameObject go)
    {
        switch (go.name)
        {
            case "btn_home":
                SingletonScript<UnityHandler>.Instance.ShowIntervalAds(gameObject);
                SingletonScript<Control.GameManager>.Instance.ReturnChallenge();
                break;
            case "btn_retry":
                BtnRetry();

                SingletonScript<UnityHandler>.Instance.ShowIntervalAds(gameObject);
                break;
            case "btn_skip_track":
                DoodlePlatform.ShowVideoAds();
                break;
        }
    }

    #endregion

    public void BtnRetry()
    {
        SingletonScript<Control.GameManager>.Instance.StartChallengeLevel((jalriNor.Excel.ClassicLevel)levelConfig);
    }

    #region 事件

    public override void OnDrag(GameObject go, Vector2 delta)
    {
    }

    public override void OnPress(GameObject go, bool pressed)
    {
    }

    public override void OnHover(GameObject go, bool isOver)
    {
    }

    #endregion
}
