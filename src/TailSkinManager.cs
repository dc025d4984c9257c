/*
 * Builds a row of tail skin previews and steers a camera along it. LoadTailSkins sorts the configs
 * and spawns one instance per config, 10 units apart on x. The show, next, previous and reset
 * methods move skinCamera in the same 10-unit steps, so the index of a sorted config equals its
 * camera stop. ShowTail colors all the tails once.
 */
using System.Collections.Generic;
using Song.Unity;
using Song.Unity.GameObjects;
using UI;
using UnityEngine;
using jalriNor.Excel;

public class TailSkinManager : SingletonScript<TailSkinManager> {
	private List<TailConfig> tailConfigs = new List<TailConfig>();
	public Transform tailsTran;
	private List<GameObject> tails = new List<GameObject>();
	public Camera skinCamera;
	private TailAnimation tailAnimation;
	private bool isInitColor;

	void Start () {
		LoadTailSkins();
		tailAnimation = GetComponent<TailAnimation>();
	}
	
	public void LoadTailSkins() {
		tailConfigs = GameModel.Instance.model.SelectAll<TailConfig>();
		// Unlocked tails come first, and each group is ordered by ascending sort value.
		tailConfigs.Sort((tail1, tail2) => {
			if (tail1.unlock && !tail2.unlock) {
				return -1;
			} else if (!tail1.unlock && tail2.unlock) {
				return 1;
			} else {
				return tail1.sort - tail2.sort;
			}
		});
		// Instances from an earlier load are returned before spawning, so calling this again
		// rebuilds the row.
		for (int i = 0; i < tails.Count; i++) {
			ResourcesMgr.Instance.ReleaseObj(tails[i]);
		}
		tails.Clear();
		for (int i = 0; i < tailConfigs.Count; i++) {
			GameObject tail = ResourcesMgr.Instance.GetObj(tailConfigs[i].uiPath);
			GameObjectHelper.SetLayer(tail.transform, "tail");
			tail.transform.SetParent(tailsTran);
			// Tail i sits at x = i * 10, so the third tail is at 20, matching ShowSkin.
			tail.transform.localPosition = new Vector3(i * 10, 0, 0);
			tail.transform.localRotation = Quaternion.identity;
			tail.transform.localScale = Vector3.one;
			tails.Add(tail);
		}
	}

	public void ShowSkins() {
		skinCamera.enabled = true;
		tailAnimation.enabled = true;
		GameObjectHelper.SetActive(tailsTran, true, null);
	}

	public void HideSkins() {
		skinCamera.enabled = false;
	}

	public void Enable() {
		tailAnimation.enabled = true;
		GameObjectHelper.SetActive(tailsTran, true, null);
	}

	public void Disable() {
		skinCamera.enabled = false;
		tailAnimation.enabled = false;
		GameObjectHelper.SetActive(tailsTran, false, null);
	}

	public void NextSkin() {
		skinCamera.transform.Translate(10f, 0f, 0f);
	}

	public void PreSkin() {
		skinCamera.transform.Translate(-10f, 0f, 0f);
	}

	public void ShowSkin(int index) {
		skinCamera.transform.localPosition = new Vector3(index * 10, 0, 0);
	}
	
	public void ShowTail(string id, bool isLightColor) {
		int index = 0;
		// An id that is not found leaves index at 0, which shows the first tail.
		for (int i = 0; i < tailConfigs.Count; i++) {
			if (tailConfigs[i].id == id) {
				index = i;
				break;
			}
		}
		ShowSkin(index);
		// Colors are set only on the first call; isLightColor has no effect on later calls.
		if (!isInitColor) {
			isInitColor = true;
			for (int i = 0; i < tails.Count; i++) {
				UITailColor tailColor = tails[i].GetComponentInChildren<UITailColor>();
				LineRenderer lineRenderer = tails[i].GetComponentInChildren<LineRenderer>();
				Color start = SingletonComponent<ThemeColorConfig>.Instance.GetTailColorStart(tailColor.color, isLightColor);
				Color end = SingletonComponent<ThemeColorConfig>.Instance.GetTailColorEnd(tailColor.color, isLightColor);
				lineRenderer.SetColors(start, end);
			}
		}
	}

	/// <summary>
	/// Resets the skins to the first skin. Only used after back from skin page.
	/// </summary>
	public void Reset() {
		skinCamera.transform.localPosition = Vector3.zero;
	}
}
