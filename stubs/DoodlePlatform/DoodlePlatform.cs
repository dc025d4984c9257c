// Stand-in for the device platform plug-in (DoodlePlatform): ads, billing, vibration, toast, banner, rate, notifications, server time.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A plain device: no video ad is ready until MakeVideoAdReady; purchases stay unpaid; network is
/// up. Vibration, toast, banner, rate, interstitial, purchase and notification calls are logged,
/// e.g. "DoodlePlatform toast: NOT ENOUGH GOLD". Like a native plug-in it answers by
/// SendMessage(method, string) to the game's "_UnityHandler" object; the server time (machine UTC
/// seconds) goes once, on the first frame that object exists.
/// </summary>
public static class DoodlePlatform
{
	public enum VibrateLevel { Light, Medium, Heavy, HeavyLong }

	/// <summary>Developer switch returned by isOpenAdTest().</summary>
	public static bool openAdTest;

	static bool videoReady;
	static bool serverTimeSent;
	static readonly Queue<string> pending = new Queue<string>();

	static DoodlePlatform()
	{
		var go = new GameObject("[DoodlePlatform]");
		UnityEngine.Object.DontDestroyOnLoad(go);
		go.AddComponent<DoodlePlatformDriver>();
	}

	/// <summary>Host/test hook: a video ad has loaded; the game gets OnVideoReady.</summary>
	public static void MakeVideoAdReady()
	{
		videoReady = true;
		Send("OnVideoReady", "");
	}

	public static bool IsVideoAdsReady() { return videoReady; }

	/// <summary>Plays the ready ad: it is used up and OnVideoClosed follows on the next frame.</summary>
	public static void ShowVideoAds()
	{
		if (!videoReady) return;
		videoReady = false;
		Record("video ad shown");
		pending.Enqueue("OnVideoClosed");
	}

	public static void Purchase(int index) { Record("purchase: " + index + " unpaid"); }

	public static void ShowInterstitial() { Record("interstitial"); }

	/// <summary>Recorded only when the banner changes: pages hide it every frame.</summary>
	public static void SetBanner(bool show)
	{
		if (show != banner) Record("banner: " + (show ? "on" : "off"));
		banner = show;
	}

	static bool banner;

	public static void Rate() { Record("rate"); }

	public static void Toast(string text)
	{
		Record("toast: " + text);
	}

	public static void Vibrate(VibrateLevel level) { Record("vibrate: " + level); }

	public static void VibrateWithTime(long milliseconds) { Record("vibrate: " + milliseconds + " ms"); }

	public static void SetNotifiSwitch(bool on) { Record("notify: " + (on ? "on" : "off")); }

	public static void FlushNotify() { Record("notify: flush"); }

	public static void setEnsureNotifies() { Record("notify: ensure"); }

	public static void hideBottomUIMenu() { }

	public static bool IsNetworkAvailable() { return true; }

	public static string getVersionName() { return "1.0.0"; }

	public static bool isOpenAdTest() { return openAdTest; }

	static void Record(string call)
	{
		Debug.Log("DoodlePlatform " + call);
	}

	static void Send(string method, string arg)
	{
		GameObject.Find("_UnityHandler")?.SendMessage(method, arg);
	}

	/// <summary>The hidden "[DoodlePlatform]" object's script: delivers the plug-in's later answers.</summary>
	sealed class DoodlePlatformDriver : MonoBehaviour
	{
		void Update()
		{
			if (!serverTimeSent && GameObject.Find("_UnityHandler") != null)
			{
				serverTimeSent = true;
				Send("OnGetServerTime", DateTimeOffset.UtcNow.ToUnixTimeSeconds().ToString());
			}
			while (pending.Count > 0) Send(pending.Dequeue(), "");
		}
	}
}
