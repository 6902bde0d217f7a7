/*
 * Rates a printer's health from how its port answers. CheckPrinterHealth picks one of three cases
 * from the printer's fields, and only for a network printer does it race a TCP connect against a
 * two-second timer in ConnectsAsync. IsOnline waits on that result and compares its condition with
 * the literal "Online", so the two must keep the same spelling.
 */
using System;
using System.Net.Sockets;
using System.Threading.Tasks;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Spooling
{
    /// <summary>
    /// A printer's health as its port answers: a network printer is online when its IP port takes a
    /// connection; the health of other ports (USB, shares) isn't known here.
    /// </summary>
    public class SpoolStatusService
    {
        /// <summary>
        /// Upper bound on one connect attempt, so an unreachable printer costs about two seconds
        /// per check.
        /// </summary>
        private static readonly TimeSpan ConnectTimeout = TimeSpan.FromSeconds(2);

        public class PrinterHealth
        {
            public string printerPort;
            public string healthCondition;
            public string healthScore;
        }

        public async Task<PrinterHealth> CheckPrinterHealth(Printer printer)
        {
            var health = new PrinterHealth { printerPort = printer.Port };
            // The order of cases matters: an unavailable printer scores "0" before its address is
            // read, and one with no address or a port of 0 or less scores "50", since it can't be
            // tested.
            if (!printer.Available)
            {
                health.healthCondition = "No port";
                health.healthScore = "0";
            }
            else if (string.IsNullOrEmpty(printer.IPAddress) || printer.IpPort <= 0)
            {
                health.healthCondition = "Unknown";
                health.healthScore = "50";
            }
            else
            {
                var online = await ConnectsAsync(printer.IPAddress, printer.IpPort);
                health.healthCondition = online ? "Online" : "Offline";
                health.healthScore = online ? "100" : "0";
            }
            return health;
        }

        public bool IsOnline(Printer printer)
        {
            return CheckPrinterHealth(printer).Result.healthCondition == "Online";
        }

        private static async Task<bool> ConnectsAsync(string address, int port)
        {
            using (var client = new TcpClient())
            {
                try
                {
                    var connect = client.ConnectAsync(address, port);
                    // Task.WhenAny never throws, so a failed connect still wins the race but
                    // leaves Connected false; a connect slower than ConnectTimeout loses to the
                    // delay and also gives false.
                    return await Task.WhenAny(connect, Task.Delay(ConnectTimeout)) == connect && client.Connected;
                }
                catch (SocketException)
                {
                    return false;
                }
            }
        }
    }
}
