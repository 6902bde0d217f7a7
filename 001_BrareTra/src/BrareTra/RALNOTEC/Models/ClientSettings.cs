using System.ComponentModel.DataAnnotations;
using System.Linq;
namespace BrareTra.RALNOTEC.Models
{
    /// <summary>
    /// Represents Server settings used to control interactions with the
    /// client software deployed against it.
    /// </summary>
    public class ClientSettings : SettingsBlob<ClientSettings>
    {
        /// <summary>
        /// Field initializers are the defaults a new instance carries, so a settings record without
        /// a stored value falls back to these: user name and password sign-in, no local or remote
        /// spooler monitoring, and delayed printing while disconnected.
        /// </summary>
        PAAuthenticationOption clientAuthenticate = PAAuthenticationOption.NetworkServer;
        bool preAuthenticationRequired = false;
        bool monitorLocalSpooler = false;
        bool forceLateRuleAudit = false;
        bool listenForRemoteSpooler = false;
        PADisconnectedOption disconnectedJobOption = PADisconnectedOption.TrackNormal;
        /// <summary>
        /// Zero is the starting age limit for disconnected jobs; it only matters when
        /// DisconnectedJobOption selects deletion, and nothing in this class rejects a negative
        /// value.
        /// </summary>
        int disconnectedJobsOldIn = 0;
        /// <summary>
        /// Default text sent to prn and lpr clients while the server is unreachable; an empty or
        /// null value is stored as given because Validate checks nothing.
        /// </summary>
        string disconnectedJobsMesg = "The system has determined your current printer is disconnected from your print server. When connectivity is restored, this job will automatically print. You are not required to resubmit this job.";
        bool disconnectedSendEmail = true;
        bool disconnectedIgnoreUnknownPrinters = true;
        PABatchMode batchingMode = PABatchMode.Automatic;
        /// <summary>
        /// Batch window in milliseconds, so the default of 30000 groups jobs a user submits within
        /// 30 seconds.
        /// </summary>
        int batchTimeout = 30000;
        /// <summary>
        /// The default of zero is stored unchanged and is not checked against BatchTimeout or
        /// BatchingMode here.
        /// </summary>
        int maxBatchSize = 0;
        bool alwaysPopEarly = true;
        bool alwaysPopSecure = true;
        /// <summary>
        /// By default a job submitted with no free licence is still allowed and billed rather than
        /// refused.
        /// </summary>
        PALicenseViolationResponse licenseViolationResponse = PALicenseViolationResponse.IgnoreJob;
        bool showCommentsOnPopup = true;
        bool displayClientTrayIcon = true;
        bool useLastEntries = false;
        /// <summary>
        /// Shared default instance, built once by the static constructor and reachable from
        /// anywhere in the assembly.
        /// </summary>
        internal static ClientSettings defaultSettings;

        /// <summary>
        /// Controls if printers fire using kerberos tokens or a local user profile.
        /// </summary>
        public PAAuthenticationOption ClientAuthenticate
        {
            get { return clientAuthenticate; }
            set { clientAuthenticate = value; }
        }
        /// <summary>
        /// Decides if a client should popup as soon as they send a job to the printer, regardless
        /// of printer rules.
        /// </summary>
        public bool AlwaysPopEarly
        {
            get { return alwaysPopEarly; }
            set { alwaysPopEarly = value; }
        }
        /// <summary>
        /// Decides if a client should popup when they send a job to the printer and then
        /// the job failed to pass some rule, regardless of the pop early setting.
        /// </summary>
        public bool AlwaysPopSecure
        {
            get { return alwaysPopSecure; }
            set { alwaysPopSecure = value; }
        }
        /// <summary>
        /// Applies only to the server, if set to false the server will not use a local print spooler
        /// to process local print jobs.
        /// </summary>
        public bool MonitorLocalSpooler
        {
            get { return monitorLocalSpooler; }
            set { monitorLocalSpooler = value; }
        }
        /// <summary>
        /// Applies only to the server if set to false, the server will not monitor for remote print job transfer
        /// processes, and will need to be notified on a queue by queue basis.
        /// </summary>
        public bool ListenForRemoteSpooler { get { return listenForRemoteSpooler; } set { listenForRemoteSpooler = value; } }
        /// <summary>
        /// Controls what happens to a job when an enforcement point tries to transfer it to the server and the server
        /// is disconnected.
        /// </summary>
        public PADisconnectedOption DisconnectedJobOption
        {
            get { return disconnectedJobOption; }
            set { disconnectedJobOption = value; }
        }
        /// <summary>
        /// Controls when DisconnectedJobOption is set to delete, the maximum age of a job before it is deleted.
        /// </summary>
        public int DisconnectedJobsOldIn { get { return disconnectedJobsOldIn; } set { disconnectedJobsOldIn = value; } }
        /// <summary>
        /// Controls the message delivered to prn and lpr clients on disconnect.
        /// </summary>
        public string DisconnectedJobsMesg { get { return disconnectedJobsMesg; } set { disconnectedJobsMesg = value; } }
        /// <summary>
        /// Controls if a user should be sent an email if the server determines it does not have 
        /// a matching printer audit rule for the job delivered to a client.
        /// </summary>
        public bool DisconnectedSendEmail { get { return disconnectedSendEmail; } set { disconnectedSendEmail = value; } }
        /// <summary>
        /// Indicates whether or not to ignore jobs for spoolers that don't have a matching 
        /// printer on the server.
        /// </summary>
        public bool DisconnectedIgnoreUnknownPrinters { get { return disconnectedIgnoreUnknownPrinters; } set { disconnectedIgnoreUnknownPrinters = value; } }
        /// <summary>
        /// Indicates how jobs are batched when they are resubmitted.
        /// </summary>
        public PABatchMode BatchingMode { get { return batchingMode; } set { batchingMode = value; } }
        /// <summary>
        /// Indicates how long in milliseconds all jobs a user has submitted within this time 
        /// can be batched.
        /// </summary>
        public int BatchTimeout { get { return batchTimeout; } set { batchTimeout = value; } }
        /// <summary>
        /// Indicates how many jobs can be batched together, if batching is enabled.
        /// </summary>
        public int MaxBatchSize { get { return maxBatchSize; } set { maxBatchSize = value; } }
        /// <summary>
        /// Controls if comments can be shown on a job that may be rejected.
        /// </summary>
        public bool ShowCommentsOnPopup { get { return showCommentsOnPopup; } set { showCommentsOnPopup = value; } }
        /// <summary>
        /// Controls if a client should show an tray icon indicating it is running.
        /// </summary>
        public bool DisplayClientTrayIcon { get { return displayClientTrayIcon; } set { displayClientTrayIcon = value; } }
        /// <summary>
        /// Indicates what action should be taken when a new job is submitted but the server has no available 
        /// software licenses.
        /// </summary>
        public PALicenseViolationResponse LicenseViolationResponse { get { return licenseViolationResponse; } set { licenseViolationResponse = value; } }
        /// <summary>
        /// Specifies that log transmission will always delete all logs older than the last log sent, regardless
        /// of status.
        /// </summary>
        public bool UseLastEntries { get { return useLastEntries; } set { useLastEntries = value; } }
        /// <summary>
        /// Indicates that log transmission will automatically delete unrecognized printers and reset paudit.jobs 
        /// </summary>
        public bool ForceLateRuleAudit { get { return forceLateRuleAudit; } set { forceLateRuleAudit = value; } }
        /// <summary>
        /// Stored flag with no behaviour of its own in this class; its default is false.
        /// </summary>
        public bool PreAuthenticationRequired { get { return preAuthenticationRequired; } set { preAuthenticationRequired = value; } }
        /// <summary>
        /// Whether a client waits for a job's page count before it reports the job (the settings page's
        /// Wait For Page Count); off by default.
        /// </summary>
        public bool WaitForPageCount { get; set; }
        /// <summary>
        /// The automatic update settings shown with these; stored apart (ISettingsService's
        /// Get/UpdateAutoUpdateSettings), so not part of this blob.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public AutoUpdateSettings AutoUpdate { get; set; }
        /// <summary>
        /// Validate ths settings for errors.
        /// </summary>
        public override ValidateResult Validate()
        {
            // Every field is accepted as is, so this always returns the empty result and any range
            // rules for the timeout, batch size or job age must be enforced by callers.
            ValidateResult result = new ValidateResult();
            return result;
        }
        /// <summary>
        /// Runs once before the first use of the type, after the instance field initializers are
        /// defined, so the default instance holds exactly the values set on the fields above.
        /// </summary>
        static ClientSettings()
        {
            defaultSettings = new ClientSettings();
        }
    }
}
