namespace BrareTra.RALNOTEC.WebResources.CustomFieldImportExport
{
    /// <summary>
    /// Messages of the custom field import edit form (the validation attributes of EditImportViewModel).
    /// </summary>
    public class EditImport
    {
        internal EditImport() { }

        public static string NameMissingError { get { return "An import name is required."; } }
    }
}
