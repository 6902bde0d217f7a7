/*
 * Kinds of job export column: default, fixed width or dummy.
 */
namespace BrareTra.RALNOTEC.JobExport
{
    public enum PAJobExportColumnType
    {
        Default,
        FixedWidth,
        Dummy
    }
}
