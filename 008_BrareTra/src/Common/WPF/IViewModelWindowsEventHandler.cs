/*
 * Hooks a window calls on its view model; false from closing cancels the close.
 */
namespace BrareTra.Common.WPF
{
    public interface IViewModelWindowsEventHandler
    {
        void HandleWindowLoaded();
        bool HandleWindowClosing();
    }
}
