// Stand-in for the port engine of PersistentClientLib, the maker's print-client library, which no
// part holds. Only what Printer calls: it reads a printer port string (USB001, FILE:, LPT1:,
// COM1:, IP_10.0.0.5, 10.0.0.5:9100, \\server\queue, …) and tells its kind, IP address and port.
using System;
using System.Net;
using BrareTra.RALNOTEC.Models;

namespace PersistentClientLib
{
    public class CPortEngine
    {
        /// <summary>The raw TCP port printers listen on when the port string names none.</summary>
        public const int DefaultIpPort = 9100;

        private readonly string _port;

        public CPortEngine(string port)
        {
            _port = (port ?? string.Empty).Trim();
            IpPort = 0;
            IpAddress = string.Empty;
            ParseIp();
        }

        public int IpPort { get; private set; }
        public string IpAddress { get; private set; }

        public bool IsUsb => Upper.StartsWith("USB");
        public bool IsFile => Upper.StartsWith("FILE") || Upper.EndsWith(".PRN");
        public bool IsLpt => Upper.StartsWith("LPT");
        public bool IsParallelPort => IsLpt;
        public bool IsSerialPort => Upper.StartsWith("COM");
        public bool IsLocal => IsUsb || IsFile || IsLpt || IsSerialPort;
        public bool IsIp => IpAddress.Length > 0;

        private string Upper => _port.ToUpperInvariant();

        /// <summary>
        /// True when this port reaches the given address and TCP port.
        /// </summary>
        public bool IsSameIpAddress(string ipAddress, int ipPort)
        {
            return IsIp && string.Equals(IpAddress, ipAddress, StringComparison.OrdinalIgnoreCase) && IpPort == ipPort;
        }

        /// <summary>
        /// True when the port holds one of the virtual printer filter's words ("pdf|fax|mail": the
        /// words between the bars, case ignored); never for an empty filter.
        /// </summary>
        public bool GetIsVirtual(string virtualFilter)
        {
            foreach (var word in (virtualFilter ?? string.Empty).Split('|'))
            {
                if (word.Trim().Length > 0 && Upper.Contains(word.Trim().ToUpperInvariant()))
                    return true;
            }
            return false;
        }

        public static bool IsTcpIp(string port)
        {
            return new CPortEngine(port).IsIp;
        }

        public static PAPrintConnectType CalculatePAPrintConnectType(string port, PAPrintDeviceType printerType)
        {
            var engine = new CPortEngine(port);
            if (engine.IsLocal)
                return PAPrintConnectType.Local;
            if (engine.IsIp)
                return PAPrintConnectType.Network;
            return PAPrintConnectType.Unknown;
        }

        /// <summary>
        /// Finds an IPv4 address in the port string: "IP_a.b.c.d", "a.b.c.d", "a.b.c.d:port",
        /// "a.b.c.d_n" (a second Windows port to the same address) or a URL "scheme://a.b.c.d:port/…".
        /// </summary>
        private void ParseIp()
        {
            var text = _port;
            var scheme = text.IndexOf("://", StringComparison.Ordinal);
            if (scheme >= 0)
                text = text.Substring(scheme + 3);
            if (text.StartsWith("IP_", StringComparison.OrdinalIgnoreCase))
                text = text.Substring(3);
            var slash = text.IndexOf('/');
            if (slash >= 0)
                text = text.Substring(0, slash);

            var ipPort = DefaultIpPort;
            var colon = text.LastIndexOf(':');
            if (colon > 0)
            {
                if (!int.TryParse(text.Substring(colon + 1), out ipPort) || ipPort <= 0 || ipPort > 65535)
                    return;
                text = text.Substring(0, colon);
            }
            var underscore = text.IndexOf('_');
            if (underscore > 0)
                text = text.Substring(0, underscore);

            IPAddress address;
            if (text.Split('.').Length != 4 || !IPAddress.TryParse(text, out address))
                return;
            IpAddress = address.ToString();
            IpPort = ipPort;
        }
    }
}
