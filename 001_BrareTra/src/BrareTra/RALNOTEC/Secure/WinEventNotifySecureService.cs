namespace BrareTra.RALNOTEC.Secure
{
    using System.Threading;

    /// <summary>
    /// Signals the release service's named events (ReleaseService.OnStart creates them, one per
    /// part: PAF.P7.{source}.WaitHandle) so that part reloads its state.
    /// </summary>
    public class WinEventNotifySecureService : INotifySecureService
    {
        private void
        SignalEvent(string source)
        {
            // No event when the release service isn't running: there is nothing to tell.
            EventWaitHandle handle;
            if (EventWaitHandle.TryOpenExisting("PAF.P7." + source + ".WaitHandle", out handle))
                using (handle)
                    handle.Set();
        }

        public void JobReleased()
        {
            SignalEvent("Releaser");
        }

        public void RefreshReaders()
        {
            SignalEvent("CRP");
        }

        public void RefreshSpoolMonitor()
        {
            SignalEvent("SPP");
        }

        public void RefreshRemotePrintMonitor()
        {
            SignalEvent("RPP");
        }

        public void RefreshServer()
        {
            RefreshReaders();
            RefreshSpoolMonitor();
            RefreshRemotePrintMonitor();
        }
    }
}
