/*
 * In-level HUD for classic challenges. Show either resets to a waiting state, with the level tip,
 * a zero score and a start button, or skips to the playing state through TapBegin. It skips when
 * no new level is passed and play has already begun; tapping the start background does the same
 * and also starts the game. The score label follows level_score in GameContext, and the countdown
 * refreshes about once per second.
 */
using System;
using Control;
using DG.Tweening;
using Song.Unity.UI;
using UnityEngine;
using Song.Doodle;
using Song.Unity;
using Song.Utils;
using jalriNor.Cs;

public class PageInGameClassic : FullScreenUIForm
{
    public UILabel lbTarget;
    public UILabel lbCountDown;
    public UILabel lbScore;
    public GameObject goCountDown;
    public GameObject goScore;
    public GameObject goTap;
    public GameObject btnStartBg;

    private float time;
    private bool isBegin;

    private Sequence seqScoreScale;

    public override void Awake()
    {
        base.Awake();
        Type.showType = UIFormShowType.Normal;

        lbTarget = UnityHelper.FindTheChildNode(gameObject, "classic_level_target_score").GetComponent<UILabel>();
        lbCountDown = UnityHelper.FindTheChildNode(gameObject, "classic_level_count_down_time").GetComponent<UILabel>();
        lbScore = UnityHelper.FindTheChildNode(gameObject, "classic_level_score").GetComponent<UILabel>();
        goScore = UnityHelper.FindTheChildNode(gameObject, "classic_level_score").gameObject;
        goTap = UnityHelper.FindTheChildNode(gameObject, "classic_level_start").gameObject;
        btnStartBg = UnityHelper.FindTheChildNode(gameObject, "classic_level_bg").gameObject;
        goCountDown = UnityHelper.FindTheChildNode(gameObject, "classic_level_count_down").gameObject;


        // Registered for the component's whole lifetime rather than per Show; OnDestroy removes
        // it.
        Singleton<GameContext>.Instance.RegisterKvListener<int>("level_score", OnScoreChange);
    }

    private void OnDestroy()
    {
        Singleton<GameContext>.Instance.UnregisterKvListener<int>("level_score", OnScoreChange);
    }

    private void OnScoreChange(string key, int oldValue, int newValue, params object[] messages)
    {
        // NGUI colour tags draw the current score in yellow: 120 against a mission score of 500
        // gives "[ffff00]120[-]/500".
        lbScore.text = "[ffff00]" + newValue + "[-]/" + SingletonScript<GameManager>.Instance.currentGameMode.MissionScore;

        // The running pulse is killed without completing, so the new pulse starts from the current
        // scale: up to 1.2 in 0.1 s, then back to 1 in 0.1 s.
        if (seqScoreScale != null)
        {
            seqScoreScale.Kill(false);
        }
        seqScoreScale = DOTween.Sequence().Append(lbScore.transform.DOScale(1.2f, 0.1f)).Append(lbScore.transform.DOScale(1, 0.1f));
    }

    public override void Show(params object[] messages)
    {
        base.Show(messages);
        // A message means a new level. With no message, the waiting state is kept only if the
        // player has not tapped to begin yet.
        if (messages.Length > 0 || !isBegin)
        {
            isBegin = false;
            if (messages.Length > 0)
            {
                lbTarget.text = ((jalriNor.Excel.ClassicLevel)messages[0]).tip;
            }
            goScore.SetActive(false);
            btnStartBg.SetActive(true);
            goTap.SetActive(true);

            lbScore.text = "[ffff00]" + 0 + "[-]/" + SingletonScript<GameManager>.Instance.currentGameMode.MissionScore;
        }
        else
        {
            TapBegin();
        }
        // The countdown is visible only in time mode, but its text is refreshed either way.
        // Resetting time puts the next refresh a full second away.
        goCountDown.SetActive(SingletonScript<GameManager>.Instance.IsTimeMode());
        time = 0;
        UpdateTime();

        SingletonScript<UIManager>.Instance.Show("FixedScoreTextEffect");
        SingletonScript<UIManager>.Instance.Show("FixedBtnPause");

        if (Release.openUIDebug)
        {
            SingletonScript<UIManager>.Instance.Show("FixedDebug");
        }
    }

    private void UpdateTime()
    {
        // Remaining time is the mission time minus elapsed game time, truncated toward zero to a
        // long before formatting.
        lbCountDown.text = WSTimer.TickFormat((long)(SingletonScript<GameManager>.Instance.currentGameMode.MissionTime - SingletonScript<GameManager>.Instance.currentGameMode.GameTime), 2);
    }

    private void Update()
    {
        DoodlePlatform.SetBanner(false);

        time += Time.deltaTime;
        // The accumulator is reset to zero rather than reduced by one, so any time past the full
        // second is dropped.
        if (time >= 1)
        {
            UpdateTime();
            time = 0;
        }
    }

    #region 事件

    public override void OnClick(GameObject go)
    {
        switch (go.name)
        {
            // Switches the HUD to its playing state, then starts the game through GameManager.
            case "classic_level_bg":
                TapBegin();
                SingletonScript<GameManager>.Instance.StartGame();
                break;
        }
    }

    #endregion

    /// <summary>
    /// Returning to this page from a form on top of it, for example pause, resumes straight into
    /// play once the level has begun; before the first tap the start button stays.
    /// </summary>
    public override void OnFront()
    {
        base.OnFront();
        if (isBegin)
        {
            TapBegin();
        }
    }

    private void TapBegin()
    {
        isBegin = true;

        goTap.SetActive(false);
        btnStartBg.SetActive(false);
        goScore.SetActive(true);
        SingletonScript<UIManager>.Instance.Show("FixedScoreTextEffect");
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
