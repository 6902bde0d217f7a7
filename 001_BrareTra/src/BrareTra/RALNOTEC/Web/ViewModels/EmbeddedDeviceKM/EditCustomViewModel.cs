namespace BrareTra.RALNOTEC.Web.ViewModels.EmbeddedDeviceKM
{
    /// <summary>
    /// Edit KM custom view model
    /// </summary>
    public class EditCustomViewModel
    {
        /// <summary>
        /// Device Id
        /// </summary>
        public int DeviceId { get; set; }
        /// <summary>
        /// MFP Host or IP
        /// </summary>
        public string MFPHostOrIP { get; set; }
        /// <summary>
        /// IUM KonicaServer
        /// </summary>
        public string IUMKonicaServer { get; set; }
        /// <summary>
        /// Whether the Konica server has the authentication application installed on the device
        /// </summary>
        public bool Installed { get; set; }
        /// <summary>
        /// The installed application's number
        /// </summary>
        public int AppNumber { get; set; }
    }
}
