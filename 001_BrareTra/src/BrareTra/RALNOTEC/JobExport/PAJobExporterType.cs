/*
 * Job export file formats: delimited strings, fixed width or XML.
 */
namespace BrareTra.RALNOTEC.JobExport
{
    public enum PAJobExporterType
    {
        StringDelimited = 0,
        FixedWidth,
        Xml
    }
}
