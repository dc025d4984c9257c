/*
 * Generic MonoBehaviour singleton that is created lazily and kept across scene loads. The first
 * read of Instance runs Init under a lock. Init finds or creates a GameObject named by an
 * underscore plus the type name, marks it DontDestroyOnLoad, and takes its T component, adding one
 * if none exists. Later reads return the stored component.
 */
using jalriNor.Devs;
using UnityEngine;
using brinenor.unity.extension;

namespace jalriNor.Unity
{
    /// <summary>
    /// 单例Mono脚本
    /// </summary>
    public class GlobalSingletonScript<T> : BaseMonoBehaviour where T : Component
    {
        /// <summary>
        /// Static fields exist once per closed generic type, so each T has its own instance and
        /// flag.
        /// </summary>
        private static T mInstance;

        private static bool isInit;

        private static readonly object syslock = new object();

        public static T Instance
        {
            get
            {
                lock (syslock)
                {
                    if (!isInit)
                    {
                        Init();
                    }
                }
                isInit = true;
                return mInstance;
            }
        }

        private static void Init()
        {
            var select = GameObject.Find("_" + typeof (T).Name);
            if (select == null)
            {
                select = new GameObject("_" + typeof (T).Name);
            }
            DontDestroyOnLoad(select);
            var com = select.GetComponent<T>();
            if (com == null)
            {
                com = select.AddComponent<T>();
            }
            mInstance = com;
        }

        private void Awake()
        {
            // AddComponent in Init runs this Awake before mInstance is assigned and before isInit
            // is set, so the component Init creates survives. Any later instance destroys its own
            // GameObject here.
            if (isInit && mInstance != null)
            {
                Destroy(gameObject);
                jalriNor.Devs.Logger.D("GlobalSingleton: awake duplicate instance " + name);
            }
        }
    }
}
