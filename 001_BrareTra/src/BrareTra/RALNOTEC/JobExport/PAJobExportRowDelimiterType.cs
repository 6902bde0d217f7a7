namespace BrareTra.RALNOTEC.JobExport
{
    public enum PAJobExportRowDelimiterType
    {
        None = 0,
        Custom,
        CarriageReturn,
        //\r
        LineFeed,
        //\n
        CarriageReturnLineFeed
        //\r\n
    }
}
