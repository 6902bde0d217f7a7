namespace BrareTra.RALNOTEC.WebResources.CustomFieldImportExport
{
    /// <summary>
    /// Messages of the custom field import create form (the validation attributes of CreateImportViewModel).
    /// </summary>
    public class CreateImport
    {
        internal CreateImport() { }

        public static string NameRequiredError { get { return "An import name is required."; } }
    }
}
