/*
 * Base for exporters that write a custom field's values to a CSV file and hand that file to a file
 * destination. ExecuteAsync runs PerformExport on a pool thread. PerformExport loads the field
 * through the custom-field service, writes rows through the subclass's Write into the task's
 * working folder, and returns the file path as the deliverable. If delivery then fails, the result
 * becomes a failure.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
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

        public BaseCustomFieldFileExporter()
        {
            // This constructor builds the default service; the other one lets a caller supply its
            // own.
            _customFieldService = new CustomFieldService();
        }

        public BaseCustomFieldFileExporter(ICustomFieldService customFieldService)
        {
            _customFieldService = customFieldService;
        }

        public IFileExportDestination DeliverTo
        {
            get { return Destination as IFileExportDestination; }
        }

        protected virtual string OutputFilename
        {
            get
            {
                // Built on first read and then reused, so later reads return the same name. For
                // example, TaskId 42 gives "42.csv".
                return _fileName ?? (_fileName = String.Format("{0}.csv", TaskId));
            }
        }

        /// <summary>
        /// Writes the file on a worker thread, then the destination delivers it.
        /// </summary>
        public override async Task<PATaskResult> ExecuteAsync(IPATaskConcierge concierge)
        {
            var results = await Task.Factory.StartNew(() => PerformExport(concierge)).ConfigureAwait(false);
            // Delivery runs whatever state the export left, so a failed result is also passed to
            // the destination.
            var delivered = await DeliverTo.DeliverAsync(results, concierge).ConfigureAwait(false);
            if (!delivered.Success)
            {
                // A delivery failure overrides an otherwise successful export, and the delivery
                // result's text replaces the message.
                results.State = PATaskResultState.Failed;
                results.Message = delivered.ToString();
            }
            return results;
        }

        /// <summary>
        /// Writes every value of the field, each value's child values after it, into the task's working folder;
        /// a linked field's second field, its values under each value of the first field.
        /// </summary>
        public ExportFileResult PerformExport(IPATaskConcierge concierge)
        {
            var results = new ExportFileResult();
            var field = _customFieldService.GetField(FieldId);
            // A missing field fails the task before any file is created.
            if (field == null)
            {
                results.State = PATaskResultState.Failed;
                results.Message = String.Format("Custom field {0} does not exist.", FieldId);
                return results;
            }

            string outputFile = Path.Combine(concierge.WorkingPath, OutputFilename);
            // StreamWriter replaces any existing file of the same name in the working folder.
            using (var writer = new StreamWriter(outputFile))
            {
                // Parent id 0 selects top-level values. Each top-level value's children follow
                // right after it, written with that value as their parent.
                foreach (var value in _customFieldService.GetFieldValues(field.FieldId, 0))
                {
                    Write(writer, field, value);
                    foreach (var child in _customFieldService.GetFieldValues(field.FieldId, value.ValueId))
                        Write(writer, field, child, value);
                }
                // LinkParentId 0 means there is no linked field, so an empty list skips this pass.
                // Otherwise each top-level value of the linked field is paired with this field's
                // values stored under it.
                foreach (var parent in field.LinkParentId == 0 ? new List<CustomFieldValue>() : _customFieldService.GetFieldValues(field.LinkParentId, 0))
                    foreach (var value in _customFieldService.GetFieldValues(field.FieldId, parent.ValueId))
                        Write(writer, field, value, parent);
            }

            concierge.Logger.Event("Finished exporting custom field values.");
            // The single CSV path is the only deliverable reported.
            results.Deliverables = new List<string> { outputFile };
            results.State = PATaskResultState.Success;
            return results;
        }

        public void Cleanup()
        {
        }

        /// <summary>
        /// Subclasses format one row per call; parentValue is null for top-level values.
        /// </summary>
        protected abstract void Write(StreamWriter writer, CustomField field, CustomFieldValue value, CustomFieldValue parentValue = null);
    }
}
