namespace BrareTra.RALNOTEC.JobExport
{
    public enum PAJobExportOutputType
    {
        [PAJobExportOutputTypeAttribute(PAJobExportOutputType.Details, Icon = "export-details.svg")]
        Details,
        // all jobs in DB as specified by the Rules
        [PAJobExportOutputTypeAttribute(PAJobExportOutputType.Summary, Icon = "export-summary.svg")]
        Summary
        // sumamrized jobs, group by matched on the column identifiers
    }

    /// <summary>
    /// The output an export's column writes and the icon the column pages show for it.
    /// </summary>
    [System.AttributeUsage(System.AttributeTargets.Field)]
    public class PAJobExportOutputTypeAttribute : System.Attribute
    {
        public PAJobExportOutputTypeAttribute(PAJobExportOutputType outputType)
        {
            PAJobExportOutputType = outputType;
        }

        public PAJobExportOutputType PAJobExportOutputType { get; private set; }
        public string Icon { get; set; }
    }
}
