
namespace BrareTra.RALNOTEC.Models
{
    /// <summary>
    /// Used for providing a listing of devices that match a specific filter
    /// </summary>
    public class DeviceListItem
    {
        /// <summary>
        /// id of the logical group the device belongs to
        /// </summary>
        public int CompanyId { get; set; }
        
        /// <summary>
        /// device identifier in the system
        /// </summary>
        public int DeviceId { get; set; }

        /// <summary>
        /// Display name of the device.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// whether the device is printer
        /// </summary>
        public bool IsPrinter { get; set; }

        /// <summary>
        /// True when the device was added to the group directly.
        /// </summary>
        public bool IsExplicitMember { get; set; }

        /// <summary>
        /// True when the device belongs to the group through some other route than direct
        /// membership. This flag and IsExplicitMember are separate fields, so both can be set at
        /// once.
        /// </summary>
        public bool IsImplicitMember { get; set; }
    }
}
