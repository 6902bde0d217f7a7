using BrareTra.Web.Infrastructure;
using BrareTra.RALNOTEC.Embedded;

namespace BrareTra.RALNOTEC.Web.ViewModels.EmbeddedDeviceKyocera
{
    /// <summary>
    /// Kyocera change logging view model
    /// </summary>
    public class ChangeLoggingViewModel
    {
        /// <summary>
        /// Device id
        /// </summary>
        public int DeviceId { get; set; }
        /// <summary>
        /// Log level
        /// </summary>
        public KyoceraLogLevel LogLevel { get; set; }
        /// <summary>
        /// Log Host Or IP
        /// </summary>
        [RequiredIf(nameof(LogLevel), KyoceraLogLevel.NoLogging, true,
            ErrorMessageResourceName = nameof(BrareTra.RALNOTEC.WebResources.EmbeddedDevice.Kyocera.Edit.LogHostOrIPRequired),
        ErrorMessageResourceType = typeof(BrareTra.RALNOTEC.WebResources.EmbeddedDevice.Kyocera.Edit))]
        [IPAddress(AllowEmpty = true,
            ErrorMessageResourceName = nameof(BrareTra.RALNOTEC.WebResources.EmbeddedDevice.Kyocera.Edit.LogHostOrIPRequired),
        ErrorMessageResourceType = typeof(BrareTra.RALNOTEC.WebResources.EmbeddedDevice.Kyocera.Edit))]
        public string LogHostOrIP { get; set; }
        /// <summary>
        /// Log TCP Port
        /// </summary>
        public ushort LogPort { get; set; }
    }
}
