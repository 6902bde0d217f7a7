namespace BrareTra.RALNOTEC.Web.ViewModels.JobExport
{
    /// <summary>
    /// An export as the fixed width file pages (ASP Exporters/FixedWidthFile, FixedWidthFileEdit)
    /// read it for their column widget: its id and the page of its column widths.
    /// </summary>
    public interface JobExportViewModel
    {
        int Uid { get; }

        string ExportReportUrl { get; }
    }
}
