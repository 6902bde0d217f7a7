using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;

namespace BrareTra.RALNOTEC.Models
{
    /// <summary>
    /// A printer's identity as the printers clients report are told apart (DataLayer.PrinterService):
    /// its MAC address, else its host and name; what is stored for the printer of an identity; and
    /// what Validate checks a printer with before it is saved.
    /// </summary>
    public partial class Printer
    {
        /// <summary>The MAC address when known, else \\host\name.</summary>
        public string UniqueDeviceID => !string.IsNullOrWhiteSpace(MACAddress) ? MACAddress : @"\\" + Host + @"\" + Name;

        /// <summary>The printer's print (cost) profile (PrintProfileId), as the printers screen names it.</summary>
        [NotMapped, Newtonsoft.Json.JsonIgnore]
        public int PrinterProfileId
        {
            get { return PrintProfileId; }
            set { PrintProfileId = value; }
        }

        /// <summary>The name of the printer's profile (PrintProfile, when it is read along), as the printers screen names it.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public string PrinterProfileName => PrintProfile?.Name;

        /// <summary>Whether the client pops up as soon as a job is sent to this printer (BehaviorFlags' AlwaysPopEarly).</summary>
        [Newtonsoft.Json.JsonIgnore]
        public bool AlwaysPopEarly => (BehaviorFlags & PAPrintBehaviorFlags.AlwaysPopEarly) != 0;

        /// <summary>Whether the printer's colour is detected by enhanced colour matching: its matching quality is rated (Low or High, not 0).</summary>
        [Newtonsoft.Json.JsonIgnore]
        public bool EnhancedColorDetection => EnhancedColorMatchingQuality != 0;

        /// <summary>The name the device reports (DeviceName), as the identity checks name it.</summary>
        [NotMapped]
        public string PrinterName
        {
            get { return DeviceName; }
            set { DeviceName = value; }
        }

        /// <summary>A new printer, or one no job was printed to and no queue prints to (read from the database, so not sent).</summary>
        [Newtonsoft.Json.JsonIgnore]
        public bool OkToRemove => Id == 0 || !new DataLayer.PrinterService().IsInUse(Id);

        /// <summary>A new printer, or one whose name, host, port, model, device name or MAC address differ from its stored record.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public bool HasChanges
        {
            get
            {
                var stored = Id == 0 ? null : new DataLayer.PrinterService().GetPrinterById(Id);
                return stored == null || new Func<Printer, string>[] { p => p.Name, p => p.Host, p => p.Port, p => p.ManufacturerModel, p => p.DeviceName, p => p.MACAddress }
                    .Any(value => !string.Equals(value(stored) ?? "", value(this) ?? ""));
            }
        }

        /// <summary>The stored printer of the identity (in UniqueDeviceID's form); null when none.</summary>
        public static Printer GetByIdentity(string uniqueDeviceId)
        {
            if (!(uniqueDeviceId ?? "").StartsWith(@"\\"))
                return new DataLayer.PrinterService().FindExistingPrinter(new Printer { MACAddress = uniqueDeviceId });
            var hostAndName = uniqueDeviceId.Substring(2).Split(new[] { '\\' }, 2);
            return new DataLayer.PrinterService().FindExistingPrinter(new Printer { Host = hostAndName[0], Name = hostAndName.Length > 1 ? hostAndName[1] : "" });
        }

        /// <summary>The type stored for the printer of the identity; Unknown when none is stored.</summary>
        public static PAPrintDeviceType CheckPAPrintDeviceType(string uniqueDeviceId)
        {
            return GetByIdentity(uniqueDeviceId)?.PrinterType ?? PAPrintDeviceType.Unknown;
        }

        /// <summary>The machine and share of a UNC port read without its leading backslashes (server\share).</summary>
        public static MachineInfo GetMachine(string serverAndShare)
        {
            return new MachineInfo(serverAndShare);
        }

        /// <summary>The machine the printer is on, as \\host; empty when no host is known.</summary>
        public string GetDeviceParentName()
        {
            return string.IsNullOrWhiteSpace(Host) ? "" : @"\\" + Host;
        }

        public bool GetIsVirtual()
        {
            return _isVirtual || DetectIsVirtual();
        }

        /// <summary>
        /// A port written as a TCP/IP port (IP_address) must name an address the port engine reads.
        /// </summary>
        public ValidateResult ValidateDevicePort()
        {
            return (Port ?? "").Trim().StartsWith("IP_", StringComparison.OrdinalIgnoreCase) && !CPortEngine.IsIp
                ? new ValidateResult("The port is not valid.")
                : new ValidateResult();
        }

        /// <summary>The match rules stored for the printer (none for a new one).</summary>
        private PrinterMatch GetMatchType()
        {
            return (Id == 0 ? null : new DataLayer.PrinterService().GetPrinterById(Id)?.PrinterMatch) ?? new PrinterMatch();
        }

        /// <summary>The stored printers of the printer's identity, this one among them or not.</summary>
        private List<Printer> GetDevicesWithMatchingIdentity(bool includeThis)
        {
            return new DataLayer.PrinterService().FindPrintersWithIdentity(this).Where(p => includeThis || p.Id != Id).ToList();
        }
    }

    /// <summary>The server and share a UNC printer port names (Printer.Validate).</summary>
    public class MachineInfo
    {
        private readonly string _server;
        private readonly string _share;

        public MachineInfo(string serverAndShare)
        {
            var parts = (serverAndShare ?? "").Split(new[] { '\\' }, 2);
            _server = parts[0];
            _share = parts.Length > 1 ? parts[1] : "";
        }

        /// <summary>The server must be a host name or address, and a share must follow it.</summary>
        public ValidateResult Validate()
        {
            return Uri.CheckHostName(_server) != UriHostNameType.Unknown && !string.IsNullOrWhiteSpace(_share)
                ? new ValidateResult()
                : new ValidateResult(@"The share path is not valid (\\server\share).");
        }
    }
}
