/*
 * Wraps an enumerator as a loading step of weight 1. Excec forwards each value the wrapped
 * enumerator yields, so the loader drives it step by step. Progress stays 0 until the enumerator
 * is exhausted, then reads 1 for one final yielded frame. A null enumerator finishes at once.
 */
using System.Collections;
using jalriNor.Unity;
using UnityEngine;

namespace brinenor.scene
{
    public class CoroutineProcess : IProcess
    {

        IEnumerator iEnumerator;

        public CoroutineProcess(IEnumerator iEnumerator)
        {
            this.iEnumerator = iEnumerator;
        }


        bool isFinished;

        public IEnumerator Excec()
        {
            isFinished = false;
            if (iEnumerator != null)
            {
                while (iEnumerator.MoveNext())
                {
                    yield return iEnumerator.Current;
                }
            }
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
}
