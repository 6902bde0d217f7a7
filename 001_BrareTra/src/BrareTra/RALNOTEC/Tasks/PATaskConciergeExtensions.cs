using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;

namespace BrareTra.RALNOTEC.Tasks
{
    /// <summary>
    /// What a task asks of its concierge on top of IPATaskConcierge, done through its members.
    /// </summary>
    public static class PATaskConciergeExtensions
    {
        /// <summary>
        /// Copies files from outside (a network folder) into the task's working folder and returns
        /// the local copies' paths; a file of the same name there is overwritten.
        /// </summary>
        public static async Task<List<string>> UploadExternalAsync(this IPATaskConcierge concierge, IEnumerable<string> externalFiles)
        {
            var localFiles = new List<string>();
            foreach (var externalFile in externalFiles)
            {
                var localFile = Path.Combine(concierge.WorkingPath, Path.GetFileName(externalFile));
                using (var source = File.OpenRead(externalFile))
                using (var target = File.Create(localFile))
                    await source.CopyToAsync(target).ConfigureAwait(false);
                localFiles.Add(localFile);
            }
            return localFiles;
        }

        /// <summary>
        /// Writes an exception to the task's error log.
        /// </summary>
        public static void LogException(this IPATaskConcierge concierge, Exception ex)
        {
            concierge.Logger.Error(ex);
        }

        /// <summary>
        /// Reports progress as a fraction from 0 to 1; the status reads it as a percentage.
        /// </summary>
        public static void UpdateStatus(this IPATaskConcierge concierge, float progress)
        {
            concierge.NotifyProgress(progress.ToString("P0"), (int)Math.Round(progress * 100), 100);
        }

        /// <summary>
        /// The originator is told through the task's progress message.
        /// </summary>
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
            concierge.NotifyPayload(fileName, Models.PATaskStatusPayloadType.Download);
        }
    }
}
