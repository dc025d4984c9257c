/*
 * Shows one road model for the UI. LoadRoad swaps in the road of the given config, tints it with
 * the theme's roadBlue and puts it on the "ui_road" layer. Release returns the instance to
 * ResourcesMgr.
 */
using SdExtension.UnityExtension;
using Song.Unity.GameObjects;
using UnityEngine;
using jalriNor.Excel;
using jalriNor.Unity.GameObjects;

public class DisplayRoad : MonoBehaviour {
	public RoadConfig roadConfig;
	public Transform displayTrans;
	public GameObject road;

	private void Awake() {
		displayTrans = transform;
	}

	public void LoadRoad(RoadConfig config) {
		// Asking again for the road already shown does nothing, so the instance is not reloaded.
		if (roadConfig != null && roadConfig.id == config.id) {
			return;
		}
		roadConfig = config;
		Release();
		road = ResourcesMgr.Instance.GetObj(roadConfig.uiPath);
		road.GetComponent<Renderer>().GetMaterial().color = SingletonComponent<ThemeColorConfig>.Instance.roadBlue;
		road.transform.SetParent(displayTrans);
		road.transform.localPosition = Vector3.zero;
		road.transform.localScale = new Vector3(45f, 50f, 60f);
		road.transform.localEulerAngles = new Vector3(-90f, 0f, 0f);
		GameObjectHelper.SetLayer(road, LayerMask.NameToLayer("ui_road"));
		road.RemoveComponent<DisplayAnimation>();
	}

	public void Release() {
		ResourcesMgr.Instance.ReleaseObj(road);
	}
}
