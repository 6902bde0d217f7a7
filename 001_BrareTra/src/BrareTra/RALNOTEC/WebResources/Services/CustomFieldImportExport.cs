namespace BrareTra.RALNOTEC.Web.Resources.Services.Tasks.CustomFieldImportExport
{
    /// <summary>
    /// Texts of the custom field import list's answers (CustomFieldImportExport/ChangeImporterConfig).
    /// </summary>
    public class ManageImports
    {
        internal ManageImports() { }

        public class ChangeImportImporter
        {
            internal ChangeImportImporter() { }

            public static string Success { get { return "The import's file format was changed."; } }
        }
    }

    /// <summary>
    /// Texts of the custom field export list's answers (CustomFieldImportExport/ChangeExporterConfig).
    /// </summary>
    public class ManageExports
    {
        internal ManageExports() { }

        public class ChangeExportExporter
        {
            internal ChangeExportExporter() { }

            public static string Success { get { return "The export's file format was changed."; } }
        }
    }
}
