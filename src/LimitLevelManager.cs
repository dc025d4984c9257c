/*
 * Builds a long road from a comma-separated list of level ids. Each id's prefab is loaded through
 * ResourcesMgr, parented here and repeated roadRatio times over the whole list. Sections are laid
 * end to end along local Z by the summed roadLength of earlier sections. InitLevels first releases
 * the previous layout and then LoadLevels preloads every section. Restart and Release only release
 * and reload barrier items on the existing sections.
 */
using System.Collections.Generic;
using UnityEngine;
using Song.Unity.GameObjects;

public class LimitLevelManager : AbsLevelManager
{
    public string[] levelIds;
    public List<LevelSection> levelSections = new List<LevelSection>();

    /// <summary>
    /// Number of times the full id list repeats, so "a,b" gives 40 sections ordered a,b,a,b and so
    /// on.
    /// </summary>
    private int roadRatio = 20;

    public void InitLevels(string levels)
    {
        // The previous layout's sections and items are released, and clearing keeps indices aligned
        // with the newly loaded sections so GetPosZ sums only this layout.
        Release();
        for (int i = 0; i < levelSections.Count; i++)
        {
            ResourcesMgr.Instance.ReleaseObj(levelSections[i].gameObject);
        }
        levelSections.Clear();
        // Ids are used exactly as split, untrimmed, and an empty input yields one empty id.
        levelIds = levels.Split(',');
        for (int i = 0; i < roadRatio; i++)
        {
            for (int j = 0; j < levelIds.Length; j++)
            {
                string levelId = levelIds[j];
                var levelData = GameModel.Instance.GetLevel(levelId);
                var go = ResourcesMgr.Instance.LoadGo(levelData.path1, false);
                go.transform.SetParent(transform);
                go.transform.localPosition = Vector3.zero;
                var section = go.GetComponent<LevelSection>();
                levelSections.Add(section);
            }
        }

        for (int k = 1; k < levelSections.Count; k++)
        {
            // Section 0 stays at the origin, and section k sits at the total length before it, so
            // lengths 10 and 15 put section 2 at z=25.
            levelSections[k].transform.localPosition = new Vector3(0, 0, GetPosZ(k));
        }

        LoadLevels();
    }

    float GetPosZ(int index)
    {
        float length = 0;

        for (var i = 0; i < index; i++)
        {
            length += levelSections[i].roadLength;
        }

        return length;
    }

    public void LoadLevels()
    {
        for (var i = 0; i < levelSections.Count; i++)
        {
            levelSections[i].PreLoad();
        }
    }

    public override void Restart()
    {
        base.Restart();
        Release();
        LoadLevels();
    }

    public override void Release()
    {
        for (int i = 0; i < levelSections.Count; i++)
        {
            levelSections[i].ReleaseAllBarrierItems();
        }
    }

    public override bool ChangeSpline()
    {
        for (var i = 0; i < levelSections.Count; i++)
        {
        }

        return false;
    }

    public override void ResetSpline()
    {
        
    }
}
