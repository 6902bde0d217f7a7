/*
 * Defines what the print server sends to the desktop client: an interface of notifications and
 * questions, and one XML-serializable class per command. Every command shares the root element
 * ClientCommand and is told apart by the Name its constructor sets. A command's own XML travels as
 * text in the Command string of a DesktopClientCommandShell. The commands built on
 * ValidateUserCommand, GetJobStartInfoCommand, GetJobEndInfoCommand and DisplayMessagesCommand
 * expose their Parameters list under a typed name that the serializer skips, so the list is
 * written only once; the two responses do the same for Job.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Serialization;
using BrareTra.RALNOTEC.ClientServices;
using BrareTra.RALNOTEC.Models;
using ClientSettings = BrareTra.RALNOTEC.ClientServices.ClientSettings;
using User = BrareTra.RALNOTEC.ClientServices.User;

namespace BrareTra.RALNOTEC.DesktopClientCommunication
{
    /// <summary>
    /// What the print server asks and tells the desktop client on the user's workstation.
    /// </summary>
    public interface IDesktopClientCommunicator
    {
        /// <summary>
        /// The wait for the pipe is 5000 ms when the caller gives none.
        /// </summary>
        bool Connect(string remoteMachineName, string networkUserName, int timeoutMS = 5000);
        void Disconnect();
        Task NotifyJobReleasedAsync(SecureJob released, string releasedTo);
        Task NotifyJobRoutedAsync(SecureJob routed, string routedTo);
        Task NotifyJobSecuredAsync(SecureJob secured);
        Task NotifyAppReleasedAsync();
        Task NotifyJobCancellationAsync(PAJobCancellationReason cancelReason);
        Task<User> ValidateUserAsync(ClientSettings settings);
        Task<bool> GetJobStartInfoAsync(DesktopJob job);
        Task<int> DisplayMessagesAsync(List<JobMessage> messages);
        Task<bool> GetJobEndInfoAsync(DesktopJob job);
        Task ShowMeBalloonAsync(string userAccount, string message, BalloonIconType balloonType);
        void AskClient(DesktopJob job, BillingCodeChoice billingCodes, bool isConfidential, PAParentChildPair rulePair, List<JobMessage> messages, TaskCompletionSource<ProcessJobResult> answer);
        Task<bool> SendJobToPrinterAsync(string jobName, string printerName, string releaseUrl, int jobId, string userAccount, CancellationTokenSource cancellation);
    }

    /// <summary>
    /// None is 0, so a balloon command whose type is never set carries None; XmlSerializer writes
    /// these values by name, not by number.
    /// </summary>
    public enum BalloonIconType
    {
        None = 0,
        Info,
        Warning,
        Error
    }

    /// <summary>
    /// The envelope of every command: the command's own XML, and its properties.
    /// </summary>
    [XmlRoot(ElementName = "ClientCommandShell")]
    public class DesktopClientCommandShell
    {
        /// <summary>
        /// Holds one command already serialized to XML, carried as text inside the shell's own XML.
        /// </summary>
        public string Command { get; set; }

        /// <summary>
        /// XmlSerializer cannot write a Dictionary, so the properties stay out of the XML.
        /// </summary>
        [XmlIgnore]
        public Dictionary<string, object> CommandProperties { get; set; }
    }

    [XmlRoot(ElementName = "ClientCommand")]
    public class DesktopJobReleasedCommand : BaseDesktopCommand
    {
        public DesktopJobReleasedCommand() { Name = "JobReleased"; }
        public SecureJob DesktopJob { get; set; }
        public string ReleasedTo { get; set; }
    }

    [XmlRoot(ElementName = "ClientCommand")]
    public class DesktopJobRoutedCommand : BaseDesktopCommand
    {
        public DesktopJobRoutedCommand() { Name = "JobRouted"; }
        public SecureJob DesktopJob { get; set; }
        public string RoutedTo { get; set; }
    }

    [XmlRoot(ElementName = "ClientCommand")]
    public class DesktopJobSecuredCommand : BaseDesktopCommand
    {
        public DesktopJobSecuredCommand() { Name = "JobSecured"; }
        public SecureJob DesktopJob { get; set; }
    }

    [XmlRoot(ElementName = "ClientCommand")]
    public class DesktopAppReleasedCommand : BaseDesktopCommand
    {
        public DesktopAppReleasedCommand() { Name = "AppReleased"; }
    }

    [XmlRoot(ElementName = "ClientCommand")]
    public class DesktopAppJobCancellationCommand : BaseDesktopCommand
    {
        public DesktopAppJobCancellationCommand() { Name = "JobCancelled"; }
        /// <summary>
        /// The reason goes as a plain int, while NotifyJobCancellationAsync takes the enum type of
        /// the same name.
        /// </summary>
        public int PAJobCancellationReason { get; set; }
    }

    /// <summary>
    /// A balloon (notification) on the user's desktop.
    /// </summary>
    [XmlRoot(ElementName = "ClientCommand")]
    public class DesktopShowBalloonCommand : BaseDesktopCommand
    {
        public DesktopShowBalloonCommand() { Name = "ShowBalloon"; }
        public string UserAccount { get; set; }
        public string Message { get; set; }
        public BalloonIconType BalloonType { get; set; }
    }

    /// <summary>
    /// Asks the user whether the job goes on (the reply: 1 yes, else no), with the job's messages
    /// and the billing code choice.
    /// </summary>
    [XmlRoot(ElementName = "ClientCommand")]
    public class DesktopAskClientCommand : BaseDesktopCommand
    {
        public DesktopAskClientCommand() { Name = "AskClient"; }
        public DesktopJob DesktopJob { get; set; }
        public BillingCodeChoice BillingCodes { get; set; }
        public bool IsConfidential { get; set; }
        public PAParentChildPair RulePair { get; set; }
        public List<JobMessage> JobMessages { get; set; }
    }

    /// <summary>
    /// Has the desktop client send a held job to a printer through its release page.
    /// </summary>
    [XmlRoot(ElementName = "ClientCommand")]
    public class DesktopSendJobToPrinterCommand : BaseDesktopCommand
    {
        public DesktopSendJobToPrinterCommand() { Name = "SendJobToPrinter"; }
        public string JobName { get; set; }
        public string PrinterName { get; set; }
        public string ReleaseUrl { get; set; }
        public int JobId { get; set; }
        public string UserAccount { get; set; }
    }

    [XmlRoot(ElementName = "ClientCommand")]
    public class DesktopValidateUserCommand : ValidateUserCommand
    {
        public DesktopValidateUserCommand() { Name = "ValidateUser"; }

        /// <summary>
        /// XmlIgnore keeps this alias out of the XML, so the settings are written once, inside
        /// Parameters.
        /// </summary>
        [XmlIgnore]
        public ClientSettings DesktopClientSettings
        {
            // Null when Parameters is null or empty, else its first item. Setting replaces the
            // whole list with a one-item list, so setting null gives a list that holds null.
            get { return Parameters?.FirstOrDefault(); }
            set { Parameters = new List<ClientSettings> { value }; }
        }
    }

    [XmlRoot(ElementName = "ClientCommand")]
    public class DesktopGetJobStartInfoCommand : GetJobStartInfoCommand
    {
        public DesktopGetJobStartInfoCommand() { Name = "GetJobStartInfo"; }

        [XmlIgnore]
        public DesktopJob DesktopJob
        {
            // Follows the same rule as the settings alias above: the first job or null, and a set
            // replaces Parameters.
            get { return Parameters?.FirstOrDefault(); }
            set { Parameters = new List<DesktopJob> { value }; }
        }
    }

    [XmlRoot(ElementName = "ClientCommand")]
    public class DesktopGetJobEndInfoCommand : GetJobEndInfoCommand
    {
        public DesktopGetJobEndInfoCommand() { Name = "GetJobEndInfo"; }

        [XmlIgnore]
        public DesktopJob DesktopJob
        {
            get { return Parameters?.FirstOrDefault(); }
            set { Parameters = new List<DesktopJob> { value }; }
        }
    }

    [XmlRoot(ElementName = "ClientCommand")]
    public class DesktopDisplayMessagesCommand : DisplayMessagesCommand
    {
        public DesktopDisplayMessagesCommand() { Name = "DisplayMessages"; }

        [XmlIgnore]
        public List<JobMessage> JobMessages
        {
            // The same list object as Parameters, not a copy, so a change to one shows in the
            // other.
            get { return Parameters; }
            set { Parameters = value; }
        }
    }

    /// <summary>
    /// Read under the root element ClientResponse; DesktopJob is a read-only alias of the inherited
    /// Job and is kept out of the XML.
    /// </summary>
    [XmlRoot(ElementName = "ClientResponse")]
    public class DesktopGetJobStartInfoResponse : GetJobStartInfoResponse
    {
        [XmlIgnore]
        public DesktopJob DesktopJob => Job;
    }

    [XmlRoot(ElementName = "ClientResponse")]
    public class DesktopGetJobEndInfoResponse : GetJobEndInfoResponse
    {
        [XmlIgnore]
        public DesktopJob DesktopJob => Job;
    }
}
