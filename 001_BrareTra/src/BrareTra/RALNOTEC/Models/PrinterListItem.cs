/*
 * Holds one printer's data for a list row: company, identity, connection address, profile,
 * membership flags and color or duplex capability. Apart from GetFormattedName, every member is
 * either a settable value or one of two read-only aliases of DeviceId.
 */
namespace BrareTra.RALNOTEC.Models
{
    public class PrinterListItem
    {
        public int CompanyId { get; set; }
        public string CompanyName { get; set; }
        public int DeviceId { get; set; }
        /// <summary>The printer's id: its device id.</summary>
        public int PrinterId { get { return DeviceId; } }
        /// <summary>
        /// Reads DeviceId just as PrinterId does, so the two spellings cannot disagree, and setting
        /// DeviceId changes both.
        /// </summary>
        public int PrinterID => DeviceId;
        public PAPrintConnectType ConnectionType { get; set; }
        public string Name { get; set; }
        public string Host { get; set; }
        public string Port { get; set; }
        public string MACAddress { get; set; }
        public string AssetNumber { get; set; }
        public string Location { get; set; }
        public string SharedAs { get; set; }
        public bool ManuallyCreatedPrinter { get; set; }
        public string ManufacturerModel { get; set; }
        public string PrinterProfileName { get; set; }
        public int PrinterProfileId { get; set; }
        /// <summary>
        /// Nothing here ties the two membership flags together, so both may be true, or both false,
        /// at once.
        /// </summary>
        public bool IsExplicitMember { get; set; }
        public bool IsImplicitMember { get; set; }
        public bool EnhancedMatchingDevice { get; set; }
        public bool ColorDevice { get; set; }
        public bool DuplexDevice { get; set; }

        public string GetFormattedName(bool showCompanyName = false)
        {
            return "";
        }

        public PrinterListItem() {
        }
    }
}
