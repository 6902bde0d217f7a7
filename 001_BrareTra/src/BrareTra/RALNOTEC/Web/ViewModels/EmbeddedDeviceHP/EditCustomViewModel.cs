/*
 * Holds one HP device's address, server and card reader settings for its edit page.
 */
namespace BrareTra.RALNOTEC.Web.ViewModels.EmbeddedDeviceHP
{
    public class EditCustomViewModel
    {
        public int DeviceId { get; set; }

        public string MFPHostOrIP { get; set; }

        public string IUMHPServer { get; set; }

        public bool UseCardReader { get; set; }

        /// <summary>
        /// These ids are not nullable, so when no value is posted they read as 0, unlike the
        /// nullable ids on the register form.
        /// </summary>
        public ushort CardReaderVendorId { get; set; }

        public ushort CardReaderProductId { get; set; }

        /// <summary>The device's configuration, which the custom configuration page writes as JSON.</summary>
        public BrareTra.RALNOTEC.Embedded.HPEmbeddedConfiguration Configuration { get; set; }
    }
}
