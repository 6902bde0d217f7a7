/*
 * Exporter and importer format enums with explicit values, which stay fixed when members are added
 * or reordered.
 */
namespace BrareTra.RALNOTEC.CustomFieldImportExport
{
    public enum PACustomFieldExporterType
    {
        ZalnoBexFile = 0,
    }

    public enum PACustomFieldImporterType
    {
        BrareTra4File = 0,
        BrareTra5File = 1,
        LanneTiaFile = 2,
        ZalnoBexFile = 3,
        GenericCSVFile = 4,
    }
}
