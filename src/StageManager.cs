/*
 * Keeps a list of instantiated maps for play that does not start from launch. PreInitiateMap
 * spawns two random maps, places the player on the first road and applies the blue theme.
 * GenerateMap appends further maps and preloads their LevelSection. GetNextMap drops the front map
 * and returns the one behind it.
 */
using Song.Unity;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class StageManager : MonoBehaviour
{
    public static StageManager Instance;
    public GameObject[] mapPrefab;
    private bool isFirstMap = true; 
    
    public CarManager player;

    [HideInInspector]
    public LinkedList<Map> loadedMap = new LinkedList<Map>();

    void Awake()
    {
        // The last StageManager to wake becomes Instance, which ColorThemeManager uses to recolour
        // the maps.
        Instance = this;
    }
	// Use this for initialization
	void Start () 
    {
        if (!jalriNor.Cs.Singleton<Game.GlobalData>.Instance.isFromLaunch)
        {
            PreInitiateMap();
        }
    }

    public void PreInitiateMap()
    {
        GenerateMap();
        GenerateMap();

        if (player)
        {
            // The player starts on the first map's road at distance 10, with the second map
            // already queued behind it.
            player.CurSplineComputer = loadedMap.First.Value.Road;
            player.follower.SetDistance(10);
            if (!jalriNor.Cs.Singleton<Game.GlobalData>.Instance.isFromLaunch)
            {
                player.follower.autoFollow = true;
                player.Play();
            }

           
            //有这个家伙，换地图的时候就不会出现带其他颜色的皮肤
            ColorState cs = ColorState.BLUE;
            // When isFromLaunch is false, SetTheme routes the blue colours back to SetMapColor,
            // which recolours both loaded maps.
            ColorThemeManager.Instance.SetTheme(cs);
            SingletonScript<Control.GameManager>.Instance.Car.apperance.ChangeColorState(cs);

             
        }
    }

    /// <summary>
    /// 生成地图
    /// </summary>
    public void GenerateMap()
    {
     
        // Random.Range with int arguments excludes the upper bound, so with 3 prefabs the index is
        // 0, 1 or 2.
        GameObject go =  UnityEngine.Object.Instantiate(mapPrefab[Random.Range(0, mapPrefab.Length)], Vector3.zero, Quaternion.identity) as GameObject;
        go.SetActiveRecursively(true);

        NGUITools.SetLayer(go, LayerMask.NameToLayer("map")); // 换地图层

        LevelSection section = go.GetComponentInChildren<LevelSection>();
        Map map = go.GetComponent<Map>();
        // This is set after the recursive 'map' layer change; done earlier, that call would
        // overwrite the road's 'up' layer.
        map.Road.gameObject.layer = LayerMask.NameToLayer("up");
   
        game.mode.AbsGameModeController.AddMapToLast(loadedMap, map);


        if (isFirstMap)
        {
            //第一次初始化
            isFirstMap = false;
            section.PreLoad();
        }
        else
        {
            //这里延迟加载
            StartCoroutine(PreLoadLevel(section));
        }
	}

    IEnumerator PreLoadLevel(LevelSection section)
    {
 
        yield return null; 
        yield return null;  
        yield return null;
        yield return null;
        yield return null;
        //传送门动画要2秒钟的时间

        yield return new WaitForSeconds(2);
        section.PreLoad();
    }

    public Map GetNextMap()
    {
        // Needs at least two loaded maps. The list changes at once, but the old front map is only
        // destroyed 0.5 seconds later.
        StartCoroutine(DestoryMapC(loadedMap.First.Value.gameObject));
        loadedMap.RemoveFirst();

        return loadedMap.First.Value;
    }

    IEnumerator DestoryMapC(GameObject obj)
    {
        yield return new WaitForSeconds(0.5f);
        LevelSection levelSection = obj.GetComponentInChildren<LevelSection>();
        levelSection.ReleaseAllBarrierItems();
        Destroy(obj);
    }

    public void SetMapColor(Vector3 buildingScale, Color roadColor)
    {
        foreach (var map in loadedMap)
        {
            LevelSection section = map.GetComponentInChildren<LevelSection>();
            section.SetBuildingColor(buildingScale);
            section.SetRoadColor(roadColor);
        }
    }
}
