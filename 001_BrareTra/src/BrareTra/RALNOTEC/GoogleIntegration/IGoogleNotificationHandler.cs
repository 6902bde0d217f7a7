/*
 * Receives a printer id through JobsAvailable; implementers react to that signal.
 */
namespace BrareTra.RALNOTEC.GoogleIntegration
{
    public interface IGoogleNotificationHandler
    {
        void JobsAvailable(string printerId);
    }
}
