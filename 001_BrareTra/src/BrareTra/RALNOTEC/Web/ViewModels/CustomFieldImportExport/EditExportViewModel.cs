/*
 * Holds an export's edit form state: the shared settings, plus a nested view model for the
 * exporter type's own settings.
 */
using System.ComponentModel.DataAnnotations;
using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.CustomFieldImportExport;
using BrareTra.RALNOTEC.CustomFieldImportExport.DTO;

namespace BrareTra.RALNOTEC.Web.ViewModels.CustomFieldImportExport
{
    
    public class EditExportViewModel
    {
        /// <summary>
        /// This has no storage of its own and reads through ExporterViewModel, so ExporterViewModel
        /// must be set before it is read.
        /// </summary>
        public PACustomFieldExporterType ExporterType => ExporterViewModel.ExporterType;

        public BaseCustomFieldExporterViewModel ExporterViewModel { get; set; }

        public int ExportId { get; set; }

        /// <summary>
        /// An empty Name fails validation, with the message taken from the EditExport resources.
        /// </summary>
        [Required(ErrorMessageResourceType = typeof(WebResources.CustomFieldImportExport.EditExport), ErrorMessageResourceName = "NameMissingError")]
        public string Name { get; set; }

        /// <summary>
        /// All three flags start as true on a new model until a mapper overwrites them.
        /// </summary>
        public bool SendEmailNotification { get; set; } = true;
        
        public bool ConfirmationRequired { get; set; } = true;
        
        public bool IsSchedulable { get; set; } = true;
    }
}
