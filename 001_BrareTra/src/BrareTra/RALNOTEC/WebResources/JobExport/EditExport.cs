namespace BrareTra.RALNOTEC.WebResources.JobExport
{
    /// <summary>
    /// Messages of the job export forms (the validation attributes of EditExportViewModel and the
    /// exporter view models; their .resx are in no part).
    /// </summary>
    public class EditExport
    {
        internal EditExport() { }

        public static string NameMissingError { get { return "An export name is required."; } }
    }

    public class JobStringDelimitedFileExporter
    {
        internal JobStringDelimitedFileExporter() { }

        public static string RowDelimiterEmptyError { get { return "A custom row delimiter is required."; } }
    }

    public class JobFixedWidthFileExporter
    {
        internal JobFixedWidthFileExporter() { }

        public static string RowDelimiterEmptyError { get { return "A custom row delimiter is required."; } }
    }
}
