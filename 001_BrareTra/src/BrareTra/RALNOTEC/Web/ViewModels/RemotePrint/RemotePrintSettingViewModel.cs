/*
 * Holds the remote print settings form: two enable flags and a Chrome support message for display.
 */
using System.Web;

namespace BrareTra.RALNOTEC.Web.ViewModels.RemotePrint
{
    public class RemotePrintSettingViewModel
    {
        #region Properties
        public bool RemotePrintServiceEnabled { get; set; }
        public string RemotePrintServiceChromeSupportMessage { get; set; }
        public bool RemotePrintGatewayEnabled { get; set; }
        #endregion
    }
}
