/*
 * MonoBehaviour base that caches its own Transform and GameObject on first access, so later reads
 * return the stored references. A cached reference that Unity reports as destroyed compares equal
 * to null and is fetched again.
 */
using UnityEngine;

namespace brinenor.unity.extension
{
    public class BaseMonoBehaviour : MonoBehaviour
    {
        private Transform mTransform;
        /// <summary>
        /// 这是一个自身的Transform访问变量
        /// </summary>
        /// <value>The cached transform.</value>
        public Transform cachedTransform
        {
            get
            {
                if (mTransform == null)
                {
                    mTransform = base.transform;
                }
                return mTransform;
            }
        }

        GameObject mGameObject;
        /// <summary>
        /// 这是一个自身Gameobject的访问变量
        /// </summary>
        /// <value>The cached game object.</value>
        public GameObject cachedGameObject
        {
            get {
                if (mGameObject == null)
                {
                    mGameObject = gameObject;
                }
                return mGameObject;
            }
        }

    }

}
