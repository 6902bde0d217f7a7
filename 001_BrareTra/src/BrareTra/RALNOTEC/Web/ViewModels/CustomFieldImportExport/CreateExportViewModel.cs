/*
 * Form model for creating a named custom field exporter, pairing the required name with the
 * exporter's configuration view model.
 */
using BrareTra.RALNOTEC.CustomFieldImportExport;
using System.ComponentModel.DataAnnotations;

namespace BrareTra.RALNOTEC.Web.ViewModels.CustomFieldImportExport
{
    public class CreateExportViewModel
    {
        private string _name;
        private BaseCustomFieldExporterViewModel _exporterVM;

        /// <summary>
        /// Reads through to the exporter view model, so it throws a NullReferenceException until
        /// ExporterViewModel is set.
        /// </summary>
        public RALNOTEC.CustomFieldImportExport.PACustomFieldExporterType ExporterType { get { return _exporterVM.ExporterType; } }

        public BaseCustomFieldExporterViewModel ExporterViewModel { get { return _exporterVM; } set { _exporterVM = value; } }

        [Required(ErrorMessageResourceType = typeof(BrareTra.RALNOTEC.WebResources.CustomFieldImportExport.CreateExport),
            ErrorMessageResourceName = "NameRequiredError")]
        public string Name { get { return _name; } set { _name = value; } }
    }
}
