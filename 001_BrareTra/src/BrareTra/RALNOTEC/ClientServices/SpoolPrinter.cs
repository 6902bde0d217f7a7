namespace BrareTra.RALNOTEC.ClientServices
{
    /// <summary>
    /// A printer installed in a print server's spooler, as the spool printer client returns it: the
    /// fields of the spooler's printer record (RALNOTEC_WINDOWS_PRINTER) that the queue screen shows.
    /// </summary>
    public class SpoolPrinter
    {
        public string Name { get; set; }
        public string Host { get; set; }
        public string Port { get; set; }
        public string Location { get; set; }
        public string Model { get; set; }
        public string ShareName { get; set; }
        public string Driver { get; set; }
        public string LocalName { get; set; }
        public string UNC { get; set; }
        public bool IsRemoteConnection { get; set; }
        public SpoolPrinterStatus Status { get; set; }
        public int NumJobs { get; set; }
        public string IPAddress { get; set; }
    }
}
