/*
 * Pop-up that shows a speed level's name and target and, on its confirm button, starts that level
 * through GameManager.
 */
using System;
using DG.Tweening;
using jalriNor;
using jalriNor.Cs;
using UnityEngine;
using Control;
using Song.Unity.UI;
using Song.Unity;
using jalriNor.Excel;
using Game;
using Car;
using Song.Doodle;

public class SpeedTargetUIForm:PopUpUIForm
{
	public UILabel lbTitle;
	public UILabel lbTarget;
	public SpeedLevel speedLevel;

	public override void Awake ()
	{
		base.Awake ();
		Type.showType = UIFormShowType.ReverseChange;
		
		lbTitle = UnityHelper.FindTheChildNode (gameObject, "label_popup_05_shouji_01").GetComponent<UILabel> ();
		lbTarget = UnityHelper.FindTheChildNode (gameObject, "label_popup_05_shouji_02").GetComponent<UILabel> ();
	}

	/// <summary>
	/// speedLevel is replaced only when a message is passed; otherwise the last level is kept, and
	/// StartGame uses it.
	/// </summary>
	public override void Show (params object[] messages)
	{
		base.Show (messages);
		if (messages.Length > 0) {
			speedLevel = (SpeedLevel)messages [0];
			lbTitle.text = speedLevel.name;
			lbTarget.text = speedLevel.target;
		}
	}
	
	/// <summary>
	/// Uses whatever speedLevel Show last stored, which is null if Show never received one.
	/// </summary>
	public void StartGame ()
	{
		SingletonScript<GameManager>.Instance.StartSpeedLevel(speedLevel);
	}

	public void Cancel()
	{
	}
	
	public override void OnClick(GameObject go)
	{
		switch(go.name)
		{
		case "popup_05_anniu_01":
			Cancel();
			break;
		case "popup_05_anniu_02":
			StartGame();
			break;
		default:
			break;
		}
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
