using System;
using DG.Tweening;
using jalriNor;
using jalriNor.Cs;
using jalriNor.Excel;
using UnityEngine;
using Control;
using Song.Unity.UI;
using Song.Unity;
using CarAward;
using Game;
using Car;

public class RechargeUIForm:FixedUIForm
{
	public float duration = 0.5f;
	/// <summary>
	/// Set in Awake from the child Label_chongzhi, which replaces any value assigned in the
	/// inspector.
	/// </summary>
	public UILabel goldCount;
	public bool showReduceAni = true;
	/// <summary>
	/// 记录当前显示的数值
	/// </summary>
	private int curNum;

	/// <summary>
	/// 下一个值的大小
	/// </summary>
	private int nextNum;

	/// <summary>
	/// 当前是否正在数值变化中
	/// </summary>
	private bool showAnimation;

	/// <summary>
	/// 播放动画耗时计时器
	/// </summary>
	private float time = 0;
	public override void Awake ()
	{
		base.Awake ();
		Type.showType = UIFormShowType.Normal;
		GameContext.Instance.RegisterKvListener<int>("gold_count",OnGoldChange);
		goldCount = UnityHelper.FindTheChildNode (gameObject, "Label_chongzhi").GetComponent<UILabel> ();
	}

	void OnDestroy()
	{
		GameContext.Instance.UnregisterKvListener<int>("gold_count",OnGoldChange);
	}

	public override void UpdateUI()
	{
		base.UpdateUI();
		var gold = GameContext.Instance.GetKvPref<int>("gold_count");
		OnGoldChange("gold_count",gold,gold);
	}

	void OnGoldChange(string key,int oldValue,int newValue,params object[] messages)
	{
		// Increases always animate; decreases animate only if showReduceAni is set, otherwise the
		// label jumps straight to the new value.
		if (showReduceAni || newValue > oldValue) {
			curNum = oldValue;
			nextNum = newValue;
			showAnimation = true;

			time = 0;
		} else {
			showAnimation = false;
			goldCount.text = newValue.ToString ();
		}
	}
	
	/// <summary>
	/// Moves the value linearly from curNum to nextNum over duration seconds, and writes nextNum
	/// exactly once time passes duration. With 100 to 200 over 0.5 s, it shows 150 at 0.25 s.
	/// showAnimation stays set until a jump clears it, so the label is written every frame until then.
	/// </summary>
	void Update () {
		if (showAnimation) {
			var num = curNum;
			time += Time.deltaTime;
			if (time < duration) {
				num = curNum + (int)((nextNum - curNum) / duration * time);
			} else {
				num = nextNum;
			}
			//方式一,过渡效果
			goldCount.text = num.ToString ();
		}
	}

	public override void OnClick(GameObject go)
	{
		switch(go.name)
		{
			case "chongzhi":
			SingletonScript<UIManager>.Instance.Show("DlgIAP");
				break;
		}
	}
}
