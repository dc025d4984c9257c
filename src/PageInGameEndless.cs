/*
 * Drives the endless-mode HUD. Awake looks up the score, road-count and coin labels, then
 * subscribes three GameContext key listeners to keep them current, and OnDestroy removes those
 * listeners using the same keys and handlers. Show hides the coin group, fills the coin label from
 * the stored gold count and opens the shared score-effect and pause overlays. Each score change
 * restarts a short scale pulse on the score label.
 */
using System;
using Control;
using DG.Tweening;
using Song.Unity;
using Song.Unity.UI;
using UnityEngine;
using jalriNor.Cs;

public class PageInGameEndless : FullScreenUIForm {

	public UILabel lbScore;
	public UILabel lbCircle;
	public UILabel lbCoin;

	private Transform gpCoin;

	public override void Awake ()
	{
		base.Awake();
        Type.showType = UIFormShowType.Normal;
		
		gpCoin = UnityHelper.FindTheChildNode(gameObject,"gp_coin");
		
		lbScore = UnityHelper.FindTheChildNode (gameObject, "endless_level_score").GetComponent<UILabel>();
		lbCircle = UnityHelper.FindTheChildNode (gameObject, "endless_level_circle").GetComponent<UILabel>();
		lbCoin = UnityHelper.FindTheChildNode(gameObject,"lb_num_coin").GetComponent<UILabel>();

		GameContext.Instance.RegisterKvListener<int> ("level_score", OnScoreChange);
		GameContext.Instance.RegisterKvListener<int> ("level_circle", OnCircleChange);
		GameContext.Instance.RegisterKvListener<int>("gold_count",OnGoldChange);
	}

	private void OnGoldChange (string key, int oldValue, int newValue, params object[] messages)
	{
		lbCoin.text = newValue.ToString ();
	}

	void OnDestroy()
    {
	    GameContext.Instance.UnregisterKvListener<int> ("level_score", OnScoreChange);
	    GameContext.Instance.UnregisterKvListener<int> ("level_circle", OnCircleChange);
	    GameContext.Instance.UnregisterKvListener<int> ("gold_count", OnGoldChange);
    }
	
	
	
	/// <summary>
	/// Kept so the next score change can kill a pulse that is still running. Kill(false) stops it
	/// without jumping to its end, and the new sequence then scales the label to 1.2 and back to 1
	/// over 0.2 seconds in total.
	/// </summary>
	private Sequence seqScoreScale;
	private void OnScoreChange (string key, int oldValue, int newValue, params object[] messages)
	{
		if(seqScoreScale!=null)
		{
			seqScoreScale.Kill(false);
		}
		lbScore.text = newValue.ToString ();
		seqScoreScale = DOTween.Sequence();
		seqScoreScale.Append (lbScore.transform.DOScale (1.2f, 0.1f))
			.Append (lbScore.transform.DOScale (1f, 0.1f));
	}

	private void OnCircleChange (string key, int oldValue, int newValue, params object[] messages)
	{
		lbCircle.text = "ROAD "+newValue;
	}

	public override void Show (params object[] messages)
	{
		base.Show (messages);
		
		GameObjectHelper.SetActive(gpCoin, false, null);
		// Set here from the stored count so the label is right before any gold change arrives.
		lbCoin.text = GameContext.Instance.gold_count.ToString();
		
		
		SingletonScript<UIManager>.Instance.Show("FixedScoreTextEffect");
		SingletonScript<UIManager>.Instance.Show("FixedBtnPause");
		if(Release.openUIDebug)
		   SingletonScript<UIManager>.Instance.Show("FixedDebug");
	}
	void Update()
	{
		DoodlePlatform.SetBanner(false);
	}

	public override void OnClick (GameObject go)
	{
		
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
}
