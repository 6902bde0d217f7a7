/*
 * Row endings for a job export; each member's PADecode attribute holds its characters, empty for
 * None and Custom.
 */
namespace BrareTra.RALNOTEC.JobExport
{
    public enum PAJobExportRowDelimiterType
    {
        [PADecode("")]
        None = 0,
        [PADecode("")]
        Custom,
        [PADecode("\r")]
        CarriageReturn,
        //\r
        [PADecode("\n")]
        LineFeed,
        //\n
        [PADecode("\r\n")]
        CarriageReturnLineFeed
        //\r\n
    }
}
