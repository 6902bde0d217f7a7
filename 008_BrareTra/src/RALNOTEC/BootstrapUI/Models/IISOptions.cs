using System.Linq;
using System.Net.NetworkInformation;

namespace BrareTra.RALNOTEC.BootstrapUI.Models
{
    /// <summary>
    /// Web site options for IIS: the HTTP and SSL ports and whether IIS is already present.
    /// </summary>
    class IISOptions
    {
        public IISOptions()
        {
            HttpPort = 80;
            SSLPort = 443;
        }

        public ushort HttpPort { get; set; }

        public ushort SSLPort { get; set; }

        public bool IISInstalled { get; set; }

        /// <summary>
        /// True when either port differs from the standard 80/443.
        /// </summary>
        public bool UsingNonStandardPorts
        {
            get { return HttpPort != 80 || SSLPort != 443; }
        }

        public IISOptions Copy()
        {
            return this.MemberwiseClone() as IISOptions;
        }

        /// <summary>
        /// True when something on this machine already listens on the HTTP or SSL port.
        /// </summary>
        public bool CheckPortsInUse()
        {
            var listeners = IPGlobalProperties.GetIPGlobalProperties().GetActiveTcpListeners();
            return listeners.Any(l => l.Port == HttpPort || l.Port == SSLPort);
        }
    }
}
