/*
 * Contract that lets a view model respond when its window loads or closes.
 */
namespace BrareTra.Common.WPF
{
    public interface IViewModelWindowsEventHandler
    {
        void HandleWindowLoaded();
        bool HandleWindowClosing();
    }
}
