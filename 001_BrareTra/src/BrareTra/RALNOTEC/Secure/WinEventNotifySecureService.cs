namespace BrareTra.RALNOTEC.Secure
{
    /// <summary>
    /// Every notification member has an empty body, so calls to this service never do anything.
    /// </summary>
    public class WinEventNotifySecureService : INotifySecureService
    {
        private void
        SignalEvent(string source)
        {

        }

        public void JobReleased()
        {

        }

        public void RefreshReaders()
        {

        }

        public void RefreshSpoolMonitor()
        {

        }

        public void RefreshRemotePrintMonitor()
        {

        }

        public void RefreshServer()
        {

        }
    }
}
