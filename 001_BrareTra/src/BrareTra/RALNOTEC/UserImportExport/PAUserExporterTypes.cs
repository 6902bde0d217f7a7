namespace BrareTra.RALNOTEC.UserImportExport
{
    /// <summary>
    /// User exporter types. The numeric value identifies the exporter type.
    /// </summary>
    public enum PAUserExporterTypes
    {
        /// <summary>
        /// This uses the same number as the matching importer type.
        /// </summary>
        ZalnoBex = 7,

        /// <summary>
        /// One CSV file of the users, whose previews the destination forms offer; no exporter here
        /// writes it.
        /// </summary>
        SingleFileCsv = 8
    }
}
