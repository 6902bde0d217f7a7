namespace BrareTra.RALNOTEC.Web.ViewModels.Printer
{
    /// <summary>
    /// Match rules an administrator sets so that detected print devices are recognised as this
    /// printer.
    /// </summary>
    public class PrinterMatchViewModel
    {
        public int DeviceId { get; set; }
        public string DeviceMatch { get; set; }
        public string HostMatch { get; set; }
        public string PortMatch { get; set; }
        public string ModelMatch { get; set; }
        public bool MatchLocal { get; set; }
        public bool MatchNetwork { get; set; }
        public bool MatchDirectIp { get; set; }

        public int ConnectionTypes { get; set; }
    }
}
