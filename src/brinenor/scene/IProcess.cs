/*
 * Contract for a coroutine step, Excec, that also reports its progress and a weight.
 */
using System.Collections;

namespace brinenor.scene
{
    public interface IProcess
    {
        IEnumerator Excec();

        float GetProgress();

        int GetWeight();
    }
}
