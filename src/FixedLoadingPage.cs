/*
 * Full-screen loading page with a progress slider and a cycling Loading label. Show resets the
 * slider and hides the banner, and on the first show only it refreshes the daily bonus; Close
 * restores the banner. Callers either feed progress through UpdateProgress or call Transit, which
 * clears the UI, shows this page, fills the slider on a timer and then closes it and runs a
 * callback.
 */
using System;
using UnityEngine;
using Song.Unity;
using Song.Unity.UI;
using Util;
using System.Collections.Generic;
using jalriNor.Excel;


public class FixedLoadingPage : FixedUIForm {
    public UIStretch uiStretch;
    public UILabel lbProgress;

    private float duration = 3f, time, lbTime;
    private int index;
    private UISlider slider;
    private UILabel lbLoading;

	private TimeAcc acc = new TimeAcc(.5f, false);
	private string[] strLoading = new string[]{ "Loading.", "Loading..", "Loading..." };
	private int idx = 0; //strLoading's idx;

    public override BaseUIForm LastPage
    {
        // Null means the page has no previous page to return to.
        get
        {
            return null;
        }
    }
    
    public override void Awake() {
        base.Awake();
        showBanner = false;
        gameObject.SetActiveRecursively(true);
        Type.showType = UIFormShowType.Normal;
        slider = gameObject.GetComponentInChildren<UISlider>();
        lbLoading = UnityHelper.FindTheChildNode(gameObject, "loading_lb").GetComponent<UILabel>();
        uiStretch = UnityHelper.FindTheChildNode(gameObject, "progress_value").GetComponent<UIStretch>();
        lbProgress = UnityHelper.FindTheChildNode(gameObject, "loading_lb").GetComponent<UILabel>();
        panel.depth = 1000;
    }

	bool isFirst = true;

	public override void Show (params object[] messages)
	{
		base.Show (messages);
		// A first message, if given, must be a boxed float; it replaces duration.
		if (messages.Length > 0) { duration = (float)messages [0]; }
		time = 0;
        lbTime = 0;
        index = 0;
		slider.value = 0;

        // isFirst makes the daily bonus refresh run once per page instance rather than on every
        // show.
        if (isFirst) {
            DataManager.Instance.UpdateDailyBonus();
            isFirst = false;
        }

		DoodlePlatform.SetBanner (false);
	}

	public override void Close ()
	{
		base.Close ();
		
		DoodlePlatform.SetBanner (true);
	}

    public void UpdateProgress(float progress) {
        // Each call closes 10% of the remaining gap. For example, from 0 toward 1 the values are
        // 0.1, 0.19 and 0.271, so the bar reaches the target only over many calls.
        slider.value = Mathf.Lerp(slider.value, progress, .1f);

        if (acc.Update()) {
            // idx cycles 0, 1, 2, 0, so the first tick after a fresh start shows LOADING..
            idx = (1 + idx) % strLoading.Length;
            lbLoading.text = strLoading[idx].ToUpper();
        }
    }

    public void Transit(Action onStart, Action onFinished) {
        SingletonScript<UIManager>.Instance.CloseAll();
        Show();

		// This local shadows the duration field. At .4 s in .01 s steps, the slider fills in about
		// 40 ticks.
		float duration = .4f;

        if (onStart != null) onStart();

        jalriNor.Unity.SingletonScript<TimeHandler>.Instance.Default
				.Schedule(.01f, (int)(duration / .01f), (time, totTime) => {
					slider.value = 1f * time / totTime;
				}, null, () => {
                    Close();
					if (onFinished != null) {onFinished();}
                });
    }

    private System.Collections.IEnumerator TransitC(Action onStart, System.Collections.IEnumerator enumerator, Action onFinished) {
        if (onStart != null) { onStart(); }
        yield return null;
        while (enumerator.MoveNext()) {
            yield return enumerator.Current;
        }
        if (onFinished != null) { onFinished(); }
    }

    public override void ClickBackKey() {

    }

    public override void OnClick(GameObject go) {
    }

    public override void OnDrag(GameObject go, Vector2 delta) {

    }

    public override void OnPress(GameObject go, bool pressed) {

    }

    public override void OnHover(GameObject go, bool isOver) {

    }
}
