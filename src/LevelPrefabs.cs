using UnityEngine;

/// <summary>
/// The section prefabs of the old endless manager, taken in turn.
/// </summary>
public class LevelPrefabs : Song.Unity.SingletonScript<LevelPrefabs>
{
	public GameObject[] levels;

	/// <summary>
	/// Index 1 is the first prefab; after the last one the list starts again.
	/// </summary>
	public GameObject GetLevelPrefab(int index)
	{
		return levels[(index - 1) % levels.Length];
	}
}
