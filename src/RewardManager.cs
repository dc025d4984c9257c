using System;
using System.Collections;
using System.Collections.Generic;
using Song.Unity;
using Song.Unity.UI;
using UnityEngine;
using jalriNor.Excel;

/// <summary>
/// Unlocks the cars and road+tail pairs whose condition counter (a saved GameContext key named by
/// their type) has reached its target, and shows the rewards won (DlgNewSkinUnlock) one at a time.
/// </summary>
public class RewardManager : SingletonScript<RewardManager>
{
	private readonly Queue<object> rewards = new Queue<object>();

	void Start()
	{
		var types = new HashSet<string>();
		foreach (var car in GameModel.Instance.model.SelectAll<CarConfig>())
		{
			types.Add(car.type);
		}
		foreach (var roadTail in GameModel.Instance.model.SelectAll<RoadTailConfig>())
		{
			types.Add(roadTail.type);
		}
		types.Remove("gold");
		foreach (var type in types)
		{
			GameContext.Instance.RegisterKvListener<int>(type, OnConditionCountChange);
		}
		OnConditionCountChange(string.Empty, 0, 0);
	}

	public void Enqueue(object config)
	{
		rewards.Enqueue(config);
	}

	/// <summary>
	/// Shows the next reward now, if there is one.
	/// </summary>
	public void ShowRewardInstant()
	{
		if (rewards.Count > 0)
		{
			UIManager.Instance.Show("DlgNewSkinUnlock", rewards.Dequeue());
		}
	}

	/// <summary>
	/// Shows the waiting rewards one after another, starting after a second; onClosed runs when the
	/// last one is closed. Returns whether any reward is shown.
	/// </summary>
	public bool ShowRewardDelay(Action onClosed)
	{
		if (rewards.Count == 0)
		{
			return false;
		}
		StartCoroutine(ShowRewardDelayC(onClosed));
		return true;
	}

	IEnumerator ShowRewardDelayC(Action onClosed)
	{
		yield return new WaitForSeconds(1f);
		var dialog = UIManager.Instance.GetPage<DlgNewSkinUnlock>();
		while (rewards.Count > 0)
		{
			ShowRewardInstant();
			while (!dialog.IsClose())
			{
				yield return null;
			}
		}
		if (onClosed != null)
		{
			onClosed();
		}
	}

	/// <summary>
	/// A condition counter changed: every locked skin whose counter has reached its target is
	/// unlocked, saved and queued as a reward.
	/// </summary>
	public void OnConditionCountChange(string key, int oldValue, int newValue, params object[] messages)
	{
		var model = GameModel.Instance.model;
		foreach (var car in model.SelectAll<CarConfig>())
		{
			if (!car.unlock && Reached(car.type, car.unlockCount))
			{
				car.unlock = true;
				model.Update(car);
				Enqueue(car);
			}
		}
		foreach (var roadTail in model.SelectAll<RoadTailConfig>())
		{
			if (!roadTail.unlock && Reached(roadTail.type, roadTail.unlockCount))
			{
				roadTail.unlock = true;
				model.Update(roadTail);
				Enqueue(roadTail);
			}
		}
	}

	static bool Reached(string type, int unlockCount)
	{
		return type != "gold" && GameContext.Instance.ContainsKvPref(type) && GameContext.Instance.GetKvPref<int>(type) >= unlockCount;
	}
}
