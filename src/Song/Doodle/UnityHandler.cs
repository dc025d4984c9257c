using System;
using Song.Unity;
using UnityEngine;

namespace Song.Doodle
{
	/// <summary>
	/// The platform's way back into the game: DoodlePlatform sends its callbacks as messages to this
	/// object ("_UnityHandler"), which raises them as C# events. Survives scene loads.
	/// </summary>
	public class UnityHandler : SingletonScript<UnityHandler>
	{
		public event Action<int> onPurchaseSuccess;
		public event Action<long> onGetServerTime;
		public event Action onVideoReady;
		public event Action onVideoClosed;

		public override void Awake()
		{
			base.Awake();
			DontDestroyOnLoad(gameObject);
		}

		public void OnVideoReady(string message)
		{
			if (onVideoReady != null)
			{
				onVideoReady();
			}
		}

		public void OnVideoClosed(string message)
		{
			if (onVideoClosed != null)
			{
				onVideoClosed();
			}
		}

		public void OnPurchaseSuccess(string index)
		{
			PurchaseSuccess(index);
		}

		public void OnGetServerTime(string utcSeconds)
		{
			if (onGetServerTime != null)
			{
				onGetServerTime(long.Parse(utcSeconds));
			}
		}

		/// <summary>
		/// A purchase of product index went through.
		/// </summary>
		public void PurchaseSuccess(string index)
		{
			if (onPurchaseSuccess != null)
			{
				onPurchaseSuccess(int.Parse(index));
			}
		}

		/// <summary>
		/// Shows an interstitial ad unless ads were bought off.
		/// </summary>
		public void ShowIntervalAds(GameObject from)
		{
			if (!GameContext.Instance.adfree)
			{
				DoodlePlatform.ShowInterstitial();
			}
		}
	}
}
