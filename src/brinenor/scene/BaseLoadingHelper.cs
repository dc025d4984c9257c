/*
 * Base for per-scene singletons that run a list of loading steps and report one combined progress
 * from 0 to 1. Steps are added as IProcess objects, plain callbacks or enumerators. ProcessC runs
 * them one after another, either as a coroutine from BeginProgress or driven by a caller through
 * PreLoad. Progress is the weight of finished steps plus the running step's weight times its own
 * progress, divided by the total weight.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using jalriNor.Unity;

namespace brinenor.scene
{


	/// <summary>
	/// 游戏主界面会进行的加载工作
	/// </summary>
	public abstract class BaseLoadingHelper<T>: SingletonScript<T> where T : SingletonScript<T>
	{
        private List<IProcess> processes = new List<IProcess>();

		private int total;
		private int loadedNum;
		
		private float progress;
		public float Progress
		{
			get { return progress; }
		}

		/// <summary>
		/// 是否加载完成
		/// </summary>
		public bool isLoadingFinished;

		/// <summary>
		/// 加载完成后调用
		/// </summary>
		public virtual void OnFinished()
		{
			isLoadingFinished = true;
		}

		protected BaseLoadingHelper()
		{
		}

	    /// <summary>
	    /// 添加一个可管理的自定义工作
	    /// </summary>
	    /// <param name="callback">工作内容</param>
	    public void AddProcess(EventDelegate.Callback callback)
	    {
             processes.Add(new DelegateProcess(callback));
	    }


        public void AddProcess(IProcess process){

            processes.Add(process);
        }

	    public void AddProcess(IEnumerator callBack)
	    {
            processes.Add(new CoroutineProcess(callBack));
	    }

	    /// <summary>
	    /// Runs its callback synchronously on the first MoveNext and then yields once. Its progress
	    /// jumps from 0 to 1, and its weight is 1.
	    /// </summary>
	    public class DelegateProcess : IProcess
	    {
	        private EventDelegate.Callback callback;
	        private bool isFinished;
	        public DelegateProcess(EventDelegate.Callback callback)
	        {
                this.callback = callback;
	        }
	        public IEnumerator Excec()
	        {
	            isFinished = false;
                callback.Invoke();
                isFinished = true;
                yield return null;
	        }

	        public float GetProgress()
	        {
	            return isFinished ? 1 : 0;
	        }

	        public int GetWeight()
	        {
	            return 1;
	        }
	    }

        /// <summary>
        /// 开启加载进度条,需要所有工作添加完成后才能调用
        /// </summary>
        protected void BeginProgress()
        {
            StartCoroutine(ProcessC());
        }

		/// <summary>
		/// 切换前会进行的预加载工作
		/// </summary>
		/// <returns></returns>
        public virtual IEnumerator PreLoad()
		{
			return ProcessC();
		}

		IEnumerator ProcessC()
		{
			// Resetting the time scale keeps any WaitForSeconds yielded by a step from stalling
			// under a paused time scale.
			Time.timeScale = 1;
            //进行显示总进度的计算初始化工作
			int totWeight = 0;
            for (int i = 0; i < processes.Count; i++)
            {
                totWeight += processes[i].GetWeight();
            }

			progress = 0f;
			total = totWeight;
			loadedNum = 0;

			//进行进度计算与更新
            for (int i = 0; i < processes.Count; i++)
			{
				IProcess adapter = processes[i];
				IEnumerator routine = adapter.Excec();
				// A step whose Excec returns null is skipped, and its weight is never added to
				// loadedNum.
				if (routine != null)
				{
					while (routine.MoveNext())
					{
						// Example: with weights 1 and 3, the first step done and the second at
						// progress 0.35, this gives (1 + 3 × 0.35) / 4 = 0.5125.
						progress = Mathf.Min(1f, (loadedNum * 1f + adapter.GetWeight() * adapter.GetProgress()) / total);
						yield return routine.Current;
					}
					
					IncreaseProgress(adapter.GetWeight());
				}
			}
		}

		/// <summary>
		/// 通知更新当前进度，inc为本次进度对所有加载的占比
		/// </summary>
		/// <param name="inc"></param>
		public void IncreaseProgress(int inc)
		{
			loadedNum += inc;
			progress = Mathf.Min(1f, loadedNum * 1f / total);

		}


	}



}
