/*
 * Builds a zip archive of one custom field's tables in the outbound export folder, and can hand
 * the archive to a dependent drop task for delivery. ExecuteAsync runs the synchronous
 * PerformExport on a worker task and wraps its result in a final result. PerformExport stops
 * before touching the disk if validation holds errors. Otherwise it writes one zip entry per table
 * in the field's store info, filling each entry through ExportLinkedValues or
 * ExportNonLinkedValues, which subclasses override. Cleanup deletes the same path, because both
 * methods build it from the outbound folder and OutputFilename.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.ImportExport;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Repositories;
using BrareTra.RALNOTEC.Tasks;

namespace BrareTra.RALNOTEC.CustomFieldImportExport
{
    /// <summary>
    /// Task for exporting data to file.
    /// </summary>
    public abstract class BaseCustomFieldFileExporter : BaseCustomFieldExporter, IFileExporter
    {
        #region Properties

        protected ICustomFieldService _customFieldService;

        public IFileExportDestination DeliverTo
        {
            get
            {
                return _fileExportDestination;
            }
        }

        /// <summary>
        /// For a FriendlyName of "Region" this gives "Custom_Field_Region.zip". An override changes
        /// both the file PerformExport writes and the file Cleanup deletes.
        /// </summary>
        protected virtual string OutputFilename
        {
            get
            {
                return string.Format("Custom_Field_{0}.zip", _field.FriendlyName);
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Performs the main body of the task.
        /// </summary>
        public async override Task<PATaskResult> ExecuteAsync(IPATaskConcierge concierge)
        {
            // StartNew moves the blocking file work off the caller. ConfigureAwait(false) lets the
            // wrapping below continue without the captured context.
            var exportResult = await Task.Factory.StartNew(() => PerformExport(concierge)).ConfigureAwait(false);
            var exportFinalResult = new CustomFieldExportFinalResult((ExportFileResult)exportResult);
            return exportFinalResult;
        }

        #endregion

        public BaseCustomFieldFileExporter()
            : this(new CustomFieldService())
        {

        }

        public BaseCustomFieldFileExporter(ICustomFieldService customFieldService)
            : base()
        {
            _customFieldService = customFieldService;
        }

        #region Validation Methods

        /// <summary>
        /// Empties _validation and returns that same object, which PerformExport later checks for
        /// errors.
        /// </summary>
        public override ValidateResult Validate()
        {
            _validation.Clear();
            return _validation;
        }

        #endregion

        public ExportFileResult PerformExport(IPATaskConcierge concierge)
        {
            string filePath = Path.Combine(_appSettings.ExportOutboundFolderPath, OutputFilename); var zipResult = new ExportFileResult(PATaskType.ExportCustomField, filePath, PATaskResultStatus.Processing,
           _taskConfig);

            var dropZipResult = new DropFileResult(PATaskType.ExportDropToFile, null, PATaskResultStatus.Processing, _taskConfig); ;
            // StartResult is replaced first, so the batch id read next belongs to this export's
            // result.
            concierge.StartResult = zipResult;
            Guid logBatchId = concierge.StartResult.BatchId;
            // Each error is logged under the batch, and the result is returned as ValidationFailed
            // before any file is created.
            if (_validation.HasErrors())
            {
                foreach (var item in _validation.Errors)
                {
                    _logger.Log(item, logBatchId);
                }
                zipResult.SetResultState(PATaskResultState.ValidationFailed, _validation.ToString());
                return zipResult;
            }
            _logger.Log(PALoggingConstants.CustomFieldExport_StartExporting, _field.FriendlyName, logBatchId, PALoggingLevel.Information);

            dropZipResult.UserCredentials = _credentials;

            var fieldStoreInfo = _customFieldService.BuildInfo(_field);
            // FileMode.Create creates the file or truncates an existing one. Both usings close
            // before the drop task runs, so the archive is fully written before it is delivered.
            using (var fs = File.Open(filePath, FileMode.Create))
            using (var stream = new System.IO.Compression.ZipArchive(fs, System.IO.Compression.ZipArchiveMode.Create, true))
            {
                foreach (var table in fieldStoreInfo.Tables)
                {
                    // The entry takes only the file-name part of TableName, which is the name the
                    // importer matches against.
                    var entry = stream.CreateEntry(Path.GetFileName(table.Value.TableName), System.IO.Compression.CompressionLevel.Optimal);
                    using (var entryStream = entry.Open())
                    using (var writer = new StreamWriter(entryStream))
                    {
                        PATaskResultState state = PATaskResultState.Success;
                        if (_field.IsLinked)
                        {
                            state= ExportLinkedValues(writer, _field, concierge);
                        }
                        else
                        {
                            state = ExportNonLinkedValues(writer, _field, concierge);
                        }
                        // Flush pushes the writer's buffered text into the entry stream, so
                        // Position counts what the export routine wrote.
                        writer.Flush();
                        // This runs once per table. With several tables, the state set for the
                        // last table is the last call made on zipResult.
                        if (writer.BaseStream.Position >0)
                        {
                            _logger.Log(PALoggingConstants.CustomFieldExport_FinishExporting, _field.FriendlyName, logBatchId, PALoggingLevel.Information);
                            zipResult.SetResultState(state);
                        }
                        else
                        {
                            // With no data, the result is marked ValidationFailed and keeps that
                            // state in place of the export state.
                            zipResult.SetResultState(PATaskResultState.ValidationFailed,PALoggingConstants.CustomFieldExport_Field_NoData);
                            _logger.Log(PALoggingConstants.CustomFieldExport_Field_NoData, _field.FriendlyName, logBatchId, PALoggingLevel.Information);
                        }
                    }
                }
            }

            // The dependent DropFileTask gets dropZipResult, carrying the credentials and
            // Destination. It is run to completion through .Result, and RemoveSource is copied
            // onto its result before zipResult completes with it.
            if (IsActive(concierge, true))
            {
                dropZipResult.DeliverTo = Destination;
                var dropTask = Dependents.FirstOrDefault(x=>x is DropFileTask) as DropFileTask;

                dropTask.SetupConstructorParameters(dropZipResult);
                var dropResult = dropTask.ExecuteAsync(concierge).Result;
                ((DropFileResult)dropResult).RemoveSource = RemoveSource;
                zipResult.Complete(dropResult);
            }

            return zipResult as ExportFileResult;
        }

        public void Cleanup()
        {
            if (_deleteFile)
            {
                string path = Path.Combine(_appSettings.ExportOutboundFolderPath, OutputFilename);
                if (File.Exists(path))
                {
                    File.Delete(path);
                }
            }
        }

        /// <summary>
        /// The base routines write nothing and return Success, so a subclass that overrides neither
        /// produces empty entries, which the Position check marks ValidationFailed.
        /// </summary>
        protected virtual PATaskResultState ExportLinkedValues(StreamWriter writer, CustomField field, IPATaskConcierge concierge)
        {
            return PATaskResultState.Success;
        }

        protected virtual PATaskResultState ExportNonLinkedValues(StreamWriter writer, CustomField field, IPATaskConcierge concierge)
        {
            return PATaskResultState.Success;
        }

        /// <summary>
        /// Subclasses implement this to write one value, with an optional parent value, into an
        /// entry.
        /// </summary>
        protected abstract void Write(StreamWriter writer, CustomField field, CustomFieldValue value, CustomFieldValue parentValue = null);
    }
}
