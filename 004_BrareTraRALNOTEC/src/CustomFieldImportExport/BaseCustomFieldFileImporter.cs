/*
 * Reads a zip of custom field tables from the import source and passes each matching entry to a
 * linked or non-linked import routine. ExecuteAsync keeps the concierge, runs PerformImport on a
 * worker task, and logs the elapsed time before wrapping the result. PerformImport makes its
 * ImportFileResult the concierge's StartResult and takes the logger from the concierge. It then
 * pairs every table in the field's store info with archive entries of the same name, reading each
 * header line into _columns before the routine consumes the remaining rows. Per-entry states go
 * into a CollectionResult that the zip result completes with.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

using BrareTra.RALNOTEC.Caching;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.ImportExport;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Repositories;
using BrareTra.RALNOTEC.Tasks;

namespace BrareTra.RALNOTEC.CustomFieldImportExport
{
    /// <summary>
    /// Task for importing a zip file of custom field values.
    /// </summary>
    public abstract class BaseCustomFieldFileImporter : BaseCustomFieldImporter, IFileImporter
    {
        protected const int ERROR_TOLERANCE = 10;

        #region Variables

        private ICustomFieldService _customFieldService;
        /// <summary>
        /// Holds the header fields split on commas. For example,
        /// "id,value,isdel,createddate,numbervalue" gives five names. It is replaced for each
        /// matching entry.
        /// </summary>
        private List<string> _columns;
        /// <summary>
        /// This is assigned in PerformImport from concierge.Logger, so the timing log in
        /// ExecuteAsync depends on PerformImport having run first.
        /// </summary>
        protected IPATaskLogger _logger;
        private IPATaskConcierge _concierge;

        #endregion

        #region Properties

        public IFileImportSource ImportFrom
        {
            get
            {
                return _fileImportSource;
            }
        }

        protected int _customValueIndex = 0;

        #endregion

        #region Public Methods

        /// <summary>
        /// Does nothing, so the imported zip stays where it is.
        /// </summary>
        public void Cleanup()
        {
            
        }

        #endregion

        public BaseCustomFieldFileImporter()
            : this(new CustomFieldService())
        {

        }

        public BaseCustomFieldFileImporter(ICustomFieldService customFieldService)
            : base()
        {
            _customFieldService = customFieldService;
        }

        /// <summary>
        /// Performs the main body of the task.
        /// </summary>
        public override async Task<PATaskResult> ExecuteAsync(IPATaskConcierge concierge)
        {
            var timer = new System.Diagnostics.Stopwatch();
            timer.Start();
            _concierge = concierge;
            var importResult = await Task.Factory.StartNew(() => PerformImport(concierge, new List<string>())).ConfigureAwait(false);
            // This is logged after the await, so the time covers the whole PerformImport run.
            _logger.Log(PALoggingConstants.CustomFieldImport_ImportFile_Time, timer.SecondsFloatFormatted(), concierge.StartResult.BatchId, PALoggingLevel.Information);
            timer.Stop();
            var exportFinalResult = new CustomFieldImportFinalResult((ImportFileResult)importResult);
            return exportFinalResult;
        }

        public ImportFileResult PerformImport(IPATaskConcierge concierge, List<string> collectedFiles)
        {
            // The batch id is read from the current StartResult before it is replaced, so the new
            // result keeps the same batch.
            var zipResult = new ImportFileResult(PATaskType.ImportCustomField, _fileImportSource.File.FilePath, concierge.StartResult.BatchId,
                PATaskResultStatus.Processing);
            concierge.StartResult = zipResult;
            _source = "Custom Field Importer";
            var logBatchId = concierge.StartResult.BatchId;
            // The logger must be set before the validation branch below logs through it.
            this._logger = concierge.Logger;

            if (_validation.HasErrors())
            {
                foreach (var item in _validation.Errors)
                {
                    _logger.Log(item, logBatchId);
                }
                zipResult.SetResultState(PATaskResultState.ValidationFailed, _validation.ToString());
                return zipResult;
            }

            // The path is read after StartResult was replaced, so it comes from zipResult.
            var fileResult = new CollectionResult(PATaskType.ImportCustomField,
                concierge.StartResult.File.FilePath, concierge.StartResult.BatchId, PATaskResultStatus.Processing, _taskConfig);

            // FileMode.Open throws if the file is missing, and nothing here catches it.
            using (var fs = File.Open(concierge.StartResult.File.FilePath, FileMode.Open))
            using (var stream = new System.IO.Compression.ZipArchive(fs, System.IO.Compression.ZipArchiveMode.Read))
            {
                var fieldStoreInfo = _customFieldService.BuildInfo(_field);
                var totalRecords = 0;
                foreach (var table in fieldStoreInfo.Tables)
                {
                    foreach (var entry in stream.Entries)
                    {
                        // Both names are lowered, so a table file named "Values.csv" matches an
                        // entry named "values.csv". Every table scans all entries.
                        if (entry.Name.ToLower().Equals(Path.GetFileName(table.Value.TableName.ToLower())))
                        {
                            using (var entryStream = entry.Open())
                            using (var reader = new StreamReader(entryStream))
                            {
                                // The first line is taken as the header, so the import routines
                                // read only data rows.
                                this._columns = reader.ReadLine().Split(',').ToList();
                                PATaskResultState readState = PATaskResultState.Success;
                                var stopwatch = new System.Diagnostics.Stopwatch();
                                stopwatch.Start();
                                if (_field.IsLinked)
                                {
                                    readState = ImportLinkedValues(_field, reader);
                                }
                                else
                                {
                                    readState = ImportNonLinkedValues(_field, reader);
                                }
                                stopwatch.Stop();
                                _logger.Log(table.Value.TableName + " " + stopwatch.SecondsFloatFormatted(), logBatchId, PALoggingLevel.Information);
                                // Adds _validResults as it stands after the routine, so the total
                                // depends on how each routine sets that count.
                                totalRecords += _validResults;
                                fileResult.SetResultState(readState);
                            }
                        }
                    }
                    // This sits inside the table loop, so the running total is logged once per
                    // table.
                    _logger.Log("{0} total records imported.", totalRecords, logBatchId, PALoggingLevel.Information);
                }
            }
            concierge.UpdateStatusMessage(string.Format(BrareTra.RALNOTEC.Tasks.PALoggingConstants.CustomFieldImport_End, _field.FriendlyName), (int)PATaskType.ImportCustomField);
            _logger.Log(string.Format(BrareTra.RALNOTEC.Tasks.PALoggingConstants.CustomFieldImport_End, _field.FriendlyName), logBatchId, PALoggingLevel.Information);
            // zipResult takes fileResult through Complete and is then set to Success on every path
            // that reaches here.
            zipResult.Complete(fileResult);
            zipResult.SetResultState(PATaskResultState.Success);
            return zipResult;
        }

        #region Validation Methods

        /// <summary>
        /// Unlike the exporter, this returns _validation without clearing it, so errors gathered
        /// earlier still stop PerformImport.
        /// </summary>
        public override ValidateResult Validate()
        {
            return _validation;
        }

        #endregion

        /// <summary>
        /// The base routines return Success without reading the rest of the entry.
        /// </summary>
        protected virtual PATaskResultState ImportLinkedValues(CustomField field, StreamReader reader)
        {
            return PATaskResultState.Success;
        }

        protected virtual PATaskResultState ImportNonLinkedValues(CustomField field, StreamReader reader)
        {
            return PATaskResultState.Success;
        }

        protected abstract ReadResult Read(CustomField field, StreamReader reader);

        /// <summary>
        /// Expects exactly five header names: id, value, isdel, createddate, plus datevalue for
        /// Date values or numbervalue otherwise. The match is case-sensitive, so a header "Id"
        /// fails. The count check rules out extra columns, and the intersection confirms every
        /// expected name is present.
        /// </summary>
        private bool VerifyTableColumns(CustomFieldValue template)
        {
            var columns = _columns;
            var targetColumns = new List<string>() { "id", "value", "isdel", "createddate" };
            if (template.ValueType == CustomFieldValueType.Date)
            {
                targetColumns.Add("datevalue");
            }
            else
            {
                targetColumns.Add("numbervalue");
            }

            return columns.Count == targetColumns.Count && (columns.Intersect(targetColumns).Count() == targetColumns.Count);
        }
    }
}
