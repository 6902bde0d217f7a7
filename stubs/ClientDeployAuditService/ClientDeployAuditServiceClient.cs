// Stand-in for the WCF client of the "ClientDeployAuditService" (its service reference and server
// are not in the tree). It does the work on this machine only: checks a domain name resolves,
// unpacks a client package for the local computer (and removes it again), and stores a new services
// URL in the tool's configuration folder. Remote computers are reported as not reachable.
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.ServiceModel;
using System.Xml.Linq;

namespace BrareTra.RALNOTEC.ClientDeployAuditService
{
    public class InstallClientWindowArgs
    {
        public string ConfigPath { get; set; }
        public string PackagePath { get; set; }
        public string InstallTo { get; set; }
    }

    public class InstallResult
    {
        public bool Failed { get; set; }
        public string Message { get; set; }
    }

    public class ClientDeployAuditServiceClient
    {
        public bool ValidateOpenDomain(string domain)
        {
            try
            {
                return Dns.GetHostAddresses(domain).Length > 0;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public InstallResult InstallClient(InstallClientWindowArgs args)
        {
            if (!File.Exists(args.PackagePath))
                return new InstallResult { Failed = true, Message = "Package not found: " + args.PackagePath };
            var targets = (args.InstallTo ?? "").Split(new[] { ',', ';', ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (targets.Length == 0)
                return new InstallResult { Failed = true, Message = "No computer to install to." };
            var unreachable = targets.Where(t => !IsThisComputer(t)).ToList();
            if (unreachable.Count < targets.Length)
            {
                string clientFolder = Path.Combine(args.ConfigPath, "Client");
                if (Directory.Exists(clientFolder))
                    Directory.Delete(clientFolder, true);
                ZipFile.ExtractToDirectory(args.PackagePath, clientFolder);
            }
            if (unreachable.Count > 0)
                return new InstallResult { Failed = true, Message = "Not reachable: " + string.Join(", ", unreachable) };
            return new InstallResult { Failed = false, Message = "" };
        }

        /// <summary>
        /// Removes the client unpacked for this computer; other computers are not reachable.
        /// </summary>
        public InstallResult UninstallClient(InstallClientWindowArgs args)
        {
            if (!IsThisComputer(args.InstallTo))
                return new InstallResult { Failed = true, Message = "Not reachable: " + args.InstallTo };
            string clientFolder = Path.Combine(args.ConfigPath, "Client");
            if (Directory.Exists(clientFolder))
                Directory.Delete(clientFolder, true);
            return new InstallResult { Failed = false, Message = "" };
        }

        private static bool IsThisComputer(string name)
        {
            return string.Equals(name, Environment.MachineName, StringComparison.OrdinalIgnoreCase) || name == "localhost" || name == ".";
        }

        public void RepointClient(string configPath, string servicesUrl, string productId, bool restartClient)
        {
            Directory.CreateDirectory(configPath);
            string file = Path.Combine(configPath, "ClientSettings.xml");
            var doc = File.Exists(file) ? XDocument.Load(file) : new XDocument(new XElement("ClientSettings"));
            doc.Root.SetElementValue("ServicesUrl", servicesUrl);
            doc.Save(file);
        }

        public CommunicationState State { get; private set; } = CommunicationState.Opened;

        public void Close() { State = CommunicationState.Closed; }

        public void Abort() { State = CommunicationState.Closed; }
    }
}
