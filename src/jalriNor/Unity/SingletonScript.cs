/*
 * Generic self-typed MonoBehaviour singleton that stores one static instance per TInstance.
 * Instance, under a lock, returns the stored instance. If none is stored, it finds or creates a
 * GameObject named by an underscore plus the type name and takes or adds the component. Awake
 * settles conflicts between the stored instance and the one waking up.
 */
using brinenor.unity.extension;

using UnityEngine;

namespace jalriNor.Unity
{
    public class SingletonScript<TInstance> : BaseMonoBehaviour
        where TInstance : SingletonScript<TInstance>
    {
        protected static TInstance mInstance;

        /// <summary>
        /// A component added by Instance runs Awake inside AddComponent, before this field can be
        /// set. There it is still false, so that object is not kept across scene loads.
        /// </summary>
        public bool IsDontDestroy;

        private static readonly object _lock = new object();

        public static TInstance Instance
        {
            get
            {
                lock (_lock)
                {
                    if (mInstance == null)
                    {
                        var select = GameObject.Find("_" + typeof(TInstance).Name);
                        if (select == null)
                        {
                            select = new GameObject("_" + typeof(TInstance).Name);
                        }
                        var com = select.GetComponent<TInstance>();
                        if (com == null)
                        {
                            com = select.AddComponent<TInstance>();
                        }
                        mInstance = com;
                        return com;
                    }
                    else
                    {
                        return mInstance;
                    }
                }
            }
        }

        protected virtual void Awake()
        {
            // Only the first instance, or the instance already stored, registers itself and may be
            // kept across scene loads.
            if (mInstance == null || mInstance == this)
            {
                mInstance = this as TInstance;
                if (IsDontDestroy)
                {
                    DontDestroyOnLoad(this.gameObject);
                }
            }
            else
            {
                // If the newcomer has IsDontDestroy set, it loses and destroys its own GameObject;
                // otherwise it replaces the stored instance.
                if (IsDontDestroy)
                {
                    Destroy(this.gameObject);
                }
                else
                {
                    if (mInstance != null)
                    {
                        // Destroy on a component removes only that component, so the old
                        // GameObject stays in the scene.
                        Destroy(mInstance);
                    }
                    mInstance = this as TInstance;
                }
            }
        }
    }
}
