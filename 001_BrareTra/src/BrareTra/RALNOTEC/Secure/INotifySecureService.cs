/*
 * Signals a job release and asks the named components to refresh.
 */
namespace BrareTra.RALNOTEC.Secure
{
    public interface INotifySecureService
    {
        void JobReleased();
        void RefreshReaders();
        void RefreshSpoolMonitor();
        void RefreshServer();
        void RefreshRemotePrintMonitor();
    }
}
