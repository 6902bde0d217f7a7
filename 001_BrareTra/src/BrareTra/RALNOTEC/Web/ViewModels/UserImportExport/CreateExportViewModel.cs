/*
 * Carries the create-export form: the task id, a required name, the exporter kind and that
 * exporter's own view model.
 */
using System.ComponentModel.DataAnnotations;
using BrareTra.RALNOTEC.UserImportExport;
using BrareTra.RALNOTEC.WebResources.UserImportExport;
using BrareTra.RALNOTEC.WebResources.ImportExport;

namespace BrareTra.RALNOTEC.Web.ViewModels.UserImportExport
{
    public class CreateExportViewModel
    {
        public int TaskId { get; set; }

        /// <summary>
        /// Validation fails on a missing name, with the NameRequired text from the ImportExport
        /// Common resource.
        /// </summary>
        [Required(ErrorMessageResourceName = "NameRequired", ErrorMessageResourceType = typeof(WebResources.ImportExport.Common))]
        public string Name { get; set; }
        public PAUserExporterTypes ExporterType { get; set; }
        public BaseUserExporterViewModel ExporterViewModel { get; set; }
    }
}
