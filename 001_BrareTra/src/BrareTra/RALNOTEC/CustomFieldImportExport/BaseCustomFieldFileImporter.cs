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

        protected ICustomFieldService _customFieldService;
        private List<String> _entries;
        protected IPATaskLogger _logger;

        private IPATaskConcierge _concierge;
        protected int _customValueIndex;
        protected List<String> _errors = new List<String>();
        protected Int32 CurrentRow;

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
        /// continuation off the caller's context. The task result is the import's own: failed when the
        /// files can't be collected or the field is missing, else complete, with the row errors carried in it.
        /// </summary>
        public override async Task<PATaskResult> ExecuteAsync(IPATaskConcierge concierge)
        {
            concierge.AddLine("Starting custom field changes", PATaskLoggerMessageType.Information);

            // The files are collected from the import source first.
            var collected = await this.ImportFrom.CollectAsync(concierge).ConfigureAwait(false);
            if (!collected.Success)
                return new PATaskResult { State = PATaskResultState.Failed, Message = collected.ToString() };
            this._entries = collected.CollectedFiles;

            // Create or update the existing custom fields.
            ImportFileResult _customFieldChangesResult = await Task.Factory.StartNew(() =>
            {
                return this.PerformImport(concierge, this._entries);
            }).ConfigureAwait(false);

            return _customFieldChangesResult;
        }

        public ImportFileResult PerformImport(IPATaskConcierge concierge, List<String> collectedFiles)
        {
            List<String> errors = new List<String>();
            this._errors = errors;
            this._concierge = concierge;
            this._logger = concierge.Logger;
            CustomField field = this._customFieldService.GetField(this.FieldId);
            if (field == null)
                return new ImportFileResult { State = PATaskResultState.Failed, Message = String.Format("Custom field {0} does not exist.", this.FieldId) };

            // Values the files leave out end inactive.
            if (this.SetMissingInactive)
                this._customFieldService.SetAllValuesInactive(field.FieldId, this.DisplayName);

            foreach (String file in collectedFiles)
            {
                this._logger.AddLine("Importing custom field values from " + file);
                this.CurrentRow = 0;
                using (StreamReader reader = new StreamReader(file))
                {
                    if (field.FieldType == PACustomFieldType.Linked)
                        this.ImportLinkedValues(field, reader);
                    else
                        this.ImportNonLinkedValues(field, reader);
                }
            }

            return new ImportFileResult
            {
                FilesProcessed = collectedFiles.Count,
                Errors = this._errors.Count,
                State = PATaskResultState.Success,
                Message = String.Join(Environment.NewLine, this._errors)
            };
        }

        public override ValidateResult Validate()
        {
            // The file source checks its own folder.
            if (this.ImportFrom != null)
                return this.ImportFrom.Validate();

            ValidateResult result = new ValidateResult();
            result.AddError("Source is not a file source.", "Source");
            return result;
        }

        #endregion

        #region Subclass Hooks

        /// <summary>
        /// A linked row is read as a child value, or as a parent value when it has no child, so
        /// both kinds are stored the same way.
        /// </summary>
        protected virtual PATaskResultState ImportLinkedValues(CustomField field, StreamReader reader) { return this.ImportNonLinkedValues(field, reader); }

        /// <summary>
        /// Reads row by row to the end of the file: a new code is created, an existing one is
        /// updated when OverrideExisting is set (or made active again after SetMissingInactive).
        /// </summary>
        protected virtual PATaskResultState ImportNonLinkedValues(CustomField field, StreamReader reader)
        {
            Int32 errorsBefore = this._errors.Count;
            while (true)
            {
                this.CurrentRow++;
                ReadResult read = this.Read(field, reader);
                if (read == null)
                    return PATaskResultState.Failed;
                if (read.CustomFieldValue != null)
                    this.Save(read.CustomFieldValue);
                else if (!read.Success && !read.EndOfFile)
                    this._errors.Add("Line " + this.CurrentRow + " could not be read.");
                if (read.EndOfFile)
                    break;
            }
            return this._errors.Count == errorsBefore ? PATaskResultState.Success : PATaskResultState.SuccessWithErrors;
        }

        private void Save(CustomFieldValue value)
        {
            ValidateResult result = null;
            if (this.IsTrackingValueUnique(value))
            {
                value.IsActive = true;
                value.UserModified = this.DisplayName;
                result = this._customFieldService.CreateFieldValue(value);
            }
            else if (this.OverrideExisting || this.SetMissingInactive)
            {
                CustomFieldValue existing = this._customFieldService.GetFieldValue(value.FieldId, value.ParentValueId, value.Code);
                if (this.OverrideExisting)
                    existing.Description = value.Description;
                existing.IsActive = true;
                existing.UserModified = this.DisplayName;
                result = this._customFieldService.UpdateFieldValue(existing);
            }

            if (result != null && !result.Success)
                this._errors.Add("Line " + this.CurrentRow + ": " + result.ToString());
        }

        protected abstract ReadResult Read(CustomField field, StreamReader reader);
        #endregion



        #region Methods

        /// <summary>
        /// A blank code always counts as unique; otherwise the service is asked whether another
        /// value of the field under the same parent already uses it.
        /// </summary>
        private Boolean IsTrackingValueUnique(CustomFieldValue value)
        {
            return String.IsNullOrWhiteSpace(value.Code) || this._customFieldService.GetFieldValue(value.FieldId, value.ParentValueId, value.Code) == null;
        }

        #endregion
    }
}
