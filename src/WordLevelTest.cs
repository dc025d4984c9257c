/*
 * Drives CollectLevel children already placed in the scene: Awake gathers them, Start loads each
 * one, and Restart releases every level's items before loading them all again.
 */
using UnityEngine;

public class WordLevelTest : AbsLevelManager
{
    public CollectLevel[] CollectLevels;

    public override void Awake()
    {
        base.Awake();
        // Only active children are found; an empty result is logged and kept, so the later loops
        // do nothing.
        CollectLevels = GetComponentsInChildren<CollectLevel>();
        if (CollectLevels.Length <= 0)
        {
            Song.Debug.Debuger.LogError("There is no script WordLevel");
        }
    }


    // Use this for initialization
    void Start()
    {
        for (int i = 0; i < CollectLevels.Length; i++)
        {
            CollectLevels[i].LoadLevel();
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    float GetLevelLength()
    {
        float length = 0;

        for (int i = 0; i < CollectLevels.Length; i++)
        {
            length += CollectLevels[i].roadLength;
        }

        return length;

    }

    public override void Restart()
    {
        base.Restart();
        for (int i = 0; i < CollectLevels.Length; i++)
        {
            CollectLevels[i].ReleaseItems();
        }

        // Every level is released before any is loaded again.
        for (int i = 0; i < CollectLevels.Length; i++)
        {
            CollectLevels[i].LoadLevel();
        }
    }

    public override void Release()
    {

    }

    public override bool ChangeSpline()
    {

        int i = 0;

        for (i = 0; i < CollectLevels.Length; i++)
        {
        }
        // Calling ChangeSpline restarts the game through OldGameManager and then reports false.
        OldGameManager.Instance.ReStart();
        return false;
      
    }

    public override void ResetSpline()
    {

    }
}
