/*
 * Contract letting a view model react to its window loading and closing.
 */
namespace BrareTra.Common.WPF
{
    public interface IViewModelWindowsEventHandler
    {
        void HandleWindowLoaded();

        bool HandleWindowClosing();
    }
}
