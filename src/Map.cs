/*
 * Wraps one instantiated map piece. It locates its spline road and LevelSection among its
 * children, lazily in the accessors and eagerly in Awake, and offers skinning, deactivation and
 * resource release for that piece.
 */
using Dreamteck.Splines;
using UnityEngine;
using jalriNor.Cs;
using jalriNor.Excel;
using Song.Unity;
using Song.Unity.GameObjects;

public class Map : MonoBehaviour
{
	public Transform mountains;
	[SerializeField] private SplineComputer road;
	[SerializeField] private LevelSection levelSection;
	GameObject cullFrontRoad;
	/// <summary>
	/// Falls back to a child search when the serialized reference is empty; the search is repeated
	/// on each get for as long as none is found.
	/// </summary>
	public LevelSection LevelSection
	{
		get
		{
			if (levelSection == null)
			{
				levelSection = GetComponentInChildren<LevelSection>();
			}
			return levelSection;
		}
	}

	public SplineComputer Road
	{
		get
		{
			if (road == null)
			{
				road = GetComponentInChildren<SplineComputer>();
			}

			return road;
		}
	}

	void Awake()
	{
		if (road == null)
		{
			road = GetComponentInChildren<SplineComputer>();
		}
		if (levelSection == null)
		{
			levelSection = GetComponentInChildren<LevelSection>();
		}
	}

	/// <summary>
	/// 这里用的原因是，生成下一段地图，提前获取LevelSection的信息预加载，
	/// 因为地图此时还未预加载，会获取不到信息，只能先加载这里。做个保险
	/// </summary>
	/// <returns></returns>
	public LevelSection GetLevelSection()
	{
		if (levelSection == null)
		{
			levelSection = GetComponentInChildren<LevelSection>();
		}
		return levelSection;
	}

	/// <summary>
	/// 修改地图的皮肤
	/// </summary>
	/// <param name="id"></param>
	public void SetRoadSkin(string id)
	{
		// The material comes from the road config chosen in GameContext rather than from id. The
		// same material is set on the road renderer and handed to the levelSection field, which
		// must already be filled.
		RoadConfig road_config = SingletonScript<GameModel>.Instance.GetRoad (Singleton<GameContext>.Instance.road_config);
		Renderer render = Road.GetComponent<Renderer>();
		Material material = SingletonScript<ResourcesMgr>.Instance.LoadRes<Material>(road_config.mPath, false);
		render.sharedMaterial = material;
		levelSection.SetRoadSkin(material);
	}


	/// <summary>
	/// 游戏进入结算场景调用，清理地图陷阱
	/// </summary>
	public void Disable()
	{
		// Deactivates the whole hierarchy, children included.
		transform.gameObject.SetActiveRecursively(false);
	}

	/// <summary>
	/// 卸载地图的时候调用
	/// </summary>
	public void Release()
	{
		levelSection.ReleaseAllBarrierItems();
		SingletonScript<ResourcesMgr>.Instance.ReleaseObj(cullFrontRoad);
	}

	/// <summary>
	/// 加载的时候用，不用Destroy掉，在加载的时候还是用对象池
	/// </summary>
	public void Init()
	{
         
         
	}
}
