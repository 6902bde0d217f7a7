/*
 * Holds the settings shared by custom field importers: whether existing values are overwritten,
 * whether values missing from the import end inactive, and where the import reads from. It also
 * maps a field type to the importer kinds allowed for it, and an importer kind to its allowed
 * source kinds. The file importer reads the two flags when saving each row and casts Source to a
 * file source.
 */
using BrareTra.RALNOTEC.ImportExport;
using BrareTra.RALNOTEC.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BrareTra.RALNOTEC.CustomFieldImportExport
{
    /// <summary>
    /// Provides a base class from which custom field importers can inherit.
    /// </summary>
    public abstract class BaseCustomFieldImporter : BaseCustomFieldImportExportTask
    {
        private Boolean _overrideExisting;
        private Boolean _setMissingInactive;

        private IImportSource _source;
        public abstract PACustomFieldImporterType ImportType { get; }

        #region Properties

        public override Boolean IsSchedulable { get { return true; } }

        /// <summary>
        /// When set, a value whose code already exists under the same parent has its description
        /// replaced from the file. When it is clear, an existing value is only touched if
        /// SetMissingInactive is set.
        /// </summary>
        public Boolean OverrideExisting
        {
            get { return this._overrideExisting; }
            set { this._overrideExisting = value; }
        }
        /// <summary>
        /// When set, every value of the field is marked inactive before the files are read, and
        /// each value found in a row is made active again.
        /// </summary>
        public Boolean SetMissingInactive
        {
            get { return this._setMissingInactive; }
            set { this._setMissingInactive = value; }
        }

        public IImportSource Source
        {
            get { return this._source; }
            set { this._source = value; }
        }
        public override PATaskClass TaskClass { get { return PATaskClass.CustomFieldImport; } }

        #endregion

        #region Methods

        /// <summary>
        /// Each field type yields exactly one importer type: Option and SimpleDropdown map to
        /// GenericCSVFile, Linked maps to ZalnoBexFile, and any other type falls back to
        /// BrareTra5File.
        /// </summary>
        public static List<PACustomFieldImporterType> GetValidImporterTypes(PACustomFieldType type)
        {
            List<PACustomFieldImporterType> types = new List<PACustomFieldImporterType>();

            switch (type)
            {
                case PACustomFieldType.Option:
                case PACustomFieldType.SimpleDropdown:
                    types.Add(PACustomFieldImporterType.GenericCSVFile);
                    break;
                case PACustomFieldType.Linked:
                    types.Add(PACustomFieldImporterType.ZalnoBexFile);
                    break;
                default:
                    types.Add(PACustomFieldImporterType.BrareTra5File);
                    break;
            }

            return types;
        }
        /// <summary>
        /// The three listed importer types all read only from a network folder; any other importer
        /// type gives an empty list.
        /// </summary>
        public static List<PAImportSourceType> GetValidSourceTypes(PACustomFieldImporterType type)
        {
            List<PAImportSourceType> sources = new List<PAImportSourceType>();

            switch (type)
            {
                case PACustomFieldImporterType.BrareTra5File:
                case PACustomFieldImporterType.GenericCSVFile:
                case PACustomFieldImporterType.ZalnoBexFile:
                    sources.Add(PAImportSourceType.NetworkFolder);
                    break;
            }

            return sources;
        }

        #endregion
    }
}
