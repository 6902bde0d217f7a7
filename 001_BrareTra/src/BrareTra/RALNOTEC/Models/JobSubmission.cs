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
        public int UserId { get; set; }
        public string ComputerName { get; set; }
        public string ProcessName { get; set; }
        public string DocumentName { get; set; }
        public CostModifier UserModifier { get; set; }
        public CostModifier ProcessModifier { get; set; }
        public JobCostDrivers CostDrivers { get; set; }
        public int? DeviceId { get; set; }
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
    }
}
