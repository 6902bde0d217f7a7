/*
 * Holds a device's host and server addresses by DeviceId, without validation attributes.
 */
namespace BrareTra.RALNOTEC.Web.ViewModels.EmbeddedDeviceXerox
{
    public class EditCustomViewModel
    {
        public int DeviceId { get; set; }

        public string MFPHostOrIP { get; set; }

        public string IUMXeroxServer { get; set; }
    }
}
