/*
 * Runs the screen shown when a run ends. A countdown bar gives the player duration seconds to
 * revive by watching a video ad. After that the page switches to a results state that records new
 * bests and grants coins. Show resets the countdown and hooks the video-closed callback, Update
 * advances the timer each frame, and TapContinue works in two steps: the first call, while
 * running, ends the countdown through SetReturnHome and pays coins, and the next call shows an
 * interstitial and returns home. The running flag is the state these share.
 */
using UnityEngine;
using Control;
using Song.Doodle;
using Song.Unity.UI;

public class PageRevive : Song.Unity.UI.FullScreenUIForm
{
    public UILabel lbScore;
    public UILabel lbCircle;
    public UILabel lbBest;
    public UILabel lbRewardCount;
    private GameObject bgBest;
    public UIStretch progressStretch;

    /// <summary>
    /// Seconds elapsed since ResetUI; compared with duration to drive both the bar and the timeout.
    /// </summary>
    private float time = 0;
    public float duration = 5;
    /// <summary>
    /// True from ResetUI until SetReturnHome; it decides which branch TapContinue takes.
    /// </summary>
    public bool running = false;
    private bool isNewBest = false;
    private bool canVideoRevive = false;

    private GameObject btnReviveVideoAD;
    private GameObject sliderBg;
    private GameObject sliderFore;
    private GameObject rewardGo;
    private UIAnchor newScore;
    private UIWidget bgBlack;

    private UISprite btn;
    private UILabel lbRevive;
    private UISprite icon;
    private GameObject noThanks;
    private GameObject gpRetry;

    /// <summary>
    /// Static, so shared by every instance; it is raised while RewardManager's delayed reward is
    /// pending and lowered by its callback.
    /// </summary>
    public static bool frozeClick = false;

	public override void Awake()
	{
        base.Awake();
        Type.showType = UIFormShowType.ReverseChange;

        this.bgBest = Song.Unity.UnityHelper.FindTheChildNode(this.gameObject, "revive_best_01").gameObject;
        this.gpRetry = Song.Unity.UnityHelper.FindTheChildNode(this.gameObject, "btn_revive_retry").gameObject;
        this.bgBlack = Song.Unity.UnityHelper.FindTheChildNode(this.gameObject, "bg_collider").GetComponent<UIWidget>();
        this.lbScore = Song.Unity.UnityHelper.FindTheChildNode(this.gameObject, "label_revive_shuzi").GetComponent<UILabel>();
        this.lbCircle = Song.Unity.UnityHelper.FindTheChildNode(this.gameObject, "label_revive_quan").GetComponent<UILabel>();
        this.lbBest = Song.Unity.UnityHelper.FindTheChildNode(this.gameObject, "label_revive_zuijia").GetComponent<UILabel>();
        this.lbRewardCount = Song.Unity.UnityHelper.FindTheChildNode(this.gameObject, "revive_reward_count").GetComponent<UILabel>();
        this.noThanks = Song.Unity.UnityHelper.FindTheChildNode(this.gameObject, "label_nothanks").gameObject;
        // The same node as sliderFore below, looked up twice: once for its stretch component and
        // once as a GameObject.
        this.progressStretch = Song.Unity.UnityHelper.FindTheChildNode(this.gameObject, "revive_xutiao_02").GetComponent<UIStretch>();
        this.btnReviveVideoAD = Song.Unity.UnityHelper.FindTheChildNode(this.gameObject, "btn_revive_video_AD").gameObject;
        this.sliderBg = Song.Unity.UnityHelper.FindTheChildNode(this.gameObject, "revive_xutiao_01").gameObject;
        this.sliderFore = Song.Unity.UnityHelper.FindTheChildNode(this.gameObject, "revive_xutiao_02").gameObject;
        this.rewardGo = Song.Unity.UnityHelper.FindTheChildNode(this.gameObject, "revive_reward").gameObject;
        this.newScore = Song.Unity.UnityHelper.FindTheChildNode(this.gameObject, "revive_new_best_score").gameObject.GetComponent<UIAnchor>();
        // The same node as btnReviveVideoAD, taken as its sprite so it can be tinted.
        this.btn = Song.Unity.UnityHelper.FindTheChildNode(this.gameObject, "btn_revive_video_AD").GetComponent<UISprite>();
        this.lbRevive = Song.Unity.UnityHelper.FindTheChildNode(this.gameObject, "label_revive_kshipin").GetComponent<UILabel>();
        this.icon = Song.Unity.UnityHelper.FindTheChildNode(this.gameObject, "revive_kshipin").GetComponent<UISprite>();
        // These listeners keep the labels in step with the context values; OnDestroy removes them,
        // so they last as long as the page object, not only while it is shown.
        GameContext.Instance.RegisterKvListener<int>("level_score", OnScoreChange);
        GameContext.Instance.RegisterKvListener<int>("level_circle", OnCircleChange);
    }

    void OnDestroy()
    {
        GameContext.Instance.UnregisterKvListener<int>("level_score", OnScoreChange);
        GameContext.Instance.UnregisterKvListener<int>("level_circle", OnCircleChange);
    }
    void OnVideoReady()
    {
        SetVideoRevive(DoodlePlatform.IsVideoAdsReady());
    }

    void OnVideoClosed()
    {
        // The video-closed callback fires only while subscribed, and the revive is granted only if
        // the page is also active.
        if (this.gameObject.activeSelf)
        {
            FlurryLogger.Instance.Revive_count("video_revive", GameContext.Instance.level_circle.ToString(), GameContext.Instance.level_score.ToString());
            Revive();
        }
    }

    void OnScoreChange(string key, int oldValue, int newValue, params object[] messages)
    {
        lbScore.text = newValue.ToString();
    }

    void OnCircleChange(string key, int oldValue, int newValue, params object[] messages)
    {
        // A newValue of 3 shows "ROAD 3".
        lbCircle.text = "ROAD " + newValue;
    }

    public void ResetUI()
    {
        time = 0;
        running = true;
        bgBest.SetActive(true);

        btnReviveVideoAD.SetActive(true);
        newScore.gameObject.SetActive(false);
        rewardGo.SetActive(false);
        lbBest.gameObject.SetActive(true);
        lbBest.text = string.Empty + GameContext.Instance.endless_best_score;
        SetVideoRevive(DoodlePlatform.IsVideoAdsReady());
    }

    public override void ClickBackKey()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
        if (!running)
        {
            // While stopped, the page only listens for the debug R key, which revives directly
            // without a video.
            if (Release.openUIDebug && Input.GetKeyUp(KeyCode.R))
            {
                Revive();
                return;
            }
            return;
        }
        
        time += Time.deltaTime;
        // On timeout the video option is greyed out, and TapContinue moves to the results state,
        // which clears running so this block runs once.
        if (time >= duration)
        {
            SetVideoRevive(false);
            if (running)
            {
                TapContinue();
            }                    
        }
        UpdateProgress(); 
	}

    void UpdateProgress()
    {
        // Fraction of the bar left: with duration 5 and time 2 it is 1 - 0.4 = 0.6; at the timeout
        // it reaches zero or below.
        progressStretch.relativeSize.x = 1.0f * (1 - time / duration);
        // At exactly zero the bar object is hidden; SetReturnHome also hides this same node when
        // the countdown ends.
        if (progressStretch.relativeSize.x == 0)
        {
            progressStretch.gameObject.SetActive(false);
        }
    }

    void SetVideoRevive(bool available)
    {
        // When unavailable, the button, label and icon turn grey and the bar is hidden;
        // canVideoRevive then gates the ad button in OnClick.
        btn.color = available ? Color.white : Color.gray;
        lbRevive.color = available ? Color.white : Color.gray;
        icon.color = available ? Color.white : Color.gray;
        canVideoRevive = available;
        sliderBg.SetActive(available);
        sliderFore.SetActive(available);
    }

    void TapContinue()
    {
        // The first call, during the countdown, shows results and pays coins; the second call,
        // once running is false, leaves the page.
        if (running)
        {
            SetReturnHome();
            // Coins are worked out after SetReturnHome, from level_circle, which SetReturnHome
            // does not change.
            DataManager.Instance.AddGold(GetRewardCoin());
        }
        else
        {
            UnityHandler.Instance.ShowIntervalAds(this.gameObject);
            GameManager.Instance.ReturnHome();            
        }
    }

    int GetRewardCoin()
    {
        // Ten coins per road reached: a level_circle of 7 gives 70.
        return GameContext.Instance.level_circle * 10;
    }
    
    void SetReturnHome()
    {
        bgBlack.gameObject.SetActive(false);

        btnReviveVideoAD.SetActive(false);
        sliderBg.SetActive(false);
        sliderFore.SetActive(false);

        bgBest.SetActive(false);
        gpRetry.SetActive(true);
        lbBest.gameObject.SetActive(false);

        bool newBest = false;
        bool newCircle = false;

        // Strictly greater, so tying the best is not a new best; a score of 120 against a best of
        // 100 makes 120 the new best and shows the new-best anchor.
        if (GameContext.Instance.level_score > GameContext.Instance.endless_best_score)
        {
            newBest = true;
            newScore.gameObject.SetActive(true);
            GameContext.Instance.endless_best_score = GameContext.Instance.level_score;
        }

        if (GameContext.Instance.level_circle > GameContext.Instance.endless_best_circle)
        {
            newCircle = true;
            GameContext.Instance.endless_best_circle = GameContext.Instance.level_circle;
        }

        if (newBest || newCircle)
        {
            // A single particle burst plays when either the score record or the road record
            // improved.
            GameManager.Instance.Car.apperance.WinParticle();
        }

        lbRewardCount.text = "+" + GetRewardCoin();

        rewardGo.SetActive(true);
        // Clearing running stops Update's timer and makes the next TapContinue leave the page.
        running = false;

        DoodlePlatform.SetBanner(false);
        noThanks.SetActive(false);

        // frozeClick is raised only when ShowRewardDelay returns true; its callback lowers it so
        // OnClick acts again.
        if(RewardManager.Instance.ShowRewardDelay(delegate() { frozeClick = false; }))
        {
            frozeClick = true;
        }
    }

    void Revive()
    {
        GameManager.Instance.OnRevive();
        GameContext.Instance.revive_count++;
    }

    void BuyRevive()
    {
        // In test config, success is reported for "0" at once instead of calling the platform
        // purchase.
        if (GameConfig.isTest)
        {
            UnityHandler.Instance.PurchaseSuccess("0");
            return;
        }

        DoodlePlatform.Purchase(0);
    }

    public override void Show(params object[] messages)
    {
        // Read before base.Show, because afterwards the page counts as open; true means a fresh
        // opening that needs the full reset.
        bool notshow = IsClose();
        base.Show(messages);

        if (notshow)
        {
            // Close removes this handler, so a closed page gets no video callbacks; a repeat Show
            // while open keeps the one subscription.
            UnityHandler.Instance.onVideoClosed += OnVideoClosed;
            ResetUI();
            Game.ScreenEffectManager.Gray();
            
            UIManager.Instance.Show("FixedCoin");

            bgBlack.gameObject.SetActive(false);
            noThanks.SetActive(false);

            gpRetry.SetActive(false);

            // With an ad ready, the countdown runs and the skip controls appear after 3 seconds;
            // without one, the page goes straight to results.
            if (DoodlePlatform.IsVideoAdsReady())
            {
                OnVideoReady();
                
                Song.Async.Handler.Instance.HandleDelay((message) =>
                {
                    bgBlack.gameObject.SetActive(true);
                    noThanks.SetActive(true);
                }, 3f);                
            }
            else
            {
                bgBlack.gameObject.SetActive(true);
                noThanks.SetActive(true);
                // running was just set true by ResetUI, so this takes the results branch and pays
                // coins.
                this.TapContinue();
            }
        }
        else
        {
            // Shown again while open after the countdown ended: the results layout is rebuilt, but
            // no coins are paid, since only TapContinue pays them.
            if (!running)
            {
                SetReturnHome();
            }
        }
        if (Release.openUIDebug)
        {
            UIManager.Instance.Show("FixedDebug");
        }
    }

    public override void Close()
    {
        base.Close();
        // Undoes the Gray effect applied in Show.
        Game.ScreenEffectManager.Normal();
        UnityHandler.Instance.onVideoReady -= OnVideoReady;
        UnityHandler.Instance.onVideoClosed -= OnVideoClosed;
    }

	public override void OnClick(UnityEngine.GameObject go)
	{
        // Every click is dropped while a delayed reward is pending.
        if (frozeClick)
            return;
		switch (go.name)
		{
            case "btn_revive_retry":
            // Both the retry button and the background collider call TapContinue, so a tap during
            // the countdown ends it early.
            case "bg_collider":
                TapContinue();
                break;
            case "btn_revive_video_AD":
                // This only starts the ad; the revive itself happens in OnVideoClosed.
                if (canVideoRevive)
                    DoodlePlatform.ShowVideoAds();
                break;
		}
	}

	public override void OnDrag(UnityEngine.GameObject go, UnityEngine.Vector2 delta)
	{
	}

	public override void OnPress(UnityEngine.GameObject go, bool pressed)
	{
	}

	public override void OnHover(UnityEngine.GameObject go, bool isOver)
	{
	}
}
