namespace BrareTra.RALNOTEC.Reporting
{
    /// <summary>
    /// What TemplateStore reads of an embedded template: the description and flags its "name-description-flags"
    /// paragraph carries, and whether its resource is a disabled one.
    /// </summary>
    public partial class ReportTemplate
    {
        public string Description { get; set; }

        /// <summary>The template's resource name says "disabled".</summary>
        public bool Disabled { get; set; }

        /// <summary>Flag "j": the template reports unprinted jobs.</summary>
        public bool SupportsUnprintedJobs { get; set; }

        /// <summary>Flag "t": the template reports tracking pages.</summary>
        public bool SupportsTrackingPages { get; set; }

        /// <summary>Flag "p": the template reports print documents.</summary>
        public bool SupportsPrintDocuments { get; set; }

        /// <summary>Flag "m": the template reports the month monitor.</summary>
        public bool SupportsMonthMonitor { get; set; }

        /// <summary>Flag "o": the template reports the offline monitor.</summary>
        public bool SupportsOfflineMonitor { get; set; }
    }
}
