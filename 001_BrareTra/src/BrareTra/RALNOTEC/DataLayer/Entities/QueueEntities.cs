using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.DataLayer
{
    // Rows of the BrareTra database (tables of the same names in BrareTra.sql) as QueueRepository
    // reads and writes them through BrareTraEntities. The designer-generated entity classes are
    // not in the code base; the members are the ones the repository uses.

    public partial class Queue
    {
        public int QueueId { get; set; }
        public int QueueGroupId { get; set; }
        public virtual QueueGroup QueueGroup { get; set; }
        public int QueueServerId { get; set; }
        public virtual ApiServer QueueServer { get; set; }
        public PAQueueType QueueType { get; set; }
        public string PrintSpoolName { get; set; }
        public int? PrinterId { get; set; }
        public int? LogicalQueueId { get; set; }
        public int MatchOption { get; set; }
        public int SendTo { get; set; }
        public int PrintReleases { get; set; }
        public bool Offline { get; set; }
        public bool IsCommunityHub { get; set; }
        public int? CardReaderId { get; set; }
        public string ReleaseCardReaderIPAddress { get; set; }
        public int? ReleaseCardReaderIPPort { get; set; }
        public string PcLogin { get; set; }
        public string PcPassword { get; set; }
        public DateTime? DateModified { get; set; }
        public string GoogleId { get; set; }
        public bool GoogleAdded { get; set; }
        public string GoogleAuthToken { get; set; }
        public string GoogleOwner { get; set; }
        public string GoogleToken { get; set; }
        public bool GoogleAutoCreated { get; set; }
        public bool GoogleDeleteInProgress { get; set; }
        public string GoogleEula { get; set; }
        public string GoogleQueueName { get; set; }

        /// <summary>
        /// The users assigned to the queue.
        /// </summary>
        public virtual ICollection<QueueUser> Users { get; set; } = new List<QueueUser>();
        /// <summary>
        /// The release dates recorded for the queue.
        /// </summary>
        public virtual ICollection<QueueReleaseDate> BrareTras { get; set; } = new List<QueueReleaseDate>();
        public virtual ICollection<QueueAlias> QueueAliases { get; set; } = new List<QueueAlias>();
        public virtual ICollection<QueueRoute> QueueRoutes { get; set; } = new List<QueueRoute>();
        public virtual ICollection<QueueRoute> QueueRouteSources { get; set; } = new List<QueueRoute>();
        public virtual ICollection<QueueAssignment> QueueAssignments { get; set; } = new List<QueueAssignment>();
        public virtual ICollection<GooglePrintPdfSubmitter> GooglePrintPdfSubmitters { get; set; } = new List<GooglePrintPdfSubmitter>();
        public virtual VdRelease VdRelease { get; set; }
        public virtual QueueOwner QueueOwner { get; set; }
        public virtual Logical2Physical Logical2Physical { get; set; }
        public virtual QueueSecurity QueueSecurity { get; set; }

        /// <summary>
        /// The queue as the mobile and Google print code sees it.
        /// </summary>
        public MobileQueue ToMobileQueue()
        {
            return new MobileQueue
            {
                QueueId = QueueId,
                PhysicalPrinterId = PrinterId ?? 0,
                PrinterSpoolName = PrintSpoolName,
                HoldQueue = QueueType == PAQueueType.SecureHold,
                OnAnonymousOption = OnAnonymousOption,
                Offline = Offline,
                IsGlobalQueue = IsCommunityHub,
                GoogleCloudPrinterId = GoogleId,
                SupportsGoogleCloudPrint = GoogleAdded,
                GoogleCloudAutoCreated = GoogleAutoCreated,
                GoogleCloudDeleteInProgress = GoogleDeleteInProgress,
                GoogleCloudEula = GoogleEula,
                GoogleCloudQueueName = GoogleQueueName,
            };
        }
    }

    public partial class QueueGroup
    {
        /// <summary>The group's key (column QueueGroupId), as the queue group repository queries it.</summary>
        [Key, Column("QueueGroupId"), Newtonsoft.Json.JsonIgnore]
        public int ID { get; set; }
        public string Name { get; set; }
        /// <summary>The group's type: a group is made a Compatibility group (the queue screens' groups).</summary>
        public PAQueueGroupType GroupType { get; set; } = PAQueueGroupType.Compatibility;

        /// <summary>The group's key (ID), as the queues and the client web API name it.</summary>
        [NotMapped]
        public int QueueGroupId
        {
            get { return ID; }
            set { ID = value; }
        }

        /// <summary>The group's key (ID), as the queue groups screen names it.</summary>
        [NotMapped, Newtonsoft.Json.JsonIgnore]
        public int Id
        {
            get { return ID; }
            set { ID = value; }
        }
    }


    public class QueueUser
    {
        [Key, Column(Order = 0)]
        public int QueueId { get; set; }
        /// <summary>
        /// The user's id.
        /// </summary>
        [Key, Column(Order = 1)]
        public int QmId { get; set; }
        public virtual Queue Queue { get; set; }
    }

    public class QueueReleaseDate
    {
        public int QueueReleaseDateId { get; set; }
        public int QueueId { get; set; }
        public DateTime ReleaseDate { get; set; } = DateTime.UtcNow;
    }

    public class QueueAlias
    {
        /// <summary>
        /// A printer is the alias of at most one queue, so the printer's id is the key.
        /// </summary>
        [Key, DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int PrinterId { get; set; }
        public int QueueId { get; set; }
    }

    public class QueueRoute
    {
        public int QueueRouteId { get; set; }
        public int PhysicalQueueId { get; set; }
        public int TargetQueueId { get; set; }
    }

    public class QueueAssignment
    {
        public int QueueAssignmentId { get; set; }
        public int QueueId { get; set; }
    }

    public class GooglePrintPdfSubmitter
    {
        public int GooglePrintPdfSubmitterId { get; set; }
        public int QueueId { get; set; }
    }

    public class VdRelease
    {
        [Key]
        public int QueueId { get; set; }
    }

    public class QueueOwner
    {
        [Key]
        public int QueueId { get; set; }
    }

    public class Logical2Physical
    {
        [Key]
        public int QueueId { get; set; }
    }

    public class QueueSecurity
    {
        [Key]
        public int QueueId { get; set; }
    }

    public class QueueRemotePrintServiceUsers
    {
        [Key]
        public int QueueRemotePrintServiceUsersId { get; set; }
        public int QueueId { get; set; }
        public int RemotePrintServiceUserId { get; set; }
        public virtual RemotePrintServiceUser RemotePrintServiceUser { get; set; }
        public PaQueueRemotePrintServiceUsersType Type { get; set; }
        public DateTime Date { get; set; }
    }

    public class RemotePrintServiceUser
    {
        public int RemotePrintServiceUserId { get; set; }
        public int UserId { get; set; }
        public string Name { get; set; }
        public int RemotePrintServiceTypeId { get; set; }
        public virtual RemotePrintServiceType RemotePrintServiceType { get; set; }
    }

    public class RemotePrintServiceType
    {
        public int RemotePrintServiceTypeId { get; set; }
        public string Name { get; set; }
    }
}
