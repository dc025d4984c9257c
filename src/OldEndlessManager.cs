/*
 * Keeps an endless road as a window of two sections. Each LoadLevel call releases the current
 * section, promotes the next one to current, and instantiates a new prefab chosen by a rising
 * index. The new section is placed right after the end of the current one. Only the first section
 * built has its spline path rebuilt, one frame later. Restart releases both sections, resets the
 * index and loads afresh, while ChangeRoad forwards to the SplineRoad on each live section.
 */
using UnityEngine;
using System.Collections;
using Song.Unity.GameObjects;

public class OldEndlessManager : AbsLevelManager
{
    public LevelSection curLevel;
    public LevelSection nextLevel;
    public int index = 0;

    private bool first = true;

    // Use this for initialization
    void Start ()
    {
        index = 0;
        LoadLevel();
    }

    public void LoadLevel()
    {
        if (curLevel)
        {
            curLevel.ReleaseAllBarrierItems();
            ResourcesMgr.Instance.ReleaseObj(curLevel.gameObject);
        }

        curLevel = nextLevel;

        // Incremented before use, so the first prefab requested is index 1.
        index++;

        var go = Instantiate(LevelPrefabs.Instance.GetLevelPrefab(index)) as GameObject;
        go.transform.SetParent(transform);
        go.name = go.name.Replace("(Clone)", string.Empty);

        if (curLevel)
        {
            // A current section at z=100 with roadLength 40 puts the new one at z=140.
            go.transform.position = new Vector3(0, 0, curLevel.transform.position.z + curLevel.roadLength);
        }
        else
        {
            go.transform.position = Vector3.zero;
        }

        // Restart never resets first, so only the first section built in this component's life
        // gets its path rebuilt.
        if (first)
        {
            first = false;
            StartCoroutine(RebuildPathC(go));
        }
        
        nextLevel = go.GetComponent<LevelSection>();

        nextLevel.PreLoad();
    }

    IEnumerator RebuildPathC(GameObject level)
    {
        // Yields one frame, so the rebuild runs after this frame's setup of the new section.
        yield return null;

        var generator = level.GetComponent<Dreamteck.Splines.PathGenerator>();
        generator.Rebuild(true);
    }
    
	// Update is called once per frame
	void Update ()
    {
        
    }

    public override void Restart()
    {
        base.Restart();
        Release();
        // With both slots cleared and index 0, the next LoadLevel places prefab 1 at the origin as
        // nextLevel.
        index = 0;
        LoadLevel();
        ChangeSpline();
    }

    public override void OnRevive()
    {
        base.OnRevive();
        // Revive keeps the same section and only refreshes its items; before a second LoadLevel the
        // only section is nextLevel.
        LevelSection level = curLevel ? curLevel : nextLevel;
        level.ReleaseAllBarrierItems();
        level.PreLoad();
    }

    public override void Release()
    {
        if (curLevel)
        {
            curLevel.ReleaseAllBarrierItems();
            ResourcesMgr.Instance.ReleaseObj(curLevel.gameObject);
            curLevel = null;
        }
        if (nextLevel)
        {
            nextLevel.ReleaseAllBarrierItems();
            ResourcesMgr.Instance.ReleaseObj(nextLevel.gameObject);
            nextLevel = null;
        }
    }

    public override void ChangeRoad()
    {
        base.ChangeRoad();
        if (curLevel)
        {
            curLevel.GetComponent<SplineRoad>().ChangeRoad();
        }
        if (nextLevel)
        {
            nextLevel.GetComponent<SplineRoad>().ChangeRoad();
        }
    }

    public override bool ChangeSpline()
    {
        return false;
    }

    public override void ResetSpline()
    {
        if (nextLevel)
        {
        }
        if (curLevel)
        {
        }
    }
}
