using UnityEngine;

/// <summary>
/// A component reached through a static Instance: the one already held, else the first one found
/// in the scene, else a new object "_" + type name carrying it.
/// </summary>
public class SingletonComponent<T> : MonoBehaviour where T : Component
{
	private static T mInstance;

	public static T Instance
	{
		get
		{
			if (mInstance == null)
			{
				mInstance = FindObjectOfType<T>();
				if (mInstance == null)
				{
					mInstance = new GameObject("_" + typeof(T).Name).AddComponent<T>();
				}
			}
			return mInstance;
		}
	}
}
