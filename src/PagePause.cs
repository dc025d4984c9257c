/*
 * Runs the pause menu. Show resets the finger input and the back key does nothing. The home button
 * restores the time scale to 1, requests an interval ad and leaves to home or challenges, while
 * the play button goes back to the previous form and resumes the game.
 */
using System;
using Control;
using Song.Unity;
using Song.Unity.UI;
using UnityEngine;

public class PagePause : FullScreenUIForm {


	public override void Awake ()
	{
		base.Awake();
		Type.showType = UIFormShowType.ReverseChange;
	}

	
	public override void Show (params object[] messages)
	{
		base.Show (messages);
		
		SingletonComponent<SpeedCar.FingerInput.SpeedCarFingerInput>.Instance.Reset();
	}

	public override void ClickBackKey ()
	{
	}
	
	public override void OnClick (GameObject go)
	{
		switch (go.name) {
		case "pause_home":
            Time.timeScale = 1;
            SingletonScript<Song.Doodle.UnityHandler>.Instance.ShowIntervalAds(null);
			
			// Endless and Race modes return home; every other mode returns to the challenge
			// screen.
			if(SingletonScript<GameManager>.Instance.gameMode == Control.GameMode.Endless)
			    SingletonScript<GameManager>.Instance.ReturnHome ();
			else if(SingletonScript<GameManager>.Instance.gameMode == Control.GameMode.Race)
			    SingletonScript<GameManager>.Instance.ReturnHome ();
			else
			    SingletonScript<GameManager>.Instance.ReturnChallenge();
			break;
		case "pause_play":
			// The previous form is restored before GameManager continues the game.
			SingletonScript<UIManager>.Instance.Last ();
            
			SingletonScript<GameManager>.Instance.OnContinue();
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
};
