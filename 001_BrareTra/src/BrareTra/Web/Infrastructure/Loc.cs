/*
 * Message texts come through one static LocDictionary instance, and each property returns a fixed
 * English string, so the culture of the request never changes what a key returns.
 */
namespace BrareTra.Web.Infrastructure
{
    /// <summary>
    /// The site's localized messages by key (Loc.Dictionary.Key), written from the Kyocera screen
    /// that reads them; only the keys its built actions use.
    /// </summary>
    public static class Loc
    {
        /// <summary>
        /// Sharing one instance is harmless because LocDictionary holds no fields, only getters
        /// returning constants.
        /// </summary>
        public static readonly LocDictionary Dictionary = new LocDictionary();
    }

    public class LocDictionary
    {
        public string EmbeddedDeviceKyoceraController_Null_ViewModel { get { return "No device was posted."; } }
        public string EmbeddedDeviceKyoceraController_Create_Success { get { return "The Kyocera device was registered."; } }
        public string EmbeddedDeviceKyoceraController_Configure_Embedded_device { get { return "The Kyocera device was configured."; } }
        public string Generic_Service_not_found { get { return "No such Kyocera device."; } }
        public string Generic_Uno { get { return "The request failed"; } }
        public string Error_Communication_Server { get { return "the device could not be configured"; } }
        /// <summary>
        /// The text has no trailing space or colon, so a caller must add a separator before the new
        /// level.
        /// </summary>
        public string EmbeddedDeviceKyoceraController_ChangeLogging_Logging_level_changed_to__ { get { return "Logging level changed to"; } }
        public string EmbeddedDeviceKyoceraController_ChangeLogging_Device_Successfully_updated { get { return "Device successfully updated"; } }
    }
}
