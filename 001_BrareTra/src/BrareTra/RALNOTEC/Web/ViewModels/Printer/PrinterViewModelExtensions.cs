using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.DataLayer;

namespace BrareTra.RALNOTEC.Web.ViewModels.Printer
{
    /// <summary>
    /// The printers screen's mapping of a printer to its forms, and the save of its connection
    /// settings form (PrinterController).
    /// </summary>
    public static class PrinterViewModelExtensions
    {
        /// <summary>The printer's fields as the form's view model names them (the *Mapper maps).</summary>
        public static TViewModel MapToViewModel<TViewModel>(this Models.Printer printer)
        {
            return SafeMapper.Map<Models.Printer, TViewModel>(printer);
        }

        /// <summary>
        /// The printer (a new one for null) takes the create form's name, its print (cost) profile,
        /// then its connection settings as the connection settings form maps them.
        /// </summary>
        public static Models.Printer UpdateModel(this CreateViewModel toCreate, Models.Printer printer)
        {
            printer = SafeMapper.Map(toCreate, printer ?? new Models.Printer());
            printer.PrintProfileId = toCreate.PrinterProfileId;
            SafeMapper.Map(toCreate.ConnectionSettings, printer);
            return printer;
        }

        /// <summary>The printer takes the form's connection settings and is saved; the printer is returned.</summary>
        public static Models.Printer UpdateConnectionSettings(this IPrinterService printerService, Models.Printer printer, ConnectionSettingsViewModel toUpdate)
        {
            SafeMapper.Map(toUpdate, printer);
            printerService.Update(printer);
            return printer;
        }
    }
}
