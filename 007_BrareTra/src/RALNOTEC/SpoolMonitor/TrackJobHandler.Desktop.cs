using System;
using System.Threading.Tasks;
using BrareTra.RALNOTEC.Authentication;
using BrareTra.RALNOTEC.ClientServices;
using BrareTra.RALNOTEC.DesktopClientCommunication;
using BrareTra.RALNOTEC.Models;
using Queue = BrareTra.RALNOTEC.Models.Queue;
using ClientSettings = BrareTra.RALNOTEC.ClientServices.ClientSettings;

namespace BrareTra.RALNOTEC.SpoolMonitor
{
    /// <summary>
    /// The desktop job the track job handler starts from, and its notices to the user.
    /// </summary>
    internal partial class TrackJobHandler
    {
        /// <summary>
        /// The job as the spooler holds it, for the user who printed it.
        /// </summary>
        private Task<DesktopJob> CreateDesktopJobAsync(ClientSettings settings, ApiServer hostServer, Queue queue, string spoolFilePath,
            AuthenticatedUser authUser, SpoolJobInfo spoolInfo)
        {
            var job = new DesktopJob
            {
                JobID = spoolInfo.JobID,
                JobIdentifier = Guid.NewGuid().ToString(),
                UserName = spoolInfo.UserName,
                UserId = authUser.UserId,
                UserAccount = authUser.UserID,
                UserFullName = spoolInfo.UserName,
                ComputerName = spoolInfo.WorkstationName,
                DocumentName = spoolInfo.Document,
                SpoolFileName = spoolInfo.Filename,
                DatePrinted = spoolInfo.SubmittedDateTime,
                Destination = hostServer?.Host ?? Environment.MachineName,
                DeviceName = queue.Name,
                Queue = queue,
                ClientSettings = settings,
                JobType = spoolInfo.JobType,
                IsSecure = (int)(queue.SecureJob ? PASecureOption.SecureAndHold : PASecureOption.NoSecure),
                Track = PATrackOption.TrackOnly,
                Copies = 1,
                ApplicationDataJson = "[]",
                Path = spoolFilePath
            };
            return Task.FromResult(job);
        }

        /// <summary>
        /// A message sent to the user's workstation (net send) goes to the log: there is no
        /// messenger service here.
        /// </summary>
        private Task NotifySendIfRequired(JobMessage message, string userAccount, string destination, string spoolFileName, string comment)
        {
            if (message.Type == PAJobMessageType.Cancellation)
                Logger.Info("To {0} at {1}: {2} ({3})", userAccount, destination, message.Message, spoolFileName);
            return Task.CompletedTask;
        }

        /// <summary>
        /// A limit's message warns; the others inform.
        /// </summary>
        private static BalloonIconType GetBalloonTypeFromSourceId(int sourceId)
        {
            return sourceId == (int)PAJobMessageSource.Limit ? BalloonIconType.Warning : BalloonIconType.Info;
        }
    }
}
