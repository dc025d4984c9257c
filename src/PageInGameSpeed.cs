/*
 * Runs the speed-mode HUD, where the player taps a start background before play begins. Awake
 * finds the target, countdown and score widgets and subscribes to score changes. Show resets the
 * page to its pre-start layout and takes the target tip from an optional SpeedLevel argument.
 * OnClick or OnFront then calls TapStart to swap the tap prompt for the score. Update refreshes
 * the remaining-time label once per accumulated second.
 */
using Control;
using Song.Unity;
using Song.Unity.UI;
using UnityEngine;
using jalriNor.Cs;
using jalriNor.Excel;

public class PageInGameSpeed : Song.Unity.UI.FullScreenUIForm
{

    public UILabel lbTarget;
    public UILabel lbCountDown;
    public UILabel lbScore;
    public GameObject btnStartBg;
    public GameObject goCountDown;
    public GameObject goScore;
    public GameObject goTap;
    
    public override void Awake()
    {
        base.Awake();
        Type.showType = Song.Unity.UI.UIFormShowType.Normal;
        
        lbTarget = UnityHelper.FindTheChildNode(gameObject, "speed_level_target_score").GetComponent<UILabel>();
        lbCountDown = UnityHelper.FindTheChildNode(gameObject, "speed_level_count_down_time").GetComponent<UILabel>();
        lbScore = UnityHelper.FindTheChildNode(gameObject, "speed_level_score").GetComponent<UILabel>();
        
        btnStartBg = UnityHelper.FindTheChildNode(gameObject, "speed_level_bg").gameObject;
        goScore = UnityHelper.FindTheChildNode(gameObject, "speed_level_score").gameObject;
        goTap = UnityHelper.FindTheChildNode(gameObject, "speed_level_start").gameObject;
        goCountDown = UnityHelper.FindTheChildNode(gameObject, "speed_level_count_down").gameObject;
        
        GameContext.Instance.RegisterKvListener<int> ("level_score", OnScoreChange);
    }

    void OnDestroy()
    {
        GameContext.Instance.UnregisterKvListener<int> ("level_score", OnScoreChange);
    }


    private void OnScoreChange(string key, int oldValue, int newValue, params object[] messages)
    {
        // Shows the score over MissionScore, with the score wrapped in NGUI color markup; a score
        // of 7 against 20 gives the colored 7 followed by /20.
        lbScore.text =  "[ffff00]"+newValue+"[-]/"+SingletonScript<GameManager>.Instance.MissionScore;
    }
    public override void Show(params object[] messages)
    {
        base.Show(messages);
        if (messages.Length > 0) {
            // The first message must be a SpeedLevel, since any other type makes the cast throw.
            lbTarget.text = ((SpeedLevel)messages [0]).tip;
        }
        goScore.SetActive (false);
        goTap.SetActive (true);
        btnStartBg.SetActive (true);
        // The countdown is visible only when GameManager reports a time mode.
        goCountDown.SetActive (SingletonScript<GameManager>.Instance.IsTimeMode());
        
        this.time = 0;
        UpdateTime();
        
        lbScore.text = "[ffff00]0[-]/" + SingletonScript<GameManager>.Instance.MissionScore;

        if(Release.openUIDebug)
          SingletonScript<UIManager>.Instance.Show("FixedDebug");
    }

    private void UpdateTime()
    {
        // Remaining time is MissionTime minus GameTime, truncated to long before TickFormat
        // formats it.
        lbCountDown.text = Song.Utils.WSTimer.TickFormat((long)(SingletonScript<GameManager>.Instance.MissionTime- SingletonScript<GameManager>.Instance.GameTime), 2);
    }

    private float time = 0;
    void Update()
    {
        DoodlePlatform.SetBanner(false);
        // Frame time accumulates until it reaches 1 second, the label refreshes, and the counter
        // resets to 0. Any time beyond 1 second is dropped, so the label changes about once a
        // second at most.
        time += UnityEngine.Time.deltaTime;
        if (time >= 1.0f)
        {
            UpdateTime();
            time = 0;
        }
    }

    public override void OnClick(GameObject go)
    {
        switch (go.name) {
        case "speed_level_bg":
            SingletonScript<GameManager>.Instance.StartGame();
            TapStart();
            break;
        }
    }

    public override void OnFront()
    {
        base.OnFront();
        
        // Coming back to the front goes straight to the started layout without calling StartGame.
        TapStart();
    }

    private void TapStart()
    {
        goTap.SetActive (false);
        goScore.SetActive (true);
        btnStartBg.SetActive (false);
        SingletonScript<UIManager>.Instance.Show ("FixedScoreTextEffect");
    }
    
    public override void OnDrag(GameObject go, Vector2 delta)
    {
    }
    
    public override void OnPress(GameObject go, bool pressed)
    {
    }
    
    public override void OnHover(GameObject go, bool isOver)
    {
    }
};
