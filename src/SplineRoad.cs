using jalriNor.Cs;
using UnityEngine;

/// <summary>
/// Puts the equipped road skin on the road of the map it sits on.
/// </summary>
public class SplineRoad : MonoBehaviour
{
	public void ChangeRoad()
	{
		GetComponent<Map>().SetRoadSkin(Singleton<GameContext>.Instance.road_config);
	}
}
