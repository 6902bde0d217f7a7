using BrareTra.RALNOTEC.EmbeddedCommunication;

namespace BrareTra.RALNOTEC.Web.ViewModels.EmbeddedDeviceCommon
{
    /// <summary>
    /// The maker settings page of a Xerox device.
    /// </summary>
    public static class PrinterVendorXeroxSettings
    {
        /// <summary>
        /// The configuration attributes read from a Xerox device, and the organisation unit it belongs to.
        /// </summary>
        public class EditViewModel : ConfigurationAttributes
        {
            public int? OrganizationTreeUnitID { get; set; }
        }
    }
}
