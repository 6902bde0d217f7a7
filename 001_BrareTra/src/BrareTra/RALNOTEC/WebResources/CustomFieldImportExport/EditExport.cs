namespace BrareTra.RALNOTEC.WebResources.CustomFieldImportExport
{
    /// <summary>
    /// Messages of the custom field export edit form (the validation attributes of EditExportViewModel).
    /// </summary>
    public class EditExport
    {
        internal EditExport() { }

        public static string NameMissingError { get { return "An export name is required."; } }
    }
}
