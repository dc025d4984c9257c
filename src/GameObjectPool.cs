/*
 * Keeps a list of GameObjects on one shared component and looks them up by name. The static
 * reference is set lazily by Instance, which calls FindOrNew on "_GameObjectPool" and
 * GetComponentOrNew on the result, or by Awake. OnDestroy clears it only when the destroyed pool
 * is the current one. Every lookup passes the list to GameObjectTransformExtensions.GetGameObject.
 */
using System.Collections.Generic;

using UnityEngine;
using jalriNor.Unity.GameObjects;

public class GameObjectPool : MonoBehaviour
{
    private static GameObjectPool sGameObjectPool;

    public static GameObjectPool Instance
    {
        get
        {
            if (sGameObjectPool == null)
            {
                var go = "_GameObjectPool".FindOrNew();
                sGameObjectPool = go.GetComponentOrNew<GameObjectPool>();
            }
            return sGameObjectPool;
        }
    }

    public List<GameObject> gameObjects;

    private void Awake()
    {
        // Every Awake overwrites the static reference, so the pool that woke most recently becomes
        // Instance.
        sGameObjectPool = this;
        if (gameObjects == null)
        {
            gameObjects = new List<GameObject>();
        }
    }

    private void OnDestroy()
    {
        if (sGameObjectPool == this)
        {
            sGameObjectPool = null;
        }

    }

    public T FindComponent<T>(string name) where T : Component
    {
        var go = GameObjectTransformExtensions.GetGameObject(name, gameObjects);
        return go.GetComponentOrNew<T>();
    }

    public Component FindComponent(string name, System.Type type)
    {
        var go = GameObjectTransformExtensions.GetGameObject(name, gameObjects);
        return go.GetComponentOrNew(type);
    }

    public GameObject Find(string name)
    {
        return GameObjectTransformExtensions.GetGameObject(name, gameObjects);
    }

    public void Add(GameObject go)
    {
        // List.Add accepts duplicates, so the same object can appear more than once.
        gameObjects.Add(go);
    }

    public void Remove(GameObject go)
    {
        // List.Remove drops only the first match and does nothing if the object is absent.
        gameObjects.Remove(go);
    }

}
