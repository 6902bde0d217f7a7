/*
 * Form model for creating a named custom field importer, wrapping the importer's configuration
 * view model.
 */
using BrareTra.RALNOTEC.CustomFieldImportExport;
using System.ComponentModel.DataAnnotations;

namespace BrareTra.RALNOTEC.Web.ViewModels.CustomFieldImportExport
{
    public class CreateImportViewModel
    {
        private string _name;
        private BaseCustomFieldImporterViewModel _importerVM;

        /// <summary>
        /// Fails for a null, empty or whitespace-only name and shows the NameRequiredError text
        /// from the CreateImport resources.
        /// </summary>
        [Required(ErrorMessageResourceType = typeof(BrareTra.RALNOTEC.WebResources.CustomFieldImportExport.CreateImport),
            ErrorMessageResourceName = "NameRequiredError")]
        public string Name { get { return _name; } set { _name = value; } }

        /// <summary>
        /// Delegates to the wrapped importer view model and throws a NullReferenceException while
        /// ImporterViewModel is null.
        /// </summary>
        public PACustomFieldImporterType ImporterType { get { return _importerVM.ImporterType; } }

        public BaseCustomFieldImporterViewModel ImporterViewModel { get { return _importerVM; } set { _importerVM = value; } }
    }
}
