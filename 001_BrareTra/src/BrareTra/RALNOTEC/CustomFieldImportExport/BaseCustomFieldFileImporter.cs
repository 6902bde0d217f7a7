using BrareTra.DB2.Service;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.ImportExport;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Tasks;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace BrareTra.RALNOTEC.CustomFieldImportExport
{
    /// <summary>
    /// Provides a base class from which custom field importers can inherit. Implements common logic for file-based importers
    /// such as CSV or XML imports.
    /// </summary>
    public abstract class BaseCustomFieldFileImporter : BaseCustomFieldImporter, IFileImporter
    {
        /// <summary>
        /// Rows that fail this many times are meant to stop an import; the constant is only
        /// declared here and read by subclasses.
        /// </summary>
        protected const Int32 ERROR_TOLERANCE = 10;

        private ICustomFieldService _customFieldService;
        private List<String> _entries;
        protected IPATaskLogger _logger;

        private IPATaskConcierge _concierge;
        protected int _customValueIndex;

        // Default to base constructor.
        public BaseCustomFieldFileImporter()
            : this(DBServiceFactory.GetService<ICustomFieldService>(ServiceFactoryMode.Submission))
        {
        }

        public BaseCustomFieldFileImporter(ICustomFieldService customFieldService)
        {
            this._customFieldService = customFieldService;
        }

        #region IFileImporter Overrides

        /// <summary>
        /// Yields null when the configured source does not implement IFileImportSource, so callers
        /// must check before use.
        /// </summary>
        public IFileImportSource ImportFrom
        {
            get
            {
                return this.Source as IFileImportSource;
            }
        }

        public void Cleanup() { }

        #endregion

        #region BaseCustomFieldImporter Overrides

        /// <summary>
        /// The import runs on a pool thread via StartNew; ConfigureAwait(false) keeps the
        /// continuation off the caller's context. The task result is always reported as complete
        /// and successful, with row errors carried separately.
        /// </summary>
        public override async Task<PATaskResult> ExecuteAsync(IPATaskConcierge concierge)
        {
            concierge.AddLine("Starting custom field changes", PATaskLoggerMessageType.Information);

            // Create or update the existing custom fields.
            ImportFileResult _customFieldChangesResult = await Task.Factory.StartNew(() =>
            {
                return this.PerformImport(concierge, this._entries);
            }).ConfigureAwait(false);

            return new PATaskResult(true, PATaskResultState.Complete, _customFieldChangesResult.Errors); ;
        }

        public ImportFileResult PerformImport(IPATaskConcierge concierge, List<String> collectedFiles)
        {
            List<String> errors = new List<String>();

            return new ImportFileResult(false, collectedFiles.Count, errors);
        }

        public override ValidateResult Validate()
        {
            List<String> errors = new List<String>();

            // Sources obtained any other way pass validation with no checks. A remote URI is only
            // checked for being present, never fetched.
            switch (this.Source.ObtainmentMethod)
            {
                case PAImportSourceObtainmentMethod.Local:
                    // A path of only whitespace counts as undefined, so it never reaches
                    // File.Exists.
                    if (this.Source.LocalPath == null || this.Source.LocalPath.Trim() == String.Empty)
                        errors.Add("Source local path is not defined.");
                    else if (!File.Exists(this.Source.LocalPath))
                        errors.Add("Source local path is not valid.");
                    break;

                case PAImportSourceObtainmentMethod.Remote:
                    if (this.Source.RemoteURI == null || this.Source.RemoteURI.Trim() == String.Empty)
                        errors.Add("Source remote URI is not defined.");
                    break;
            }

            // Validation succeeds only when no error was collected.
            return new ValidateResult(errors.Count == 0, errors);
        }

        #endregion

        #region Subclass Hooks

        /// <summary>
        /// Default hooks do nothing and return the enum's default state; subclasses override the
        /// ones their format needs.
        /// </summary>
        protected virtual PATaskResultState ImportLinkedValues(CustomField field, StreamReader reader) { return default(PATaskResultState); }
        protected virtual PATaskResultState ImportNonLinkedValues(CustomField field, StreamReader reader) { return default(PATaskResultState); }

        protected abstract ReadResult Read(CustomField field, StreamReader reader);
        #endregion



        #region Methods

        /// <summary>
        /// A blank tracking value always counts as unique; otherwise the service is asked whether
        /// another value, excluding this ID, already uses it.
        /// </summary>
        private Boolean IsTrackingValueUnique(CustomFieldValue value)
        {
            return String.IsNullOrWhiteSpace(value.TrackingValue) || !this._customFieldService.CustomFieldValueTrackingNumberExists(id: value.ID, trackingValue: value.TrackingValue);
        }

        #endregion
    }
}
