/*
 * A plain data model for a print queue, made of private fields behind get/set properties, with a
 * small alias type beside it. Each setter stores its value unchanged, with no checks, conversion
 * or notification. Related queues and groups are held two ways: as object references through
 * public properties, and as nullable ids through protected internal properties. Nothing keeps
 * those two forms in step, so code that fills a Queue must set whichever form its reader expects.
 */
using System;
using System.Collections.Generic;

namespace BrareTra.RALNOTEC.Models
{
    /// <summary>
    /// Queue can refer to another Queue through RouteToQueue, so a route can chain across several
    /// queues; nothing here stops a chain from looping back on itself.
    /// </summary>
    public class Queue : IModelValidate
    {
        int queueId;
        string friendlyName;
        PAQueueType queueType;
        bool offline;
        bool remotePrintEnabled;
        string printerSpoolName;
        int logicalPrinterId;
        int physicalPrinterId;
        /// <summary>
        /// These three references have matching nullable id fields further down; assigning a
        /// reference leaves its id untouched, and the reverse is also true.
        /// </summary>
        QueueGroup loadBalanceGroup;
        QueueGroup compatibilityGroup;
        Queue routeToQueue;
        string releaseCardReaderIPAddress;
        /// <summary>
        /// The port is nullable while the address is a plain string, so an address can be set with
        /// no port; readers must handle both being missing.
        /// </summary>
        int? releaseCardReaderIPPort;
        /// <summary>
        /// The setter keeps the caller's array reference rather than a copy, so later changes to
        /// that array show through the getter.
        /// </summary>
        byte[] releaseCardReaderConfig;
        DateTime dateModified;
        string userModified;
        /// <summary>
        /// Nullable, unlike dateModified, so a queue can have no release date at all.
        /// </summary>
        DateTime? lastReleaseDate;
        ApiServer server;
        PAQueueAnonymousOption onAnonymousOption;
        PAQueueMatchOption matchOption;
        /// <summary>
        /// The constructor does not create this list, so Aliases is null on a new Queue until a
        /// list is assigned; adding to it before that throws.
        /// </summary>
        List<QueueAlias> aliases;
        PAQueueAdvancedFlags advancedFlags;
        string googleCloudPrinterId;
        string googleCloudPrinterPublicLink;
        int? compatibilityGroupId;
        int? loadBalanceGroupId;
        int? routeToQueueId;

        /// <summary>
        /// No field is set here, so a new Queue has zero ids, false flags, null strings, null
        /// references, DateTime.MinValue for dateModified and the zero value of each enum.
        /// </summary>
        public Queue() {}
        public int QueueId { get { return queueId; } set { queueId = value; } }
        public string FriendlyName { get { return friendlyName; } set { friendlyName = value; } }
        public PAQueueType QueueType { get { return queueType; } set { queueType = value; } }
        public bool Offline { get { return offline; } set { offline = value; } }
        public bool RemotePrintEnabled { get { return remotePrintEnabled; } set { remotePrintEnabled = value; } }
        public string PrinterSpoolName { get { return printerSpoolName; } set { printerSpoolName = value; } }
        public int LogicalPrinterId { get { return logicalPrinterId; } set { logicalPrinterId = value; } }
        public int PhysicalPrinterId { get { return physicalPrinterId; } set { physicalPrinterId = value; } }
        public QueueGroup LoadBalanceGroup { get { return loadBalanceGroup; } set { loadBalanceGroup = value; } }
        public QueueGroup CompatibilityGroup { get { return compatibilityGroup; } set { compatibilityGroup = value; } }
        public Queue RouteToQueue { get { return routeToQueue; } set { routeToQueue = value; } }
        public string ReleaseCardReaderIPAddress { get { return releaseCardReaderIPAddress; } set { releaseCardReaderIPAddress = value; } }
        public int? ReleaseCardReaderIPPort { get { return releaseCardReaderIPPort; } set { releaseCardReaderIPPort = value; } }
        public byte[] ReleaseCardReaderConfig { get { return releaseCardReaderConfig; } set { releaseCardReaderConfig = value; } }
        public DateTime DateModified { get { return dateModified; } set { dateModified = value; } }
        public string UserModified { get { return userModified; } set { userModified = value; } }
        public DateTime? LastReleaseDate { get { return lastReleaseDate; } set { lastReleaseDate = value; } }
        public ApiServer Server { get { return server; } set { server = value; } }
        public PAQueueAnonymousOption OnAnonymousOption { get { return onAnonymousOption; } set { onAnonymousOption = value; } }
        public PAQueueMatchOption MatchOption { get { return matchOption; } set { matchOption = value; } }
        public List<QueueAlias> Aliases { get { return aliases; } set { aliases = value; } }
        public PAQueueAdvancedFlags AdvancedFlags { get { return advancedFlags; } set { advancedFlags = value; } }
        public string GoogleCloudPrinterId { get { return googleCloudPrinterId; } set { googleCloudPrinterId = value; } }
        public string GoogleCloudPrinterPublicLink { get { return googleCloudPrinterPublicLink; } set { googleCloudPrinterPublicLink = value; } }

        public bool JobIsCompatible(SecureJob toCheck, QueueGroup compatibilityGroup = null) {
            return true;
        }

        public ValidateResult Validate() {
            return null;
        }
        /// <summary>
        /// Protected internal limits these id properties to this assembly and to derived types, so
        /// outside callers only see the object references.
        /// </summary>
        protected internal int? CompatibilityGroupId { get { return compatibilityGroupId; } set { compatibilityGroupId = value; } }
        protected internal int? LoadBalanceGroupId { get { return loadBalanceGroupId; } set { loadBalanceGroupId = value; } }
        protected internal int? RouteToQueueId { get { return routeToQueueId; } set { routeToQueueId = value; } }
    }

    /// <summary>
    /// Pairs a queue id with a physical printer id; both are 0 until they are set.
    /// </summary>
    public class QueueAlias
    {
        int queueId;
        int physicalPrinterId;
        public int QueueId {
            get {
                return queueId;
            }
            set {
                queueId = value;
            }
        }
        public int PhysicalPrinterId {
            get {
                return physicalPrinterId;
            }
            set {
                physicalPrinterId = value;
            }
        }

        public QueueAlias() {}
    }
}
