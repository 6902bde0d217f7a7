/*
 * Builds a report as a schedulable task. It picks an export file name from the delivery method,
 * then renders or prints the report through the canned report service. The rendered bytes are
 * stored either as an archiver package under the report storage root or as a file in the download
 * directory. State flows through the task's own properties (ReportName, DeliveryMethod,
 * DestinationPrinter, Copies, ExportFileName) and a single PATaskResult that each step updates and
 * ExecuteAsync returns. Once the try block is entered, exceptions are turned into a Faulted result
 * instead of escaping.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Microsoft.CSharp.RuntimeBinder;
using Newtonsoft.Json;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.ImportExport;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Reporting.ReportBuilder;
using BrareTra.RALNOTEC.Tasks;
using Error = BrareTra.RALNOTEC.ImportExport.Error;

namespace BrareTra.RALNOTEC.Reporting
{
    /// <summary>
    /// Defines a task for building a report
    /// </summary>
    public class ReportBuildTask : BaseReportBuildTask
    {
        /// <summary>
        /// Storage root, read from the ReportStoragePath setting at the start of each ExecuteAsync;
        /// the archiver path writes its GUID-named files under it.
        /// </summary>
        private string _reportStoragePath;
        private readonly ISettingsRetrieveService _settingsService;
        private readonly IReportService _reportService;

        /// <summary>
        /// Constructs a new instance of the <see cref="ReportBuildTask"/> class
        /// </summary>
        public ReportBuildTask()
        {
            // One logger is shared by all services built here, while the other constructor takes
            // the services ready-made so callers can supply their own implementations.
            var l = new LoggerFactory().GetLogger(PAModule.CannedReportService)("CreateCannedReportService");
            _cannedReportService = new CannedReportService(l);
            _jobCustomReportService = new JobCustomReportService(l);
            _settingsService = SettingsService.Instance;
            _reportService = new ReportService(l);
        }

        /// <summary>
        /// Constructs a new instance of the <see cref="ReportBuildTask"/> class
        /// </summary>
        public ReportBuildTask(ICannedReportService cannedReportService, IJobCustomReportService jobCustomReportService, ISettingsRetrieveService settingsService, IReportService reportService)
        {
            // Injected services are stored as given with no null check, so a null service only
            // shows up when ExecuteAsync first calls it.
            _cannedReportService = cannedReportService;
            _jobCustomReportService = jobCustomReportService;
            _settingsService = settingsService;
            _reportService = reportService;
        }

        /// <summary>
        /// Denotes this task is to be schedulable
        /// </summary>
        public override bool IsSchedulable => true;

        /// <summary>
        /// The name of the report
        /// </summary>
        public string ReportName { get; set; }

        /// <summary>
        /// Gets the <see cref="PATaskClass"/> that describes this task
        /// </summary>
        public override PATaskClass TaskClass => null;

        #region Overloads of PATask

        #region Overrides of BaseFileExportTask

        /// <summary>
        /// Constructs the report name
        /// </summary>
        /// <returns></returns>
        protected override string DisplayName => ExportFileName;

        #endregion

        /// <summary>
        /// Executes the task
        /// </summary>
        /// <param name="concierge"></param>
        /// <returns></returns>
        public override async Task<PATaskResult> ExecuteAsync(IPATaskConcierge concierge)
        {
            // This runs before the try block, so an exception here, such as from a null or invalid
            // path given to DirectoryInfo, propagates out of ExecuteAsync instead of becoming a
            // Faulted result.
            _reportStoragePath = _settingsService.GetSetting("ReportStoragePath");
            var rootDirectory = new DirectoryInfo(_reportStoragePath);

            // The root is created whatever the delivery method, even when the download path is
            // taken later.
            if (!rootDirectory.Exists)
                rootDirectory.Create();


            // The result starts as Running with success assumed, and later steps overwrite
            // IsSuccess, Result and Message; StatusPayload is a JSON string assembled by
            // concatenation with an empty filepath.
            var result = new PATaskResult
            {
                TaskId = TaskId,
                IsSuccess = true,
                DisplayName = concierge.TaskName,
                Message = DisplayName,
                Result = PATaskResultState.Running,
                StartTime = DateTime.Now,
                EndTime = DateTime.Now,

                StatusPayload = "{\"jobType\":\"" + PATaskStatusPayloadType.CreateSimpleAction + "\",\"command\":\"OpenJobFile\",\"filepath\":\"\",\"technology\":\"" + PATechnology.Unknown + "\"}",
                CommandText = ""
            };
            // From here on, thrown exceptions are caught below and turned into a Faulted result.
            // This includes the ArgumentOutOfRangeException for an unknown delivery method and the
            // download-directory check.
            try
            {
                var addition = _reportService.GetReportName(ReportName);
                // Example: with DeliveryMethod Printer and DestinationPrinter "P1", the name
                // becomes "PRINTER:P1:" plus the service's name. EmailOnly, ZippedEmail and
                // DownloadOnly all fall to the last branch and get "PRINTER:DEFAULT:".
                if (DeliveryMethod == ReportDeliveryMethod.PDFFile)
                {
                    ExportFileName = addition;
                }
                else if (DeliveryMethod == ReportDeliveryMethod.Printer)
                {
                    ExportFileName = "PRINTER:" + DestinationPrinter + ":"+ addition;
                }
                else
                {
                    ExportFileName = "PRINTER:DEFAULT:" + addition;
                }

                concierge.UpdateStatus(result);
                concierge.TaskName = ReportName;

                // Holds the rendered report in memory; it is disposed when the block ends, after
                // every save that reads from it.
                using (var stream = new MemoryStream())
                {
                    switch (DeliveryMethod)
                    {
                        // The three file-style methods share one render-to-PDF path. Rewinding to
                        // position 0 makes the later SaveAsync read from the first byte rather
                        // than from the end left by CopyTo.
                        case ReportDeliveryMethod.PDFFile:
                        case ReportDeliveryMethod.EmailOnly:
                        case ReportDeliveryMethod.ZippedEmail:
                        {
                            var renderedReport = await _cannedReportService.RenderReportAsync(this, ReportParametersSerialized, concierge, "PDF");
                            renderedReport.ReportStream.CopyTo(stream);
                            stream.Position = 0;
                            break;
                        }
                        case ReportDeliveryMethod.Printer:
                        {
                            // A missing printer or a non-positive copy count returns a Faulted
                            // result directly without throwing. Otherwise printing goes through
                            // PrintReport and writes nothing into stream.
                            if (string.IsNullOrEmpty(DestinationPrinter) || Copies <= 0)
                            {
                                result.Exception = new Error(
                                    "Job Error",
                                    "Could not deliver report to printer. Parameters are missing.",
                                    "See _Parameters_",
                                    new
                                    {
                                        Parameters = new Dictionary<string, object>
                                        {
                                            {"DestinationPrinter", DestinationPrinter},
                                            {"Copies", Copies}
                                        }
                                    },
                                    true);
                                result.IsSuccess = false;
                                result.Result = PATaskResultState.Faulted;

                                return result;
                            }
                            else
                            {
                                await _cannedReportService.PrintReport(this, ReportParametersSerialized, concierge);
                            }
                            break;
                        }
                        case ReportDeliveryMethod.DownloadOnly:
                        {
                            // DownloadOnly renders the PDF so the save below writes the report.
                            var renderedReport = await _cannedReportService.RenderReportAsync(this, ReportParametersSerialized, concierge, "PDF");
                            renderedReport.ReportStream.CopyTo(stream);
                            stream.Position = 0;
                            break;
                        }
                        default:
                            // Reached for any DeliveryMethod value not listed above; the catch
                            // below converts it into a Faulted result.
                            throw new ArgumentOutOfRangeException();
                    }
                    result.IsSuccess = true;
                    concierge.TaskName = DisplayName;
                    result.DisplayName = concierge.TaskName;
                    result.LastStatusUpdateTime = DateTime.Now;


                    // Archiver export writes three files sharing one GUID base name, in this
                    // order: the report bytes, a .json metadata sidecar, then a .ETX marker. Each
                    // failure returns at once, so the marker is written only after both earlier
                    // saves reported success.
                    if (IsArchiverFileExport)
                    {
                        var storedFilePath = Path.Combine(rootDirectory.FullName,
                            Guid.NewGuid().ToString());
                        // The sidecar stores ExportFileName, which may carry a PRINTER: prefix, as
                        // both AbsolutePath and FinalFileName.
                        var jsonSettingsFilename = storedFilePath + ".json";


                        var metadata = new
                        {
                            AbsolutePath = ExportFileName,
                            ModifiedDate = DateTime.Now,
                            FinalFileName = ExportFileName,
                            ClientName = "",
                            ArchiverStartActions = "",
                            ArchiverEndActions = ""
                        };


                        // First save the file
                        var saveResult = await concierge.SaveAsync(storedFilePath, stream);
                        if (!saveResult.IsSuccess)
                        {
                            result.Exception = saveResult.Exception;
                            result.IsSuccess = false;
                            result.Result = PATaskResultState.Faulted;
                            result.Message = saveResult.Message;

                            return result;
                        }

                        // Then save the JSON sidecar file
                        var jsonSaveResult =
                            await concierge.SaveAsync(jsonSettingsFilename, JsonConvert.SerializeObject(metadata));
                        if (!jsonSaveResult.IsSuccess)
                        {
                            result.Exception = jsonSaveResult.Exception;
                            result.IsSuccess = false;
                            result.Result = PATaskResultState.Faulted;
                            result.Message = jsonSaveResult.Message;

                            return result;
                        }

                        // Then create the sidecar completion marker
                        var etx = JsonConvert.SerializeObject(new
                        {
                            JobId = this.TaskId,
                            ModifiedTime = DateTime.UtcNow,
                            Version = 2,
                            Type = "CannedReport",
                            Response = saveResult.Response
                        });
                        // The marker carries the task id and the first save's Response, linking it
                        // to the stored report file.
                        var saveMoveResult = await concierge.SaveAsync(storedFilePath + ".ETX", etx);
                        if (!saveMoveResult.IsSuccess)
                        {
                            result.Exception = saveMoveResult.Exception;
                            result.IsSuccess = false;
                            result.Result = PATaskResultState.Faulted;

                            return result;
                        }
                    }
                    else
                    {
                        // Round-trips ReportName + ".pdf" through JSON into ReportExportData.
                        // Serializing the name escapes quotes and backslashes so the JSON stays
                        // valid, and the property read back is that same file name.
                        IPAJsonResponsePayload data =
                            JsonConvert.DeserializeObject<ReportExportData>(
                                "{\"FileExportFinalFileName\":" + JsonConvert.SerializeObject(ReportName + ".pdf") + "}");
                        var downloadPath = data.FileExportFinalFileName;
                        var coreDownloadDirectory = GlobalConfiguration.Instance.DownloadDirectoryPath;
                        var globalPath = Path.Combine(coreDownloadDirectory, downloadPath);
                        // Example: with download directory C:\dl and ReportName "..\x", the
                        // combined path resolves to C:\x.pdf, which does not start with C:\dl\, so
                        // the check throws. The appended separator stops a sibling such as C:\dl2
                        // from passing the prefix test. A rooted name makes Path.Combine return it
                        // unchanged, and the check rejects that too.
                        var downloadRoot = Path.GetFullPath(coreDownloadDirectory).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
                        if (!Path.GetFullPath(globalPath).StartsWith(downloadRoot, StringComparison.OrdinalIgnoreCase))
                            throw new ArgumentException("The report file name must stay within the download directory.");

                        // Ensure the directory exists...
                        var directory = new FileInfo(globalPath).Directory;
                        // Only the immediate parent folder is checked, and DirectoryInfo.Create
                        // also builds any missing ancestors.
                        if (directory != null && !directory.Exists)
                        {
                            try
                            {
                                directory.Create();
                            }
                            catch (Exception ex)
                            {
                                // A directory failure is logged and returned as Faulted rather
                                // than rethrown, so the outer catch's generic message is not used.
                                concierge.ModuleLogger.Error(
                                    $"Could not create directory for local file import package. Error message: {ex.Message}.",
                                    new {Path = directory.FullName});
                                result.Exception = new Error(
                                    "Job Error",
                                    $"Could not create directory for local file import package. Error message: {ex.Message}.",
                                    "See _Parameters_",
                                    new
                                    {
                                        Parameters = new Dictionary<string, object>
                                        {
                                            {"Path", directory.FullName}
                                        }
                                    },
                                    true);
                                result.Result = PATaskResultState.Faulted;
                                result.LastStatusUpdateTime = DateTime.Now;


                                return result;
                            }
                        }

                        // The outcome of the download save is copied into the result and returned
                        // as it stands. IsSuccess is updated from it.
                        var destinationResult = await concierge.SaveAsync(globalPath, stream);
                        result.IsSuccess = destinationResult.IsSuccess;
                        result.Message = destinationResult.Message;
                        result.Result = destinationResult.Result;
                        return result;
                    }

                    // Reached only when the archiver path has finished all three saves.
                    return result;
                }
            }
            catch (Exception ex)
            {
                // The task itself is passed to the logger as context. ReportName is
                // JSON-serialized in the message so that a null name appears as null and quotes
                // are escaped.
                concierge.ModuleLogger.Error($"Error while performing report build task: {ex.Message}.", this);
                result.Exception = new Error(
                    "Job Error",
                    $"Error while performing report build task: {JsonConvert.SerializeObject(ReportName)}. Error message: {ex.Message}.",
                    "See _Parameters_",
                    new
                    {
                            Parameters = new Dictionary<string, object>
                        {
                            { "Report", JsonConvert.SerializeObject(ReportName) }
                        }
                    },
                    true);
                result.IsSuccess = false;
                result.Message = "Error while performing report build task.";
                result.Result = PATaskResultState.Faulted;
                result.LastStatusUpdateTime = DateTime.Now;
            }

            // Reached after the catch block has set the Faulted state.
            return result;
        }

        #endregion
    }
}
