namespace BrareTra.RALNOTEC.ImportExport.Resources
{
    /// <summary>
    /// Messages of the import sources' settings checks (FileImportSourceNetworkFolder.Validate).
    /// </summary>
    public class ModelValidationErrors
    {
        internal ModelValidationErrors() { }

        public static string FileImportSource_UNCPath_Required { get { return "A folder path is required."; } }
        public static string FileImportSource_UNCPath_Unavailable { get { return "The folder cannot be reached."; } }
    }
}
