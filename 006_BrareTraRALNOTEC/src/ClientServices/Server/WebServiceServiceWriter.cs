namespace BrareTra.RALNOTEC.Server.Core.Services
{
    using BrareTra.RALNOTEC.Secure;

    /// <summary>
    /// Hands changed server details on to the release service: its readers, spool monitor and remote
    /// print monitor reload them.
    /// </summary>
    public class WebServiceServiceWriter
    {
        private readonly INotifySecureService _notify;

        public WebServiceServiceWriter(INotifySecureService notify)
        {
            _notify = notify;
        }

        public void Write()
        {
            _notify.RefreshServer();
        }
    }
}
