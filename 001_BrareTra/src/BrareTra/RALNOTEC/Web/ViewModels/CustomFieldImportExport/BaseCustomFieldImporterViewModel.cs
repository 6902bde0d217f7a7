/*
 * Holds the shared form state for configuring a custom field importer: the target field's id,
 * name, type and pickable list, plus the view model of the source its files come from. Derived
 * classes supply the importer type, and callers fill the lists of valid types.
 */
using BrareTra.RALNOTEC.CustomFieldImportExport;
using BrareTra.RALNOTEC.ImportExport;
using BrareTra.RALNOTEC.Models;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using BrareTra.RALNOTEC.Web.ViewModels.CustomField;
using BrareTra.RALNOTEC.Web.ViewModels.ImportExport;

namespace BrareTra.RALNOTEC.Web.ViewModels.CustomFieldImportExport
{
    public abstract class BaseCustomFieldImporterViewModel
    {
        private int _fieldId;
        private List<CustomField.ListItemViewModel> _fieldList;
        private string _fieldName;
        private PACustomFieldType _fieldType;
        private BaseImportSourceViewModel _sourceModel;

        public int FieldId { get { return _fieldId; } set { _fieldId = value; } }

        public List<CustomField.ListItemViewModel> FieldList { get { return _fieldList; } set { _fieldList = value; } }

        public string FieldName { get { return _fieldName; } set { _fieldName = value; } }

        public RALNOTEC.Models.PACustomFieldType FieldType { get { return _fieldType; } set { _fieldType = value; } }

        public BaseImportSourceViewModel SourceModel { get { return _sourceModel; } set { _sourceModel = value; } }

        /// <summary>
        /// The field the importer fills, as the configuration form shows it.
        /// </summary>
        public CustomField.ListItemViewModel PACustomField { get; set; }

        public PAImportSourceType SourceType { get; }

        /// <summary>
        /// Each concrete importer view model reports its own fixed kind here, and
        /// CreateImportViewModel exposes it as its ImporterType.
        /// </summary>
        public abstract PACustomFieldImporterType ImporterType { get; }

        /// <summary>
        /// Created empty for every instance and read-only, so callers add entries rather than
        /// replace the list; ValidSourceTypes works the same way.
        /// </summary>
        public List<PACustomFieldImporterType> ValidImporterTypes { get; } = new List<PACustomFieldImporterType>();

        public List<PAImportSourceType> ValidSourceTypes { get; } = new List<PAImportSourceType>();
    }
}
