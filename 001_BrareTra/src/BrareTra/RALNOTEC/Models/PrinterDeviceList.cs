using System.Collections.Generic;

namespace BrareTra.RALNOTEC.Models
{
    /// <summary>
    /// A page of printers as the printer chooser lists them (IPrinterService.List), with the count of all found.
    /// </summary>
    public class PrinterDeviceList
    {
        public List<PrinterDeviceListItem> Items { get; set; }
        public int TotalCount { get; set; }
    }

    /// <summary>
    /// A printer with the device it prints on: its network address and port, make and model.
    /// </summary>
    public class PrinterDeviceListItem
    {
        public Printer Printer { get; set; }
        public string PrinterName { get; set; }
        public string PrinterDescription { get; set; }
        public int DevicePortNumber { get; set; }
        public PrintDevice Device { get; set; }
    }

    /// <summary>
    /// The device behind a printer; a device found through WSD is named by its WSD alias.
    /// </summary>
    public class PrintDevice
    {
        public string IPv4Address { get; set; }
        public string MakeAndModel { get; set; }
        public string FirmwareVersion { get; set; }
        public int DeviceClassId { get; set; }
        public int SupplementalDeviceClassID { get; set; }
        public string WSDAlias { get; set; }
    }

    public enum PrinterDeviceType
    {
        Standard,
        WSD
    }
}

namespace BrareTra.RALNOTEC.BusinessLogic
{
    public enum PrintDeviceClass
    {
        Printer = 1
    }
}
