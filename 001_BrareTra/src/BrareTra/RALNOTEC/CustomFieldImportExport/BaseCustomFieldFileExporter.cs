using System;
using System.IO;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Tasks;
using BrareTra.RALNOTEC.ImportExport;

namespace BrareTra.RALNOTEC.CustomFieldImportExport
{
    public abstract class BaseCustomFieldFileExporter : BaseCustomFieldExporter, IFileExporter
    {
        protected ICustomFieldService _customFieldService;
        private string _fileName;

        /// <summary>
        /// Builds its own service, so no injected one is used.
        /// </summary>
        public BaseCustomFieldFileExporter()
        {
            _customFieldService = new CustomFieldService();
        }

        public BaseCustomFieldFileExporter(ICustomFieldService customFieldService)
        {
            _customFieldService = customFieldService;
        }

        /// <summary>
        /// Null when Destination is unset or is not a file destination.
        /// </summary>
        public IFileExportDestination DeliverTo
        {
            get { return Destination as IFileExportDestination; }
        }

        /// <summary>
        /// Named once from the task config id and cached, e.g. id 42 gives "42.csv"; later config
        /// changes keep the first name.
        /// </summary>
        protected virtual string OutputFilename
        {
            get
            {
                return _fileName ?? (_fileName = String.Format("{0}.csv", taskConfig.Id));
            }
        }

        /// <summary>
        /// parentValue stays null unless a subclass passes the enclosing value.
        /// </summary>
        protected abstract void Write(StreamWriter writer, CustomField field, CustomFieldValue value, CustomFieldValue parentValue = null);
    }
}
