using System;

namespace BrareTra.RALNOTEC.Models
{
    /// <summary>
    /// A print job as a client submits it for processing. Written from its callers (PendingJob,
    /// Job, JobEvent, the client web API); no part declares it.
    /// </summary>
    public class JobSubmission
    {
        public string JobIdentifier { get; set; }

        public PATransactionFrom TransactionFrom { get; set; }
        public PAJobType JobType { get; set; }
        public bool ColorMode { get; set; }
        public bool? PopEarly { get; set; }
        public PAJobModeFlags ModeFlags { get; set; }
        public DateTime DatePrinted { get; set; }
        public virtual int UserId { get; set; }
        public string ComputerName { get; set; }
        public string ProcessName { get; set; }
        public string DocumentName { get; set; }
        public CostModifier UserModifier { get; set; }
        public CostModifier ProcessModifier { get; set; }
        public JobCostDrivers CostDrivers { get; set; }
        public virtual int? DeviceId { get; set; }
        public string DeviceName { get; set; }
        public string OperatingSystem { get; set; }
        public string PrintDriverName { get; set; }
        public string PrintDriverVersion { get; set; }
        // what the release engines print from: the job's description, its print ticket (XPS)
        // and the printer language of its data
        public string JobDescription { get; set; }
        public string JobTicket { get; set; }
        public PdlType PDLType { get; set; }
        public bool IsPdl { get; set; }

        // the job as the release service's spool monitor sees it in a print queue and hands it to
        // the rules and the desktop client (DesktopJob, TrackJobHandler, SecureJobHandler)
        public const int JobFlags_DisconnectedPrint = 0x80;
        public const int JobFlags_DelayedPrint = 0x200;
        public int? Id { get; set; }
        public uint JobID { get; set; }
        public string UserName { get; set; }
        public string DocInfo { get; set; }
        public int DocStyle { get; set; }
        public int JobFlags { get; set; }
        public int PageFlags { get; set; }
        public int Order { get; set; }
        public int OrderCount { get; set; }
        public string CustomData1 { get; set; }
        public string SpoolFileName { get; set; }
        public string Account { get; set; }
        public string Comment { get; set; }
        public int Copies { get; set; } = 1;
        [System.Xml.Serialization.XmlIgnore]
        public ClientServices.ClientSettings ClientSettings { get; set; }
        public System.Collections.Generic.List<JobReferenceList> ReferenceList { get; set; }
        public string PSPrintData { get; set; }
        public JobCost Cost { get; set; }
    }

    /// <summary>
    /// A reference (name and value) the printing application attached to a job.
    /// </summary>
    public class JobReferenceList
    {
        public string Name { get; set; }
        public string Value { get; set; }
    }

    /// <summary>
    /// What a job costs.
    /// </summary>
    public class JobCost
    {
        public decimal Price { get; set; }
    }
}
