using System.Collections.Generic;
using System.Linq;
using BrareTra.RALNOTEC.Common;

namespace BrareTra.RALNOTEC.ClientServices
{
    /// <summary>
    /// Maps print spooler printers from 
    /// <see cref="RALNOTEC_WINDOWS_PRINTER"/> and <see cref="RALNOTEC_WINDOWS_PRINTER_BASIC"/> objects 
    /// to <see cref="SpoolPrinter"/> and <see cref="SpoolPrinterBasic"/> objects, respectively.
    /// </summary>
    internal class SpoolPrinterMapper
    {
        /// <summary>
        /// Maps the <see cref="RALNOTEC_WINDOWS_PRINTER"/> object to a <see cref="SpoolPrinter"/> object.
        /// </summary>
        /// <param name="apiPrinter">
        /// The <see cref="RALNOTEC_WINDOWS_PRINTER"/> object to map from.
        /// </param>
        /// <returns>
        /// The mapped <see cref="SpoolPrinter"/> object.
        /// </returns>
        public SpoolPrinter MapToModel(RALNOTEC_WINDOWS_PRINTER apiPrinter)
        {
            // The public overload only forwards to the private core mapping, so a null input
            // yields null rather than an exception.
            return MapPrinter(apiPrinter);
        }

        /// <summary>
        /// Maps the <see cref="RALNOTEC_WINDOWS_PRINTER"/> array to a <see cref="SpoolPrinter"/> <see cref="List{T}"/>.
        /// </summary>
        /// <param name="apiPrinters">
        /// The <see cref="RALNOTEC_WINDOWS_PRINTER"/> array to map from.
        /// </param>
        /// <returns>
        /// The mapped <see cref="SpoolPrinter"/> <see cref="List{T}"/>.
        /// </returns>
        public List<SpoolPrinter> MapToModel(RALNOTEC_WINDOWS_PRINTER[] apiPrinters)
        {
            // A null array throws here, but null entries become null items, so the result always
            // has the same length and order as the input.
            return apiPrinters.Select(a => MapToModel(a)).ToList();
        }

        /// <summary>
        /// Maps the <see cref="RALNOTEC_WINDOWS_PRINTER_BASIC"/> object to a <see cref="SpoolPrinterBasic"/> object.
        /// </summary>
        /// <param name="apiPrinter">
        /// The <see cref="RALNOTEC_WINDOWS_PRINTER_BASIC"/> object to map from.
        /// </param>
        /// <returns>
        /// The mapped <see cref="SpoolPrinterBasic"/> object.
        /// </returns>
        public SpoolPrinterBasic MapToModel(RALNOTEC_WINDOWS_PRINTER_BASIC apiPrinter)
        {
            return MapPrinterBasic(apiPrinter);
        }

        /// <summary>
        /// Maps the <see cref="RALNOTEC_WINDOWS_PRINTER_BASIC"/> array to a <see cref="SpoolPrinterBasic"/> <see cref="List{T}"/>.
        /// </summary>
        /// <param name="apiPrinters">
        /// The <see cref="RALNOTEC_WINDOWS_PRINTER_BASIC"/> array to map from.
        /// </param>
        /// <returns>
        /// The mapped <see cref="SpoolPrinterBasic"/> <see cref="List{T}"/>.
        /// </returns>
        public List<SpoolPrinterBasic> MapToModel(RALNOTEC_WINDOWS_PRINTER_BASIC[] apiPrinters)
        {
            // Same rule as the full-printer list: the array must not be null, and null entries are
            // kept as null items.
            return apiPrinters.Select(a => MapToModel(a)).ToList();
        }

        /// <summary>
        /// Executes the core mapping that occurs for <see cref="RALNOTEC_WINDOWS_PRINTER"/> to <see cref="SpoolPrinter"/>
        /// mapping operations.
        /// </summary>
        /// <param name="apiPrinter">
        /// The <see cref="RALNOTEC_WINDOWS_PRINTER"/> to map from.
        /// </param>
        /// <returns>
        /// The mapped <see cref="SpoolPrinter"/>.
        /// </returns>
        private SpoolPrinter MapPrinter(RALNOTEC_WINDOWS_PRINTER apiPrinter)
        {
            // Null maps to null, so callers mapping a single printer must handle a null result.
            if (apiPrinter == null) return null;

            // Fields are copied one by one, so a property added to either type is not carried over
            // until it is added here as well.
            SpoolPrinter modelPrinter = new SpoolPrinter();
            modelPrinter.Attributes = apiPrinter.Attributes;
            modelPrinter.DataType = apiPrinter.DataType;
            modelPrinter.DriverName = apiPrinter.DriverName;
            modelPrinter.HorizontalResolution = apiPrinter.HorizontalResolution;
            modelPrinter.IsDefault = apiPrinter.IsDefault;
            modelPrinter.Jobs = apiPrinter.Jobs;
            modelPrinter.Name = apiPrinter.Name;
            // Paper sizes are assigned by reference, so the model and the source record may share
            // the same collection.
            modelPrinter.PaperSizes = apiPrinter.PaperSizes;
            modelPrinter.PortName = apiPrinter.PortName;
            modelPrinter.PrintProcessor = apiPrinter.PrintProcessor;
            modelPrinter.Priority = apiPrinter.Priority;
            modelPrinter.SeparatorFile = apiPrinter.SeparatorFile;
            modelPrinter.ShareName = apiPrinter.ShareName;
            modelPrinter.Status = apiPrinter.Status;
            modelPrinter.VerticalResolution = apiPrinter.VerticalResolution;

            return modelPrinter;
        }

        /// <summary>
        /// Executes the core mapping that occurs for <see cref="RALNOTEC_WINDOWS_PRINTER_BASIC"/> to 
        /// <see cref="SpoolPrinterBasic"/> mapping operations.
        /// </summary>
        /// <param name="apiPrinter">
        /// The <see cref="RALNOTEC_WINDOWS_PRINTER_BASIC"/> to map from.
        /// </param>
        /// <returns>
        /// The mapped <see cref="SpoolPrinterBasic"/>.
        /// </returns>
        private SpoolPrinterBasic MapPrinterBasic(RALNOTEC_WINDOWS_PRINTER_BASIC apiPrinter)
        {
            if (apiPrinter == null) return null;

            // The basic model carries only attributes, driver, name, default flag and status;
            // every other field stays at its default.
            SpoolPrinterBasic modelPrinter = new SpoolPrinterBasic();
            modelPrinter.Attributes = apiPrinter.Attributes;
            modelPrinter.DriverName = apiPrinter.DriverName;
            modelPrinter.Name = apiPrinter.Name;
            modelPrinter.IsDefault = apiPrinter.IsDefault;
            modelPrinter.Status = apiPrinter.Status;

            return modelPrinter;
        }
    }
}
