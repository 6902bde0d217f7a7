namespace BrareTra.RALNOTEC.JobExport
{
    public enum PAJobExportOutputType
    {
        Details,
        // all jobs in DB as specified by the Rules
        Summary
        // sumamrized jobs, group by matched on the column identifiers
    }
}
