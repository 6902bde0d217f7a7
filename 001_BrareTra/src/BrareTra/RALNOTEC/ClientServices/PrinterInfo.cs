namespace BrareTra.RALNOTEC.ClientServices
{
    /// <summary>
    /// A spool printer's state as the spooler reads it afresh (SpoolPrinterWebApiService.UpdateAsync):
    /// its name, whether it is installed (IsActive) and can print (Enabled), and its status flags.
    /// </summary>
    public class PrinterInfo
    {
        public string Name { get; set; }
        public bool IsActive { get; set; }
        public bool Enabled { get; set; }
        public int Status { get; set; }

        /// <summary>Whether this is the state of the printer of that queue name.</summary>
        public bool QueueExists(string name)
        {
            return !string.IsNullOrEmpty(Name) && string.Equals(Name, name, System.StringComparison.OrdinalIgnoreCase);
        }
    }

    public static class SpoolPrinterStatusExtensions
    {
        /// <summary>The spooler's status flags as the queue screen shows them.</summary>
        public static SpoolPrinterStatus ToSpoolPrinterStatus(this int status)
        {
            return (SpoolPrinterStatus)status;
        }
    }
}
