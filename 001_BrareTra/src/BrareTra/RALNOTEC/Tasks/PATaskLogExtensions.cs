using System.IO;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Tasks
{
    /// <summary>
    /// The log levels and concierge calls the importers write with: every level goes to the task's
    /// event log (a warning tagged as one); the originator is told through the progress message.
    /// </summary>
    public static class PATaskLogExtensions
    {
        public static void Commentary(this IPATaskLogger logger, string message)
        {
            logger.Event(message);
        }

        public static void Verbose(this IPATaskLogger logger, string message)
        {
            logger.Event(message);
        }

        public static void Information(this IPATaskLogger logger, string message)
        {
            logger.Event(message);
        }

        public static void Warning(this IPATaskLogger logger, string message)
        {
            logger.Event("[WARNING] " + message);
        }

        public static void OnBroadcastToOriginator(this IPATaskConcierge concierge, string message)
        {
            concierge.NotifyProgress(message);
        }

        /// <summary>
        /// The import records are written to the run's working folder and handed on as its payload.
        /// </summary>
        public static void OnSendUserImportRecords(this IPATaskConcierge concierge, string fileName, string content)
        {
            File.WriteAllText(Path.Combine(concierge.WorkingPath, fileName), content);
            concierge.NotifyPayload(fileName, PATaskStatusPayloadType.Download);
        }
    }
}
