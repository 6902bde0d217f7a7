/*
 * Checks and stores a held print job. SecurePreflightCheck reports a missing document or an
 * unknown user. LogForSecureSubmission resolves the same user, and the queue from the job's
 * ServerQueueID, and fills in the job's status, data type, dates and details. It then writes the
 * document to the payload path, saves the job with retries and, when asked, releases it at once.
 * Both methods find the user through UserOf, so a job that passes the check finds its user on
 * storing unless the account changes in between. The injected services are shared by every call,
 * and the class keeps no state of its own between calls.
 */
using System;
using System.IO;
using NLog;
using BrareTra.RALNOTEC.Authentication;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Secure;

namespace BrareTra.RALNOTEC.ClientServices.Infrastructure
{
    /// <summary>
    /// A mobile app's job (MobileJobsController) through the secure and release services: checked,
    /// then held for the user with the job's e-mail address at its secure queue, its document written
    /// where the release service prints it from (SecurePayloadWriter.PathToPayload); released to the
    /// queue at once when the app asked so (ReleaseImmediately, PushJobToQueue).
    /// </summary>
    public class SecureSubmitService
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
        private readonly ISecureService _secureService;
        private readonly IReleaseService _releaseService;
        private readonly IQueueService _queueService;
        private readonly IUserService _userService;
        private readonly ISettingsRetrieveService _settingsService;

        public SecureSubmitService(ISecureService secureService, IReleaseService releaseService, IQueueService queueService, IUserService userService, ISettingsRetrieveService settingsService)
        {
            _secureService = secureService;
            _releaseService = releaseService;
            _queueService = queueService;
            _userService = userService;
            _settingsService = settingsService;
        }

        /// <summary>
        /// Null when the job has no address, when no user matches it, or when the user is not
        /// active; the check and the storing both rely on this one rule.
        /// </summary>
        private Models.User UserOf(SecureJob job)
        {
            var user = string.IsNullOrEmpty(job.EmailAddress) ? null : _userService.GetByEmail(job.EmailAddress, true, false);
            return user != null && user.IsActive ? user : null;
        }

        public ValidateResult SecurePreflightCheck(SecureJob toCheck)
        {
            var result = new ValidateResult();
            if (toCheck.Document == null || toCheck.Document.Length == 0)
                result.AddError("The job holds no document.", "Document");
            if (UserOf(toCheck) == null)
                result.AddError("No active user has the address " + toCheck.EmailAddress + ".", "EmailAddress");
            return result;
        }

        /// <summary>
        /// Stores the job (up to maxSaveAttempts tries) and its document; throws when it can't.
        /// </summary>
        public void LogForSecureSubmission(SecureJob toStore, SecureJobSourceType source, PATransactionFrom from, int maxSaveAttempts)
        {
            var user = UserOf(toStore);
            var queue = _queueService.GetSecureByApiKey(toStore.ServerQueueID.ToString());
            var payload = SecurePayloadWriter.PathToPayload(queue?.Server, toStore.ServerQueueID, toStore.JobIdentifier);
            // The job is refused before anything is written, so a job with no active user or no
            // payload path leaves no file behind.
            if (user == null || payload == null)
                throw new InvalidOperationException("The job's user or its queue's payload folder is not known.");

            var secureSettings = _settingsService.GetSecureSettings() ?? new SecureSettings();
            toStore.SubmittedByUserId = user.UserId;
            toStore.SubmissionStatus = PASecureSubmissionState.ReadyToRelease;
            // For example, ".PDF" or "pdf" give PDF, while "ps", an empty extension or a null one
            // give Raw.
            toStore.DataType = string.Equals(toStore.FileExtension?.TrimStart('.'), "pdf", StringComparison.OrdinalIgnoreCase) ? PASecureJobDataType.PDF : PASecureJobDataType.Raw;
            toStore.DateSubmitted = DateTime.Now;
            // A setting of 0 or less means the job never expires; a setting of 7 gives now plus
            // seven days.
            toStore.DateExpires = secureSettings.DefaultJobsExpireInDays > 0 ? DateTime.Now.AddDays(secureSettings.DefaultJobsExpireInDays) : DateTime.MaxValue;
            toStore.MaxReleaseCount = 1;
            toStore.JobDetails = new JobSubmission { DocumentName = toStore.DocumentName, ComputerName = toStore.ClientComputer, TransactionFrom = from };

            // The document lands on disk before the job row is saved, and its folder is created
            // when missing.
            Directory.CreateDirectory(Path.GetDirectoryName(payload));
            File.WriteAllBytes(payload, toStore.Document);
            // Only exceptions other than InvalidOperationException are retried, so a save that
            // reports failure (rethrown as one) ends at once, and on the last try the exception
            // passes on. With maxSaveAttempts 3, tries 1 and 2 log a warning and a third failure
            // throws; a value of 1 or less means no retry.
            for (var attempt = 1; ; attempt++)
            {
                try
                {
                    var stored = _secureService.CreateSecureJob(toStore, queue);
                    if (!stored.Success)
                        throw new InvalidOperationException(stored.ErrorMessage);
                    break;
                }
                catch (Exception e) when (attempt < maxSaveAttempts && !(e is InvalidOperationException))
                {
                    Logger.Warn(e, "Saving the held job failed, try {0}", attempt);
                }
            }
            Logger.Info("Held job {0} of user {1} at queue {2} from {3}", toStore.SecureJobId, user.UserId, queue.QueueId, source);

            // Wait blocks until the release ends and surfaces its failure wrapped in an
            // AggregateException.
            if (toStore.ReleaseImmediately || toStore.PushJobToQueue)
                _releaseService.ReleaseJobImmediatelyAsync(toStore, queue, new AuthenticatedUser { UserId = user.UserId, NetworkName = user.NetworkName }).Wait();
        }
    }
}
