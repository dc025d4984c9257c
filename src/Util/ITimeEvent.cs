/*
 * Contract for an event driven by repeated Update calls, with cancel, pause and resume controls
 * and matching status flags.
 */
namespace Util
{
    public interface ITimeEvent
    {
        bool IsCancel { get; }

        bool IsHandled { get; }

        bool IsPause { get; }

        void Update();

        void Cancel();

        void Pause();

        void Resume();

    }

}
