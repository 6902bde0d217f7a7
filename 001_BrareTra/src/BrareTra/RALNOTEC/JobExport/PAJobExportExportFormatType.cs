namespace BrareTra.RALNOTEC.JobExport
{
    /// <summary>
    /// The format of a stored job export (written from the job export screen's calls): Basic, the
    /// format a new or replaced exporter starts in; a Placeholder export has no columns to edit.
    /// </summary>
    public enum PAJobExportExportFormatType
    {
        Basic = 0,
        Placeholder
    }
}
