/*
 * Holds what the printer edit form shows and posts back: name and chosen profile, device flags,
 * location and model, sheet and impression counters, and nested view models for logical printers,
 * connection settings and matching. Validation comes from the Required and RangeWithType
 * attributes, whose error messages are read from the shared printer resources. PrinterProfiles
 * holds drop-down items, while PrinterProfileId holds a single id.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Web.Mvc;
using BrareTra.RALNOTEC.Models;
using BrareTra.Web.Infrastructure;

namespace BrareTra.RALNOTEC.Web.ViewModels.Printer
{
    public class EditViewModel
    {
        /// <summary>
        /// Leaves every list and nested view model null, so PrinterProfiles, LogicalPrinters,
        /// ConnectionSettings and PrinterMatch must be assigned before anything reads them.
        /// </summary>
        public EditViewModel()
        {

        }

        /// <summary>
        /// Validation fails when Name is missing, reporting the NameMissingError resource text.
        /// </summary>
        [Required(ErrorMessageResourceType = typeof (WebResources.Printer.Shared), ErrorMessageResourceName = "NameMissingError")]
        public string Name { get; set; }
        public int PrinterProfileId { get; set; }
        public List<SelectListItem> PrinterProfiles { get; set; }
        
        public string AccountNo { get; set; }
        public bool AdvancedMatching { get; set; }
        public bool AlwaysPopEarly { get; set; }
        public int BehaviorFlags { get; set; }
        public string AssetNumber { get; set; }
        public bool ColorDevice { get; set; }
        public bool EnhancedColorDetection { get; set; }
        public DateTime DateModified { get; set; }
        public int DeviceId { get; set; }
        public bool DuplexDevice { get; set; }

        public bool ManuallyCreatedPrinter { get; set; }
        public string Location { get; set; }
        public string ManufacturerModel { get; set; }

        public string PrinterProfileName { get; set; }

        public PAPrintDeviceType PrinterType { get; set; }

        /// <summary>
        /// Each counter is limited to the range 0 to int.MaxValue, so a negative count fails
        /// validation.
        /// </summary>
        [RangeWithType(0, int.MaxValue, true, false, ErrorMessageResourceType = typeof(WebResources.Printer.Shared), ErrorMessageResourceName="BWTotalInvalidError")]
        public int SheetCountBW { get; set; }

        [RangeWithType(0, int.MaxValue, true, false, ErrorMessageResourceType = typeof(WebResources.Printer.Shared), ErrorMessageResourceName = "ColorTotalInvalidError")]
        public int SheetCountColor { get; set; }

        /// <summary>
        /// Uses the same BWTotalInvalidError text as SheetCountBW, so a bad sheet total and a bad
        /// impression total show the same message.
        /// </summary>
        [RangeWithType(0, int.MaxValue, true, false, ErrorMessageResourceType = typeof(WebResources.Printer.Shared), ErrorMessageResourceName = "BWTotalInvalidError")]
        public int ImpressionCountBW { get; set; }

        [RangeWithType(0, int.MaxValue, true, false, ErrorMessageResourceType = typeof(WebResources.Printer.Shared), ErrorMessageResourceName = "ColorTotalInvalidError")]
        public int ImpressionCountColor { get; set; }

        public string UserModified { get; set; }

        public List<LogicalPrinterViewModel> LogicalPrinters { get; set; }
        public ConnectionSettingsViewModel ConnectionSettings { get; set; }

        /// <summary>
        /// Its UpdateModel copies the posted match rules onto the stored printer.
        /// </summary>
        public PrinterMatchViewModel PrinterMatch { get; set; }
    }
}
