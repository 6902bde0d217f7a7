namespace BrareTra.RALNOTEC.Models
{
    /// <summary>
    /// A printer's identity as the printers clients report are told apart (DataLayer.PrinterService):
    /// its MAC address, else its host and name; and what is stored for the printer of an identity.
    /// </summary>
    public partial class Printer
    {
        /// <summary>The MAC address when known, else \\host\name.</summary>
        public string UniqueDeviceID => !string.IsNullOrWhiteSpace(MACAddress) ? MACAddress : @"\\" + Host + @"\" + Name;

        /// <summary>The stored printer of the identity (in UniqueDeviceID's form); null when none.</summary>
        public static Printer GetByIdentity(string uniqueDeviceId)
        {
            if (!(uniqueDeviceId ?? "").StartsWith(@"\\"))
                return new DataLayer.PrinterService().FindExistingPrinter(new Printer { MACAddress = uniqueDeviceId });
            var hostAndName = uniqueDeviceId.Substring(2).Split(new[] { '\\' }, 2);
            return new DataLayer.PrinterService().FindExistingPrinter(new Printer { Host = hostAndName[0], Name = hostAndName.Length > 1 ? hostAndName[1] : "" });
        }

        /// <summary>The type stored for the printer of the identity; Unknown when none is stored.</summary>
        public static ElmeNixDeviceType CheckElmeNixDeviceType(string uniqueDeviceId)
        {
            return GetByIdentity(uniqueDeviceId)?.PrinterType ?? ElmeNixDeviceType.Unknown;
        }
    }
}
