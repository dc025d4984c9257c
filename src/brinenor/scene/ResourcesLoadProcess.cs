/*
 * Loading step that loads an asset asynchronously through Resources by path and hands it, with a
 * stored position, to a callback. Without a callback, the asset is instantiated as a GameObject
 * and moved to that position. The caller sets its weight.
 */
using System.Collections;
using jalriNor.Unity;
using UnityEngine;

namespace brinenor.scene
{
    public class ResourcesLoadProcess : IProcess
    {
        private string prefabPath;
        private Vector3 position;
        private int weight;

        public delegate void FinishedLoad(Object o,Vector3 position);
        FinishedLoad onFinishedLoad;

        public ResourcesLoadProcess(int weight,string prefabPath, Vector3 position,FinishedLoad onFinishedLoad = null)
        {
            this.prefabPath = prefabPath;
            this.position = position;

            this.weight = weight;
            if (onFinishedLoad == null)
            {
                this.onFinishedLoad = delegate(Object o, Vector3 pos)
                {
                    GameObject obj = Object.Instantiate(o) as GameObject;
                    obj.transform.position = pos;
                };
            }
            else
            {
                this.onFinishedLoad = onFinishedLoad;
            }
        }
        ResourceRequest req;

       

	    bool isFinished = false;
        public IEnumerator Excec()
        {
            isFinished = false;
            req = Resources.LoadAsync(prefabPath);
            while (!req.isDone)
            {
                yield return null;
            }

            if(onFinishedLoad!=null)
            onFinishedLoad(req.asset,position);
            else
            {
                Debug.Log("onFinished null + "+prefabPath);
            }
            isFinished = true;
            yield return null;
        }

        public float GetProgress()
        {
            // Loading counts for 70% and the callback for the other 30%. A request at 0.5 reports
            // 0.35, and the step reports 1.0 once the callback has run. Before Excec starts, it
            // reports 0.
            return req != null ? req.progress * 0.7F+(isFinished?0.3F:0F) : 0;
        }

        public int GetWeight()
        {
            return weight;
        }
    }

}
