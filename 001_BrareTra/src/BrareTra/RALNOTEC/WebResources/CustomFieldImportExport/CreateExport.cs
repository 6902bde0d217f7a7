namespace BrareTra.RALNOTEC.WebResources.CustomFieldImportExport
{
    /// <summary>
    /// Messages of the custom field export create form (the validation attributes of CreateExportViewModel).
    /// </summary>
    public class CreateExport
    {
        internal CreateExport() { }

        public static string NameRequiredError { get { return "An export name is required."; } }
    }
}
