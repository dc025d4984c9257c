using System;
using System.Collections.Generic;
using Dreamteck.Splines;
using Song.Unity;
using Song.Unity.GameObjects;
using UnityEngine;

/// <summary>
/// The items of one map's road. Each spot names a pooled item, its distance along the road (at)
/// and its sideways offset (x, right positive); PreLoad takes the items from the pools and puts
/// them there, and the car meets them as it passes.
/// </summary>
public class LevelSection : MonoBehaviour
{
	[Serializable]
	public class Spot
	{
		public string name;
		public float at;
		public float x;
		[NonSerialized] public GameObject go;
		[NonSerialized] public RoadItem item;
		[NonSerialized] public bool passed;
	}

	public SplineComputer road;
	/// <summary>Road surfaces that take the road skin and colour.</summary>
	public Renderer[] roads;
	/// <summary>Buildings whose shader scales follow the colour theme.</summary>
	public Renderer[] buildings;
	/// <summary>The path an AI car drives in a race.</summary>
	public Transform[] aiNodes;
	public List<Spot> spots;

	private readonly List<Spot> placed = new List<Spot>();

	public float roadLength
	{
		get { return road.CalculateLength(); }
	}

	public void PreLoad()
	{
		ReleaseAllBarrierItems();
		foreach (var spot in spots)
		{
			var go = SingletonScript<ResourcesMgr>.Instance.GetObj(spot.name);
			if (go == null)
			{
				continue;
			}
			var point = road.Evaluate(road.Travel(0, spot.at));
			go.transform.SetParent(transform);
			go.transform.position = Utils.GetPos(point.position, point.direction, -spot.x);
			spot.go = go;
			spot.item = go.GetComponent<RoadItem>();
			spot.passed = false;
			placed.Add(spot);
		}
	}

	/// <summary>
	/// The car moved from one distance to another: it meets every item in between, in road order,
	/// until it stops.
	/// </summary>
	public void Pass(CarManager car, float from, float to)
	{
		for (int i = 0; i < placed.Count && car.IsPlaying; i++)
		{
			var spot = placed[i];
			if (!spot.passed && spot.at > from && spot.at <= to)
			{
				spot.passed = true;
				car.Meet(spot);
			}
		}
	}

	/// <summary>
	/// A collected item leaves the road and goes back to its pool.
	/// </summary>
	public void Collect(Spot spot)
	{
		SingletonScript<ResourcesMgr>.Instance.ReleaseObj(spot.go);
		spot.go = null;
	}

	public void ReleaseAllBarrierItems()
	{
		foreach (var spot in placed)
		{
			SingletonScript<ResourcesMgr>.Instance.ReleaseObj(spot.go);
			spot.go = null;
		}
		placed.Clear();
	}

	public void SetRoadSkin(Material material)
	{
		foreach (var r in roads)
		{
			r.sharedMaterial = material;
		}
	}

	public void SetRoadColor(Color color)
	{
		foreach (var r in roads)
		{
			r.material.color = color;
		}
	}

	/// <summary>
	/// The three values feed the buildings' three colour scales, as the sky's do.
	/// </summary>
	public void SetBuildingColor(Vector3 scale)
	{
		foreach (var b in buildings)
		{
			b.material.SetFloat("_FirstScale", scale.x);
			b.material.SetFloat("_SecondScale", scale.y);
			b.material.SetFloat("_ThirdScale", scale.z);
		}
	}
}
