/*
 * Shows one car model under a display transform. LoadCar releases the current instance, fetches
 * the new one from ResourcesMgr, starts its animation and moves it onto the "skin" layer at the
 * origin of displayTrans. Run switches the animation, and Release returns the instance.
 */
using Song.Unity.GameObjects;
using UnityEngine;
using jalriNor.Excel;

public class DisplayCar : MonoBehaviour {
	public CarConfig carConfig;
	public Transform displayTrans;
	private GameObject car;
	private Animator carAnimator;

	private void Awake() {
		if (displayTrans == null) {
			displayTrans = transform;
		}
	}

	public void LoadCar(CarConfig config, bool isBlueCar = false) {
		carConfig = config;
		Release();
		// isBlueCar selects pathGreen as the resource key; otherwise the config id is used.
		if (isBlueCar) {
			car = ResourcesMgr.Instance.GetObj(carConfig.pathGreen);
		} else {
			car = ResourcesMgr.Instance.GetObj(carConfig.id);
		}
		carAnimator = car.GetComponent<Animator>();
		carAnimator.Play("xuanzhuanui");
		car.SetActiveRecursively(true);
		GameObjectHelper.SetLayer(car.transform, LayerMask.NameToLayer("skin"));
		car.transform.SetParent(displayTrans);
		car.transform.localPosition = Vector3.zero;
		car.transform.localScale = Vector3.one;
		car.transform.localRotation = Quaternion.identity;
	}

	/// <summary>
	/// Run this instance.
	/// </summary>
	public void Run() {
		carAnimator.Play("paochu");
	}

	/// <summary>
	/// Releases current car resource.
	/// </summary>
	public void Release() {
		ResourcesMgr.Instance.ReleaseObj(car);
	}
}
