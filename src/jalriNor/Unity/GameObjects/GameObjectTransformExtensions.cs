using System;
using System.Collections.Generic;
using Song.Unity;
using UnityEngine;

namespace jalriNor.Unity.GameObjects
{
    public static class GameObjectTransformExtensions
    {
        /// <summary>
        /// The component on the node at path below trans, or null if the node or component is missing.
        /// </summary>
        public static T FindComponent<T>(this Transform trans, string path) where T : Component
        {
            Transform node = trans.Find(path);
            return node == null ? null : node.GetComponent<T>();
        }

        /// <summary>
        /// The first descendant with that name, depth first, inactive ones included.
        /// </summary>
        public static Transform FindChildRecursive(this Transform trans, string name)
        {
            return UnityHelper.FindTheChildNode(trans.gameObject, name);
        }

        public static Transform FindChildRecursive(this GameObject go, string name)
        {
            return UnityHelper.FindTheChildNode(go, name);
        }

        public static T GetComponentOrNew<T>(this GameObject go) where T : Component
        {
            return go.AddMissingComponent<T>();
        }

        public static Component GetComponentOrNew(this GameObject go, Type type)
        {
            Component com = go.GetComponent(type);
            if (com == null)
            {
                com = go.AddComponent(type);
            }
            return com;
        }

        /// <summary>
        /// The active scene object with this name, or a new empty one.
        /// </summary>
        public static GameObject FindOrNew(this string name)
        {
            GameObject go = GameObject.Find(name);
            return go != null ? go : new GameObject(name);
        }

        public static void RemoveComponent<T>(this GameObject go) where T : Component
        {
            T com = go.GetComponent<T>();
            if (com != null)
            {
                UnityEngine.Object.Destroy(com);
            }
        }

        public static void ZeroLocalPosRot(this Transform trans)
        {
            trans.localPosition = Vector3.zero;
            trans.localRotation = Quaternion.identity;
        }

        /// <summary>
        /// The first live object in the list with that name, or null.
        /// </summary>
        public static GameObject GetGameObject(string name, List<GameObject> gameObjects)
        {
            return gameObjects.Find(go => go != null && go.name == name);
        }
    }
}
