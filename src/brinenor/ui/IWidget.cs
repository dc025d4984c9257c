/*
 * Contract for a widget that is told when its page shows or closes, plus an Update call.
 */
namespace brinenor.ui
{
    public interface IWidget
    {
        void OnPageShow();

        void OnPageClose();

        void Update();
    }
}
