namespace BrareTra.RALNOTEC.Web.ViewModels.Printer
{
    /// <summary>
    /// The printer chooser: the text its search starts with (the printers come from TypeaheadPrinters).
    /// </summary>
    public class SelectPrinterDevicesViewModel
    {
        public string SearchText { get; set; }
    }
}
