/*
 * Drives the main menu. Awake caches buttons and labels, UpdateUI fills in the best score and the
 * level and skin progress, and OnClick routes each named button to a mode start or another form.
 * Show opens the coin overlay plus at most one follow-up: a rate dialog on certain login counts, a
 * daily bonus once a level has been finished, or otherwise a reward shown after half a second. One
 * DOTween sequence field holds that delayed reward. It is killed on Close and before each
 * navigating click, so the reward callback does not run after leaving.
 */
using System;
using Control;
using DG.Tweening;
using Song.Unity;
using Song.Unity.UI;
using UnityEngine;
using jalriNor.Cs;
using jalriNor.Unity.GameObjects;

public class PageMain : FullScreenUIForm {
	
	private Transform btnRace;
	private GameObject btnAdTest;
	public UILabel lbBestScore;
	public UILabel lbLevel;
	public UILabel lbSkin;
	private GameObject skinNew;

	private UILabel lbSkinTrick;
	private UILabel lbLevelTrick;
	
	public override void Awake ()
	{
		base.Awake();
	    Type.showType = UIFormShowType.Normal;
	    skinNew = transform.Find("btn_equip/icon_new").gameObject;
	    lbSkinTrick = transform.FindComponent<UILabel>("btn_skin_trick");
	    lbLevelTrick = transform.FindComponent<UILabel>("btn_level_trick");
		btnRace = UnityHelper.FindTheChildNode (gameObject, "btn_race_mode");
		lbBestScore = UnityHelper.FindTheChildNode (gameObject, "lb_best_score").GetComponent<UILabel>();
		btnAdTest = transform.Find ("btn_ad_test").gameObject;
		lbLevel = UnityHelper.FindTheChildNode (gameObject, "Label_jiangbei").GetComponent<UILabel>();
		lbSkin = UnityHelper.FindTheChildNode (gameObject, "Label_che").GetComponent<UILabel>();
	}

	public override void UpdateUI ()
	{
		base.UpdateUI ();
		this.lbBestScore.text = GameContext.Instance.endless_best_score .ToString();
		
		// Reads as current over max; for example, 3 of 10 levels shows 3/10.
		lbLevel.text =string.Format("{0}/{1}",SingletonScript<GameModel>.Instance.GetCurLevelCount(), SingletonScript<GameModel>.Instance.GetMaxLevelCount());
		lbSkin.text = string.Format("{0}/{1}",SingletonScript<GameModel>.Instance.GetCurSkinCount(), SingletonScript<GameModel>.Instance.GetMaxSkinCount());
	}
	
	
	public override void ClickBackKey ()
	{
		SingletonScript<UIManager>.Instance.Show ("PageQuit");
	}
	
	public override void OnClick (GameObject go)
	{
		switch (go.name) {
		case "btn_race_mode":
			killSeq();
			SingletonScript<GameManager>.Instance.StartRace ();
			break;
		case "btn_challenges":
			killSeq();
			SingletonScript<UIManager>.Instance.Show ("PageChallenge");
			break;
		case "btn_setting":
			SingletonScript<UIManager>.Instance.Show ("DlgSetting");
			break;
		case "btn_equip":
			killSeq();
			SingletonScript<UIManager>.Instance.Show ("PageSkin");
			break;
		case "btn_ad_test":
			SingletonScript<UIManager>.Instance.Show ("DlgAdTest");
			break;
		case "lbTapToStar":
		case "Main_bg":
			killSeq();
			// Before the tutorial is finished, every form is closed and only the tutorial form is
			// shown. After that, the current mode's in-game UI is shown before the game starts.
			if(!GameContext.Instance.tutor_finished)
			{
				SingletonScript<UIManager>.Instance.CloseAll();
				SingletonScript<UIManager>.Instance.Show("FixedTutor");
			}else
			{
				SingletonScript<GameManager>.Instance.currentGameMode.ShowInGameUI();
				SingletonScript<GameManager>.Instance.StartGame();
			}
			break;
		case "btn_skin_trick":
			// Each debug toggle flips a Release flag and refreshes its label; the labels are
			// visible only when openUIDebug is set.
			Release.unlockAllSkin = !Release.unlockAllSkin;
			UpdateTrick();
			break;
		case "btn_level_trick":
			Release.unlockAllLevel = ! Release.unlockAllLevel;
			UpdateTrick();
			break;
		default:
			break;
		}
	}

	private void UpdateTrick()
	{
		lbSkinTrick.gameObject.SetActive(Release.openUIDebug);
		lbLevelTrick.gameObject.SetActive(Release.openUIDebug);
		if(Release.openUIDebug)
		{
			lbSkinTrick.text = string.Format("skin: {0}", (Release.unlockAllSkin ? "on" : "off"));
			lbLevelTrick.text = string.Format("level: {0}", (Release.unlockAllLevel ? "on" : "off"));
		}
	}
	
	public override void Show (params object[] messages)
	{
		base.Show (messages);

		UpdateTrick();
		SingletonScript<TailSkinManager>.Instance.Enable ();
		// The equip button's new marker shows while GameModel reports an unchecked skin.
		skinNew.SetActive(SingletonScript<GameModel>.Instance.HasSkinUncheck());

		if(!Release.raceMode)
		    GameObjectHelper.UIHide(btnRace);
		SingletonScript<UIManager>.Instance.Show ("FixedCoin");
	    // firstShowRate is an instance field, so the rate dialog appears at most once per page
	    // instance, even if the page is shown again at a matching login count.
	    if(IsRateLoginCount() && firstShowRate && !GameContext.Instance.rate)
	    {
	        SingletonScript<UIManager>.Instance.Show("DlgRate");
	        firstShowRate = false;
	    }else if(GameContext.Instance.level_finish_count > 0 && DataManager.Instance.HasDailyBonus())
	        SingletonScript<UIManager>.Instance.Show("DlgDailyBonus");
	    else
	    {
	        killSeq();
	        seq = DOTween.Sequence().AppendInterval(0.5f).AppendCallback(delegate
	        {
	            SingletonScript<RewardManager>.Instance.ShowRewardInstant();
	        });
	    }

		
		// The ad test button shows only when the platform reports ad testing as open.
		btnAdTest.SetActive(DoodlePlatform.isOpenAdTest());
	}
    
    private void killSeq()
    {
        if(seq!=null)
            seq.Kill(false);
    }
    
    public override void Close()
    {
        base.Close();
        killSeq();
    }
    
    private Sequence seq;
    public bool IsRateLoginCount()
    {
        // True only for login counts of 5, 25, 100 and 200.
        return GameContext.Instance.login_count==5 || GameContext.Instance.login_count==25 || GameContext.Instance.login_count == 100
            ||GameContext.Instance.login_count==200 || GameContext.Instance.login_count==200;
    }
    private bool firstShowRate = true;
	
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
