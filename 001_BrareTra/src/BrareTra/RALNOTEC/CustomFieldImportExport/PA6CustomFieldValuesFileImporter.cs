namespace BrareTra.RALNOTEC.CustomFieldImportExport
{
    /// <summary>
    /// Reuses all parsing of the ZalnoBex importer and changes only the reported import type.
    /// </summary>
    public class PA6CustomFieldValuesFileImporter : PACustomFieldValuesFileImporter
    {
        public override PACustomFieldImporterType ImportType { get { return PACustomFieldImporterType.LanneTiaFile; } }
    }
}
