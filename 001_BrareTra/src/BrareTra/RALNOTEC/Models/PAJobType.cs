using System.ComponentModel.DataAnnotations;

namespace BrareTra.RALNOTEC.Models
{
    public enum PAJobType
    {
        Unknown = 0,
        Print,
        Copy,
        Fax,
        Scan,
        Postal,
        Misc,
        Plot,
        // the job kinds the job query builders keep to (BaseJobQueryBuilder.BuildRestrictions)
        Queued,
        Job,
        // the cost job type of a manual scan (CopyAuditModels.ManualScanActivity)
        SendKeys
    }
}
