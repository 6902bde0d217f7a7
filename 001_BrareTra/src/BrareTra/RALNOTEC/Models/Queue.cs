/*
 * Holds a print queue's settings and links as plain private fields behind get/set properties, and
 * implements IModelValidate. Most setters just store the value. The load-balance group,
 * compatibility group and route-to queue each pair an object property with a nullable Id that only
 * this assembly or a subclass can reach. Assigning the object clears its Id, so when both are
 * wanted, the object must be assigned before the Id or the Id is lost.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Caching;

namespace BrareTra.RALNOTEC.Models
{
    public partial class Queue : IModelValidate
    {
        private int mQueueId;
        private string mFriendlyName;
        private PAQueueType mQueueType;
        private bool mOffline;
        private bool mRemotePrintEnabled;
        private string mPrinterSpoolName;
        private int mLogicalPrinterId;
        private int mPhysicalPrinterId;
        /// <summary>
        /// Paired with mLoadBalanceGroupId below; the public setter for this field resets that Id
        /// to null.
        /// </summary>
        private QueueGroup mLoadBalanceGroup;
        private QueueGroup mCompatibilityGroup;
        private Queue mRouteToQueue;
        private string mReleaseCardReaderIPAddress;
        private int? mReleaseCardReaderIPPort;
        /// <summary>
        /// The property hands out this same array instance, so a caller that edits the returned
        /// bytes changes this queue's copy as well.
        /// </summary>
        private byte[] mReleaseCardReaderConfig;
        private DateTime mDateModified;
        private string mUserModified;
        private DateTime? mLastReleaseDate;
        private ApiServer mServer;
        private PAQueueAnonymousOption mAnonymousOption;
        private PAQueueMatchOption mMatchOption;
        /// <summary>
        /// The constructor does not create this list, so Aliases stays null until a list is
        /// assigned; the getter returns the live list, not a copy.
        /// </summary>
        private List<QueueAlias> mAliases;
        private PAQueueAdvancedFlags mAdvancedFlags;
        private string mGoogleCloudPrinterId;
        private string mGoogleCloudPrinterPublicLink;
        /// <summary>
        /// Nullable Ids kept beside the group and queue references; null means no Id is held, which
        /// is also the state right after the matching reference is assigned.
        /// </summary>
        private int? mCompatibilityGroupId;
        private int? mLoadBalanceGroupId;
        private int? mRouteToQueueId;
        
        /// <summary>
        /// Leaves every field at its default: zero for the ints and enums, false for the flags,
        /// DateTime.MinValue for DateModified, and null for strings, references and nullable
        /// values.
        /// </summary>
        public Queue()
        { }

        public int QueueId
        {
            get { return mQueueId; }
            set { mQueueId = value; }
        }

        public string FriendlyName
        {
            get { return mFriendlyName; }
            set { mFriendlyName = value; }
        }

        public PAQueueType QueueType
        {
            get { return mQueueType; }
            set { mQueueType = value; }
        }

        public bool Offline
        {
            get { return mOffline; }
            set { mOffline = value; }
        }

        public bool RemotePrintEnabled
        {
            get { return mRemotePrintEnabled; }
            set { mRemotePrintEnabled = value; }
        }

        public string PrinterSpoolName
        {
            get { return mPrinterSpoolName; }
            set { mPrinterSpoolName = value; }
        }

        public int LogicalPrinterId
        {
            get { return mLogicalPrinterId; }
            set { mLogicalPrinterId = value; }
        }

        public int PhysicalPrinterId
        {
            get { return mPhysicalPrinterId; }
            set { mPhysicalPrinterId = value; }
        }

        public QueueGroup LoadBalanceGroup
        {
            get
            {
                return mLoadBalanceGroup;
            }
            set
            {
                mLoadBalanceGroup = value;
                // Clears the Id even when value is null, so after LoadBalanceGroup = null both the
                // group and its Id read as null, and a previously set Id such as 5 does not
                // survive.
                this.LoadBalanceGroupId = null;
            }
        }

        public QueueGroup CompatibilityGroup
        {
            get
            {
                return this.mCompatibilityGroup;
            }
            set
            {
                mCompatibilityGroup = value;
                // Same rule as LoadBalanceGroup: any assignment here discards
                // CompatibilityGroupId.
                this.CompatibilityGroupId = null;
            }
        }

        public Queue RouteToQueue
        {
            get
            {
                return mRouteToQueue;
            }
            set
            {
                this.mRouteToQueue = value;
                // Any assignment drops RouteToQueueId, so set the Id after the queue when both are
                // needed.
                this.RouteToQueueId = null;
            }
        }
        
        public string ReleaseCardReaderIPAddress
        {
            get { return mReleaseCardReaderIPAddress; }
            set { mReleaseCardReaderIPAddress = value; }
        }

        public int? ReleaseCardReaderIPPort
        {
            get { return mReleaseCardReaderIPPort; }
            set { mReleaseCardReaderIPPort = value; }
        }

        public byte[] ReleaseCardReaderConfig
        {
            get { return mReleaseCardReaderConfig; }
            set { mReleaseCardReaderConfig = value; }
        }

        public DateTime DateModified
        {
            get { return mDateModified; }
            set { mDateModified = value; }
        }

        public string UserModified
        {
            get { return mUserModified; }
            set { mUserModified = value; }
        }

        public DateTime? LastReleaseDate
        {
            get { return mLastReleaseDate; }
            set { mLastReleaseDate = value; }
        }

        public ApiServer Server
        {
            get { return mServer; }
            set { mServer = value; }
        }

        public PAQueueAnonymousOption OnAnonymousOption
        {
            get { return mAnonymousOption; }
            set { mAnonymousOption = value; }
        }

        public PAQueueMatchOption MatchOption
        {
            get { return mMatchOption; }
            set { mMatchOption = value; }
        }

        public List<QueueAlias> Aliases
        {
            get { return mAliases; }
            set { mAliases = value; }
        }

        public PAQueueAdvancedFlags AdvancedFlags
        {
            get { return mAdvancedFlags; }
            set { mAdvancedFlags = value; }
        }

        public string GoogleCloudPrinterId
        {
            get { return mGoogleCloudPrinterId; }
            set { mGoogleCloudPrinterId = value; }
        }

        public String GoogleCloudPrinterPublicLink
        {
            get { return mGoogleCloudPrinterPublicLink; }
            set { mGoogleCloudPrinterPublicLink = value; }
        }

        public bool JobIsCompatible(SecureJob toCheck, QueueGroup compatibilityGroup = null) { return true; }

        public ValidateResult Validate() { return null; }

        /// <summary>
        /// Writing this does not touch CompatibilityGroup, so the reference and the Id can disagree
        /// until the reference is set again.
        /// </summary>
        protected internal int? CompatibilityGroupId
        {
            get { return mCompatibilityGroupId; }
            set { mCompatibilityGroupId = value; }
        }

        protected internal int? LoadBalanceGroupId
        {
            get { return mLoadBalanceGroupId; }
            set { mLoadBalanceGroupId = value; }
        }

        protected internal int? RouteToQueueId
        {
            get { return mRouteToQueueId; }
            set { mRouteToQueueId = value; }
        }
    }
}
