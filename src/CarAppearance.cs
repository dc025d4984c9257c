using jalriNor.Cs;
using Song.Unity;
using Song.Unity.Effect;
using Song.Unity.GameObjects;
using UnityEngine;

/// <summary>
/// The car's look: the model of the equipped car in the current colour (taken from the pools),
/// its light and its effects.
/// </summary>
public class CarAppearance : MonoBehaviour
{
	public ColorState ColorState = ColorState.BLUE;
	/// <summary>The model is placed under this node; hiding it hides the car.</summary>
	public Transform modelRoot;
	public GameObject carLight;

	private GameObject model;

	void Start()
	{
		// A skin chosen on the skin page shows on the car at once.
		Singleton<GameContext>.Instance.RegisterKvListener<string>("car_config", OnCarChange);
	}

	void OnDestroy()
	{
		Singleton<GameContext>.Instance.UnregisterKvListener<string>("car_config", OnCarChange);
	}

	void OnCarChange(string key, string oldValue, string newValue, params object[] messages)
	{
		ChangeColorState(ColorState);
	}

	/// <summary>
	/// Swaps the model for the equipped car's model of this colour; the old one goes back to its pool.
	/// </summary>
	public void ChangeColorState(ColorState colorState)
	{
		ColorState = colorState;
		var path = Utils.GetCarPath(colorState, SingletonScript<GameModel>.Instance.GetCar(Singleton<GameContext>.Instance.car_config));
		SingletonScript<ResourcesMgr>.Instance.ReleaseObj(model);
		model = SingletonScript<ResourcesMgr>.Instance.GetObj(path);
		if (model != null)
		{
			model.transform.SetParent(modelRoot, false);
			model.transform.localPosition = Vector3.zero;
			model.transform.localRotation = Quaternion.identity;
		}
	}

	public void SetLight(bool on)
	{
		carLight.SetActive(on);
	}

	public void SetVisible(bool visible)
	{
		modelRoot.gameObject.SetActive(visible);
	}

	/// <summary>
	/// Shows the car again after a crash hid it.
	/// </summary>
	public void Reset()
	{
		SetVisible(true);
	}

	/// <summary>
	/// The victory burst around the car when a level is won.
	/// </summary>
	public void WinEffect()
	{
		SingletonScript<EffectManager>.Instance.Play("fx_shengli", Vector3.zero, Vector3.zero, transform, 2f);
	}

	/// <summary>
	/// The coin burst around the car for a new best.
	/// </summary>
	public void WinParticle()
	{
		SingletonScript<EffectManager>.Instance.Play("jinbilizi", Vector3.zero, Vector3.zero, transform, 2f);
	}
}
