using System;

namespace BrareTra.RALNOTEC.EmbeddedCommunication
{
    public partial class RicohService
    {
        /// <summary>
        /// A step of a device's registration, in the log under the device's id.
        /// </summary>
        private static void LogEvent(Guid mfpGuid, string message)
        {
            _logger.Info("Ricoh device {0}: {1}", mfpGuid, message);
        }
    }
}
