using System.Collections;
using brinenor.scene;
using Control;
using game.mode;
using Song.Unity.GameObjects;
using Song.Unity.UI;
using UnityEngine;

/// <summary>
/// The loading jobs of the "playing" scene: the game world's global prefabs, the pools, the UI
/// forms; then the endless mode is entered and the main page shows. It outlives the scene switch.
/// </summary>
public class MainLoadingHelper : BaseLoadingHelper<MainLoadingHelper>
{
	/// <summary>
	/// Prefabs under GlobalPrefabs/, in load order (after ResourcesMgr and its pools): the car
	/// (GameManager) before what looks it up.
	/// </summary>
	static readonly string[] globalPrefabs =
	{
		"ColorThemeManager", "GameManager", "LightManager", "TailSkinManager", "SoundManager",
		"SpeedCarUnityHandler", "SpeedCarFingerInput", "GameModes", "GameHandlers"
	};

	private bool jobsAdded;

	public MainLoadingHelper()
	{
		IsDontDestroy = true;
	}

	public override IEnumerator PreLoad()
	{
		if (!jobsAdded)
		{
			jobsAdded = true;
			AddProcess(new ResourcesLoadProcess(1, "GlobalPrefabs/ResourcesMgr", Vector3.zero, Place));
			AddProcess(InitPoolsC());
			foreach (var name in globalPrefabs)
			{
				AddProcess(new ResourcesLoadProcess(1, "GlobalPrefabs/" + name, Vector3.zero, Place));
			}
			AddProcess(() => UIManager.Instance.PreLoadUI());
		}
		return base.PreLoad();
	}

	/// <summary>
	/// A copy of the loaded prefab, keeping the prefab's name (objects are looked up by it).
	/// </summary>
	static void Place(Object prefab, Vector3 position)
	{
		var go = (GameObject)Instantiate(prefab);
		go.name = prefab.name;
		go.transform.position = position;
	}

	IEnumerator InitPoolsC()
	{
		var fill = ResourcesMgr.Instance.InitPools();
		while (fill.MoveNext())
		{
			yield return fill.Current;
		}
	}

	public override void OnFinished()
	{
		base.OnFinished();
		UIManager.Instance.Close("PageLoading");
		GameManager.Instance.ChangeGameMode(EndlessModeController.Instance);
		UIManager.Instance.Show("PageMain");
	}
}
