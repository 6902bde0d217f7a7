using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using NLog;
using BrareTra.RALNOTEC.ClientServices;
using BrareTra.RALNOTEC.Models;
using Job = BrareTra.RALNOTEC.ClientServices.Job;

namespace BrareTra.RALNOTEC.JobHandler
{
    /// <summary>
    /// What the rules and the user decided for a tracked job: the rules' result, with the job's
    /// cost and the queue the rules sent it to.
    /// </summary>
    public class TrackJobRuleResults : ProcessJobResult
    {
        public TrackJobRuleResults()
        {
            Job = new Job();
            Messages = new List<JobMessage>();
        }

        public JobCost Cost { get; set; } = new JobCost();
        public int QueueOverride { get; set; }
    }

    /// <summary>
    /// The texts of a tracked job's messages.
    /// </summary>
    public static class PAMessages
    {
        public const string RuleApiCallFail = "The job's rules could not be applied: the print server's API did not answer.";
        public const string RuleApiMaxRuleLimit = "The job's rules were applied more than 5 times in a row; the last result is used.";
        public const string JobCancelledInvalidBillingCode = "The job was cancelled: its billing code is not valid.";
        public const string JobCancelledInvalidBillingCodeNotRequired = "The job was cancelled: it takes no billing code.";
        public const string JobCancelledInvalidBillingCodeRequired = "The job was cancelled: it needs a billing code.";
        public const string BillingCodeValid = "Billing code accepted";
        public const string ProceedAnswer = "The user chose to print the job.";
        public const string DontProceedAnswer = "The user chose not to print the job.";
        public const string UserAuthenicationUnresolved400 = "The job's user could not be found.";
        public const string UserAuthenicationFailed401 = "The job's user is not known to the directory";
    }

    /// <summary>
    /// E-mail to the subscribers of a job's message: the notices go to the service's log.
    /// </summary>
    public static class AlertTools
    {
        private static readonly ILogger logger = LogManager.GetLogger("BrareTra.RALNOTEC.JobHandler.AlertTools");

        public static Task NotifyEmailSubscribersIfRequired(JobMessage message, string userAccount, string userFullName, string destination, string spoolFileName, string comment)
        {
            if (message.Type == PAJobMessageType.Cancellation || message.Source == PAJobMessageSource.Limit)
                logger.Info("Job {0} of {1} ({2}) on {3}: {4}", spoolFileName, userFullName, userAccount, destination, message.Message);
            return Task.CompletedTask;
        }
    }
}

namespace BrareTra.Common
{
    /// <summary>
    /// Waits for files another process writes.
    /// </summary>
    internal static class PAWait
    {
        /// <summary>
        /// Waits until the file exists and can be opened alone (its writer closed it), at most the
        /// given time.
        /// </summary>
        public static bool ForFileReady(string path, int timeoutMilliseconds = 30000)
        {
            var waited = System.Diagnostics.Stopwatch.StartNew();
            while (waited.ElapsedMilliseconds < timeoutMilliseconds)
            {
                try
                {
                    using (new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.None))
                        return true;
                }
                catch (IOException)
                {
                    Thread.Sleep(250);
                }
            }
            return false;
        }
    }
}

namespace BrareTra.RALNOTEC.Authentication
{
    using System.DirectoryServices.AccountManagement;

    /// <summary>
    /// Finds a job's user account in the domain's directory.
    /// </summary>
    internal static class PAWindowsAuthentication
    {
        public static bool AuthenticateUsername(string userAccount)
        {
            if (string.IsNullOrWhiteSpace(userAccount))
                return false;
            try
            {
                string name = userAccount.Contains("\\") ? userAccount.Substring(userAccount.IndexOf('\\') + 1) : userAccount;
                using (var context = new PrincipalContext(ContextType.Domain))
                using (var user = UserPrincipal.FindByIdentity(context, IdentityType.SamAccountName, name))
                    return user != null;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
