/*
 * Lays out a repeated sequence of CollectLevel prefabs from a comma-separated id list. The list is
 * loaded roadRatio times, and each copy is parented here and offset along local Z by the total
 * roadLength of those before it. Then LoadLevel runs on every level. Restart and Release only
 * release and reload items on the existing levels.
 */
using UnityEngine;
using System.Collections.Generic;
using Song.Unity.GameObjects;

public class WordLevelManager : AbsLevelManager
{
    public string[] levelIds;
    public List<CollectLevel> wordLevels = new List<CollectLevel>();

    /// <summary>
    /// With "a,b,c" this yields 15 levels ordered a,b,c,a,b,c and so on.
    /// </summary>
    private int roadRatio = 5;

    public void InitLevels(string levels)
    {
        wordLevels.Clear();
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
                var wordLevel = go.GetComponent<CollectLevel>();
                wordLevels.Add(wordLevel);
            }
        }

        for (int k = 1; k < wordLevels.Count; k++)
        {
            // Level 0 stays at the origin, and GetPosZ(k) sums the first k lengths, so lengths 20
            // and 30 place level 2 at z=50.
            wordLevels[k].transform.localPosition = new Vector3(0, 0, GetPosZ(k));
        }

        LoadLevels();
    }

    float GetPosZ(int index)
    {
        float length = 0;

        for (var i = 0; i < index; i++)
        {
            length += wordLevels[i].roadLength;
        }

        return length;
    }

    public void LoadLevels()
    {
        for (var i = 0; i < wordLevels.Count; i++)
        {
            wordLevels[i].LoadLevel();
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
        for (int i = 0; i < wordLevels.Count; i++)
        {
            wordLevels[i].ReleaseItems();
        }
    }

    public override bool ChangeSpline()
    {
        for (var i = 0; i < wordLevels.Count; i++)
        {
        }

        return false;
    }

    public override void ResetSpline()
    {

    }
}
