/*
 * Drives a level whose LevelSection children are already placed in the scene: Awake collects them,
 * Start preloads each one, and Restart releases every section's barrier items before preloading
 * them all again.
 */
using UnityEngine;
using DG.Tweening;
using Dreamteck.Splines;

public class LevelTest : AbsLevelManager
{
    public LevelSection[] levelSections;

    public override void Awake()
    {
        base.Awake();
        // Only sections on active objects are found, because the include-inactive flag is not
        // passed; an empty result is logged but kept, so the later loops do nothing.
        levelSections = GetComponentsInChildren<LevelSection>();
        if(levelSections.Length <= 0)
        {
            Song.Debug.Debuger.LogError("There is no script LevelSection");
        }
    }

	// Use this for initialization
	void Start ()
    {
        for (int i = 0; i < levelSections.Length; i++)
        {
            levelSections[i].PreLoad();
        }
    }

    // Update is called once per frame
    void Update () {
		
	}

    float GetLevelLength()
    {
        float length = 0;

        for (int i = 0; i < levelSections.Length; i++)
        {
            // Sums every section's roadLength, so sections of 30 and 50 give 80.
            length += levelSections[i].roadLength;
        }

        return length;

    }

    public override void Restart()
    {
        base.Restart();
        for (int i = 0; i < levelSections.Length; i++)
        {
            // Every section is released before any is preloaded again.
            levelSections[i].ReleaseAllBarrierItems();
        }

        for (int i = 0; i < levelSections.Length; i++)
        {
            levelSections[i].PreLoad();
        }
    }

    public override void Release()
    {
        
    }

    public override bool ChangeSpline()
    {
        int i = 0;

        // Returns true on the first pass, so the result is true whenever at least one section
        // exists and false for an empty array.
        for (i = 0; i < levelSections.Length; i++)
        {
            return true;
        }

        return false;
    }

    public override void ResetSpline()
    {
        
    }
}
