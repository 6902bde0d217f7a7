/*
 * Renders a canned report into a folder as HTML, PDF or both. Build calls ValidateReport, which
 * validates the container and builds a parameter dictionary from its required parameters.
 * ValidateReport then fetches data through the report data service and strips the leading metadata
 * tables. CreateReport then loads the .trdx template into a report object chosen by report type
 * and applies paper size, orientation and fixed report parameters. Failures travel back as
 * ValidateResult values, which Build turns into error messages. SetReportType rewrites the
 * container's template type while the report is being created, and later steps branch on that
 * type.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.DataLayer.DataProxy;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Reporting.DataSources;
using BrareTra.RALNOTEC.Reporting.GraphStyler;
using BrareTra.RALNOTEC.Reporting.Infrastructure;
using BrareTra.RALNOTEC.Reporting.MultiFormatReports;
using BrareTra.RALNOTEC.Reporting.Parameters;
using Telerik.Reporting;
using Telerik.Reporting.Drawing;

namespace BrareTra.RALNOTEC.Reporting.ReportBuilder
{
    public partial class CannedReportBuilder : BaseReportBuilder
    {
        #region Fields

        /// <summary>
        /// Runs the stored-procedure data calls in RetrieveReportData and is handed to
        /// ReportCustomizer for user reports.
        /// </summary>
        private readonly IReportDataService reportDataService;
        /// <summary>
        /// The container being rendered. ValidateReport reads its required parameters and template,
        /// and SetReportType rewrites its template's report type.
        /// </summary>
        private readonly CannedReportContainer schedule;

        #endregion

        #region Constructors

        /// <summary>
        /// Wires in concrete services; the second constructor lets callers supply their own
        /// implementations.
        /// </summary>
        public CannedReportBuilder(CannedReportContainer toBuild) : this(toBuild, new ReportDataService(), new SettingsRetrieveService(), new GroupService(new UnitOfWorkFactory(), new RepositoryFactory()))
        {
        }

        public CannedReportBuilder(CannedReportContainer toBuild, IReportDataService dataService, ISettingsRetrieveService settingsService, IGroupService groupService) : base(settingsService, groupService)
        {
            schedule = toBuild;
            reportDataService = dataService;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// The two flags pick which renderer runs. On a validation or rendering failure the result
        /// carries the folder name, null ReportResults and one error message. On success it carries
        /// the render results and an empty message list.
        /// </summary>
        public override PARenderedReportResult Build(string destFolder, bool generateHtml = true, bool generatePdf = true)
        {
            var reportMessages = new List<ReportMessage>();
            if (string.IsNullOrEmpty(destFolder))
            {
                // An empty string raises ArgumentNullException too, and the check runs before any
                // report work.
                throw new ArgumentNullException("destFolder");
            }

            IReportDocument reportToRun;
            // reportToRun may be null or partly configured when validation fails, so it is used
            // only after the IsValid check.
            var workingValidationResult = ValidateReport(out reportToRun);
            if (!workingValidationResult.IsValid)
            {
                string checkValidationResultsForError = string.Format("Unable to validate the report. Check validation results for error message - {0}", workingValidationResult.Message);
                reportMessages.Add(new ReportMessage {  MessageString = checkValidationResultsForError, MessageType = ReportMessageType.Error, Timestamp = DateTime.UtcNow});

                return new PARenderedReportResult { FolderName = destFolder, ReportResults = null, Messages = reportMessages};
            }

            try
            {
                var fileResults = new PaExtensionResults();

                // The three flag checks are mutually exclusive. With both flags false no renderer
                // runs, and the fresh PaExtensionResults is returned with no messages.
                if (generateHtml && generatePdf)
                {
                    fileResults = FileRender.RenderHtmlAndPdfToFolder(reportToRun, destFolder);
                    if (!fileResults.Result.IsValid)
                    {
                        string somethingWentWrongRenderingReport = string.Format("Something went wrong rendering report {0} - {1}", reportToRun.ReportName, fileResults.Result.Message);
                        reportMessages.Add(new ReportMessage { MessageString = somethingWentWrongRenderingReport, MessageType = ReportMessageType.Error, Timestamp = DateTime.UtcNow });

                        return new PARenderedReportResult { FolderName = destFolder, ReportResults = null, Messages = reportMessages };                        
                    }
                }

                if (generateHtml && !generatePdf)
                {
                    fileResults = FileRender.RenderHtmlToFolder(reportToRun, destFolder);
                    if (!fileResults.Result.IsValid)
                    {
                        string somethingWentWrongRenderingReport = string.Format("Something went wrong rendering report {0} - {1}", reportToRun.ReportName, fileResults.Result.Message);
                        reportMessages.Add(new ReportMessage { MessageString = somethingWentWrongRenderingReport, MessageType = ReportMessageType.Error, Timestamp = DateTime.UtcNow });

                        return new PARenderedReportResult { FolderName = destFolder, ReportResults = null, Messages = reportMessages };                        
                    }
                }

                if (!generateHtml && generatePdf)
                {
                    fileResults = FileRender.RenderPdfToFolder(reportToRun, destFolder);
                    if (!fileResults.Result.IsValid)
                    {
                        string somethingWentWrongRenderingReport = string.Format("Something went wrong rendering report {0} - {1}", reportToRun.ReportName, fileResults.Result.Message);
                        reportMessages.Add(new ReportMessage { MessageString = somethingWentWrongRenderingReport, MessageType = ReportMessageType.Error, Timestamp = DateTime.UtcNow });

                        return new PARenderedReportResult { FolderName = destFolder, ReportResults = null, Messages = reportMessages };                        
                    }
                }

                return new PARenderedReportResult {FolderName = destFolder, ReportResults = fileResults, Messages = reportMessages};
            }
            finally
            {
                // Runs on every exit, including the early returns and any exception thrown while
                // rendering, and it collects only generation 0.
                GC.Collect(0);
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Steps run in a fixed order: container validation, parameter collection, data retrieval,
        /// then report creation. The first step that fails ends the method and returns its result.
        /// </summary>
        private ValidateResult ValidateReport(out IReportDocument reportToRun)
        {
            // On failure, the container's own result is returned unchanged, together with whatever
            // report the container placed in reportToRun.
            var commonValidationResult = schedule.ValidateAndConfigureReport(out reportToRun);

            if (!commonValidationResult.IsValid)
            {
                return commonValidationResult;
            }

            var parameters = new Dictionary<string, object>();

            // Each parameter goes through the update steps in order until one step signals that it
            // is handled. A non-null result from the data-table step skips the rest, and so does
            // an invalid result from the group step. Values that are not DateTime never reach the
            // date steps.
            foreach (var parameter in schedule.RequiredParameters)
            {
                var dataTableParameterValidateResult = UpdateDataTableParameters(parameters, parameter);
                if (dataTableParameterValidateResult != null) continue;

                var groupParameterValidateResult = UpdateGroupParameters(parameters, parameter);
                if (!groupParameterValidateResult.IsValid) continue;

                if (!(parameter.Value is DateTime))
                {
                    continue;
                }

                var dateParameterValidateResult = UpdateDateParameters(parameters, parameter);
                if (dateParameterValidateResult != null) continue;

                var dateParameterRangeValidateResult = UpdateDateRangeParameters(parameters, parameter);
                if (dateParameterRangeValidateResult != null) continue;
            }

            DataSet reportDataSet;
            // RetrieveReportData also adds the Showing_Totals_On and Showing_Totals_For entries to
            // parameters, and those entries then flow into ToRunReport below.
            var dataGatheringErrorResult = RetrieveReportData(schedule, schedule.Template, parameters, out reportDataSet);
            if (!dataGatheringErrorResult.IsValid)
            {
                return dataGatheringErrorResult;
            }

            Report report;
            // Tables[0] is the report table that RetrieveReportData left at index 0 after removing
            // the metadata tables. reportToRun is assigned even when CreateReport fails, and in
            // that case it is null.
            var reportDocumentValidateResult = CreateReport(schedule, schedule.ToRunReport(parameters, reportDataSet.Tables[0] as DataTable), out report);
            reportToRun = report;
            if (!reportDocumentValidateResult.IsValid)
            {
                return reportDocumentValidateResult;
            }

            return new ValidateResult {IsValid = true, Message = "Validated Successfully"};
        }

        /// <summary>
        /// Follows the same path as ValidateReport but without data: ToRunReport receives null
        /// parameters and a null table. Failures throw ValidationException or ApplicationException
        /// instead of returning a result.
        /// </summary>
        private Report BuildReport(CannedReportContainer schedule)
        {
            var workingValidationResult = schedule.ValidateAndConfigureReport(out var reportToRun);
            if (!workingValidationResult.IsValid)
            {
                throw new ValidationException(workingValidationResult.Message);
            }

            Report report;
            var reportDocumentValidateResult = CreateReport(schedule, schedule.ToRunReport(null, null), out report);
            if (!reportDocumentValidateResult.IsValid)
            {
                throw new ApplicationException(reportDocumentValidateResult.Message);
            }

            return report;
        }

        /// <summary>
        /// Builds a call that uses the template's stored procedure and the shared parameter
        /// dictionary for both the data request and the chart request, then runs it. It then
        /// reshapes the returned DataSet in place so that the report rows sit at index 0.
        /// </summary>
        private ValidateResult RetrieveReportData(CannedReportContainer schedule, ReportTemplate template, Dictionary<string, object> parameters, out DataSet dataSet)
        {
            ReportDataCall reportDataCall;
            if (schedule.Template.SchedulableReportType == SchedulableReportType.User)
            {
                reportDataCall = new ReportDataCall
                {
                    Request = new StoredProcedureRequest
                    {
                        ProcedureName = template.StoredProcedureName,
                        Parameters = parameters
                    },
                    ChartRequest = new StoredProcedureRequest
                    {
                        ProcedureName = template.StoredProcedureName,
                        Parameters = parameters
                    }
                };
            }
            else
            {
                reportDataCall = new ReportDataCall
                {
                    Request = new StoredProcedureRequest
                    {
                        ProcedureName = template.StoredProcedureName,
                        Parameters = parameters
                    },
                    ChartRequest = new StoredProcedureRequest
                    {
                        ProcedureName = template.StoredProcedureName,
                        Parameters = parameters
                    }
                };
            }

            var serviceDataResult = reportDataService.RetrieveReportData(reportDataCall);
            // On failure, dataSet is set to null and the service's error message becomes the
            // validation message.
            if (!serviceDataResult.Success)
            {
                dataSet = null;
                return new ValidateResult
                {
                    IsValid = false,
                    Message = serviceDataResult.ErrorMessage
                };
            }

            string showTotals;
            var showTotalsFor = "";
            DataTable showTotalsForTable = null;

            // Leading tables are metadata and get removed so that the report rows end up at index
            // 0. With 3 tables, table 1 holds the totals-for label, and both metadata tables are
            // dropped whether or not that label is empty.
            if (serviceDataResult.ReportResults.Data.Tables.Count == 3)
            {
                if (!String.IsNullOrEmpty(serviceDataResult.ReportResults.Data.Tables[1].Rows[0][0].ToString()))
                {
                    showTotals = DateTime.Now.ToShortDateString();
                    showTotalsFor = serviceDataResult.ReportResults.Data.Tables[1].Rows[0][0].ToString();
                    showTotalsForTable = serviceDataResult.ReportResults.Data.Tables[0];
                }
                else
                {
                    showTotals = "";
                }
                serviceDataResult.ReportResults.Data.Tables.RemoveAt(0);
                serviceDataResult.ReportResults.Data.Tables.RemoveAt(0);
            }
            else if(serviceDataResult.ReportResults.Data.Tables.Count==4)
            {
                // Worked example with four tables [0,1,2,3]: the label comes from table 1, and
                // table 0 is kept as the totals table. After the first removal the tables are
                // [1,2,3], so Tables[2] below is the original table 3. After the second removal,
                // the original table 2 holds the report rows.
                showTotalsFor = serviceDataResult.ReportResults.Data.Tables[1].Rows[0][0].ToString();
                showTotalsForTable = serviceDataResult.ReportResults.Data.Tables[0];
                serviceDataResult.ReportResults.Data.Tables.RemoveAt(0);

                showTotals = serviceDataResult.ReportResults.Data.Tables[2].Rows[0][0].ToString();
                serviceDataResult.ReportResults.Data.Tables.RemoveAt(0);
            }
            else
            {
                // Any other table count drops only the first table. At least one table must
                // remain, because index 0 is renamed at the end of this method.
                showTotals = "";
                serviceDataResult.ReportResults.Data.Tables.RemoveAt(0);
            }

            // Dictionary.Add throws if a required parameter already used either key. These entries
            // are added after the service call has returned, so they serve the report built from
            // parameters afterwards.
            parameters.Add("Showing_Totals_On", showTotals);
            parameters.Add("Showing_Totals_For", "");

            // Only keys already present in ReportChartParameters are overwritten; no key is added.
            if (reportDataCall.ChartRequest != null)
            {
                if (reportDataCall.ChartRequest.ReportChartParameters != null)
                {
                    if (reportDataCall.ChartRequest.ReportChartParameters.ContainsKey("Showing_Totals_For"))
                    {
                        reportDataCall.ChartRequest.ReportChartParameters["Showing_Totals_For"] =
                            showTotalsFor;
                    }
                    if (reportDataCall.ChartRequest.ReportChartParameters.ContainsKey("Showing_Totals_For_Table"))
                    {
                        reportDataCall.ChartRequest.ReportChartParameters["Showing_Totals_For_Table"] =
                            showTotalsForTable;
                    }
                }
            }
            

            // This is the service's own DataSet, already changed by the table removals above.
            dataSet = serviceDataResult.ReportResults.Data;
            dataSet.Tables[0].TableName = "Report Data Source";

            return new ValidateResult
            {
                IsValid = true
            };
        }

        /// <summary>
        /// Resolves and checks the template file, then fixes the report type and creates the
        /// matching report object from the .trdx XML. It then applies user-layout customization,
        /// paper kind, orientation and fixed parameters. A missing file or a wrong extension
        /// returns an invalid result with a null report.
        /// </summary>
        private ValidateResult CreateReport(CannedReportContainer cont, CannedReport rep, out Report reportToRun)
        {
            ReportImageBuffer.ResetBuffer();

            bool TableChart = false;

            bool GraphChart = false;

            FileInfo _reportFileInfo;
            // The path is resolved before SetReportType runs below, so it uses the report type the
            // template had when this method was entered. The error message shows rep.ReportFile
            // rather than the resolved path.
            var fileName = GetReportFilePath(cont, rep);
            if (File.Exists(fileName))
            {
                _reportFileInfo = new FileInfo(fileName);
            }
            else
            {
                reportToRun = null;
                return new ValidateResult
                {
                    IsValid = false,
                    Message = string.Format("Report file [{0}] cannot be found", rep.ReportFile)
                };
            }

            // ReportChartType.None passes through. Any other unlisted chart type throws instead of
            // returning an invalid result.
            if (rep.ReportChartType == ReportChartType.TableChart)
            {
                TableChart = true;
            }
            else if (rep.ReportChartType == ReportChartType.GraphChart)
            {
                GraphChart = true;
            }
            else if (rep.ReportChartType != ReportChartType.None)
            {
                throw new ApplicationException("TODO: Add further report template details in");
            }

            // This call must come before the switch, which branches on the type it sets. The new
            // type stays on the container's template after this method returns.
            SetReportType(cont.AdditionalParameters, cont);

            // The comparison is exact and case-sensitive, so a file ending in ".TRDX" takes the
            // else branch.
            if (_reportFileInfo.Extension == ".trdx")
            {
                MultiFormatReport trdReport = null;
                // SetReportType always sets one of these three types, so one of the cases creates
                // the report. Each case wraps the full file text in an XmlReportSource.
                switch (cont.Template.SchedulableReportType)
                {
                    case SchedulableReportType.Auditing:
                        trdReport = new MultiFormatReport
                        {
                            ReportSource = new Telerik.Reporting.XmlReportSource() {Xml = System.IO.File.ReadAllText($@"{_reportFileInfo.FullName}")}
                        };
                        break;
                    case SchedulableReportType.User:
                        trdReport = new MultiFormatReportUserReport
                        {
                            ReportSource = new Telerik.Reporting.XmlReportSource() {Xml = System.IO.File.ReadAllText($@"{_reportFileInfo.FullName}")}
                        };
                        break;
                    case SchedulableReportType.Group:
                        trdReport = new MultiFormatReportGroup
                        {
                            ReportSource = new Telerik.Reporting.XmlReportSource() {Xml = System.IO.File.ReadAllText($@"{_reportFileInfo.FullName}")}
                        };
                        break;
                }

                reportToRun = trdReport;
            }
            else
            {
                reportToRun = null;
                return new ValidateResult
                {
                    IsValid = false,
                    Message = "Please supply .trdx or .trdp report templates"
                };
            }

            if (cont.Template.SchedulableReportType == SchedulableReportType.User)
            {
                // Only user reports get customized, keyed by the template's LayoutId.
                new ReportCustomizer().Manipulate(reportToRun, reportDataService, cont.Template.LayoutId);
            }

            ReportPaperSize paperSize;
            // The indexer throws KeyNotFoundException if PaperSize is missing, and an unparseable
            // value leaves paperSize at its default. The value is then matched to PaperKind by
            // name: a member named A4 would set PaperKind.A4, and a name with no PaperKind match
            // leaves the page settings as they are.
            Enum.TryParse(cont.AdditionalParameters[ParameterValue.PaperSize.ToString()].ToString(), out paperSize);
            PaperKind paperKind;
            if (Enum.TryParse(paperSize.ToString(), out paperKind))
            {
                reportToRun.PageSettings.PaperKind = paperKind;
            }

            bool landscape;
            var orientationKey = ParameterValue.PaperOrientation.ToString();
            // Orientation accepts either a number, where any non-zero value means landscape, or a
            // ReportPaperOrientation name.
            if (int.TryParse(cont.AdditionalParameters[orientationKey].ToString(), out int value))
            {
                // Example: "1" or "-1" gives landscape and "0" gives portrait. The text
                // "Landscape" goes to the else branch, and text that does not parse leaves
                // pageOrientation at its default value.
                landscape = value != 0;
            }
            else
            {
                Enum.TryParse(cont.AdditionalParameters[ParameterValue.PaperOrientation.ToString()].ToString(), out ReportPaperOrientation pageOrientation);
                landscape = pageOrientation == ReportPaperOrientation.Landscape;
            }

            reportToRun.PageSettings.Landscape = landscape;
            // Appends fixed parameters to the report. ReportCustomer and ReportName both take
            // cont.ReportName, and GraphTime keeps the default visibility because none is set.
            reportToRun.ReportParameters.Add(new Telerik.Reporting.ReportParameter { Type = ReportParameterType.String, Value = Culture.ToString(), Visible = true, Name = "ReportCulture" });
            reportToRun.ReportParameters.Add(new Telerik.Reporting.ReportParameter { Type = ReportParameterType.String, Value = cont.ReportEmail, Visible = false, Name = "ReportEmail" });
            reportToRun.ReportParameters.Add(new Telerik.Reporting.ReportParameter { Type = ReportParameterType.String, Value = cont.ReportName, Visible = false, Name = "ReportCustomer" });
            reportToRun.ReportParameters.Add(new Telerik.Reporting.ReportParameter { Type = ReportParameterType.String, Value = cont.ReportName, Visible = false, Name = "ReportName" });
            reportToRun.ReportParameters.Add(new Telerik.Reporting.ReportParameter { Type = ReportParameterType.String, Value = cont.GraphTime.ToString(), Name = "GraphTime" });

            return new ValidateResult
            {
                IsValid = true,
                Message = "Validated ok"
            };
        }

        /// <summary>
        /// Returns a fixed palette of 17 colors in which several entries repeat, including the
        /// first four.
        /// </summary>
        private ColorPalette GetColorPalette()
        {
            return new ColorPalette(new[]
            {
                Color.FromArgb(47, 154, 57), Color.FromArgb(47, 154, 57), Color.FromArgb(47, 154, 57), Color.FromArgb(47, 154, 57),
                Color.FromArgb(117, 194, 120), Color.FromArgb(136, 198, 140), Color.FromArgb(158, 228, 161),
                Color.FromArgb(176, 209, 75), Color.FromArgb(204, 222, 130), Color.FromArgb(231, 246, 185), Color.FromArgb(47, 154, 57),
                Color.FromArgb(117, 194, 120), Color.FromArgb(136, 198, 140), Color.FromArgb(158, 228, 161),
                Color.FromArgb(117, 194, 120), Color.FromArgb(136, 198, 140), Color.FromArgb(158, 228, 161)
            });
        }

        /// <summary>
        /// On the first pass slice is 0, so piece is 0 and 0 % 77 is 0, and the loop ends at once.
        /// pieGraphSeed therefore always comes out as 0, and slicesSum is returned unchanged.
        /// </summary>
        private double CalculateSliceTotal(double slicesSum, out double pieGraphSeed)
        {
            for (var slice = 0;; slice++)
            {
                var piece = 77 * slice;
                pieGraphSeed = piece;
                switch (piece % 77)
                {
                    case 0:
                        break;
                    default:
                        continue;
                }

                break;
            }

            return slicesSum;
        }

        /// <summary>
        /// User report paths are joined with no separators added, so WebServerPath and the layout
        /// folder must carry their own trailing separators. Other types use ReportFile as given,
        /// and File.Exists resolves a relative path against the process's current directory.
        /// </summary>
        private string GetReportFilePath(CannedReportContainer cont, CannedReport rep)
        {
            if (cont.Template.SchedulableReportType == SchedulableReportType.User)
            {
                return string.Format("{0}{1}{2}", PAFileguard.WebServerPath, ServerReportFolderFinder.ReportFolder(cont.Template.LayoutId), rep.ReportFile);
            }

            return rep.ReportFile;
        }

        /// <summary>
        /// The ReportName entry is checked first, with case-sensitive Contains tests in the order
        /// Groups, User, Auditing. For example, "UserGroups" becomes Group and "groups" matches
        /// nothing. A name that matches none of these falls through to the key scan.
        /// </summary>
        private void SetReportType(Dictionary<string, object> additionalParameters, CannedReportContainer schedule)
        {
            if (additionalParameters.ContainsKey("ReportName"))
            {
                var schedName = Convert.ToString(additionalParameters["ReportName"]);
                if (schedName.Contains("Groups"))
                {
                    schedule.Template.SchedulableReportType = SchedulableReportType.Group;
                    return;
                }

                if (schedName.Contains("User"))
                {
                    schedule.Template.SchedulableReportType = SchedulableReportType.User;
                    return;
                }

                if (schedName.Contains("Auditing"))
                {
                    schedule.Template.SchedulableReportType = SchedulableReportType.Auditing;
                    return;
                }
            }

            // Whichever of GroupId or UserId the enumeration reaches first decides the type.
            // Dictionary promises no order, so when both keys are present the result depends on
            // enumeration order.
            foreach (var key in additionalParameters.Keys)
            {
                if (key.Equals("GroupId"))
                {
                    schedule.Template.SchedulableReportType = SchedulableReportType.Group;
                    return;
                }

                if (key.Equals("UserId"))
                {
                    schedule.Template.SchedulableReportType = SchedulableReportType.User;
                    return;
                }
            }

            // This is the fallback when neither the name nor the keys identify a type, including
            // when the dictionary is empty.
            schedule.Template.SchedulableReportType = SchedulableReportType.Auditing;}

        #endregion
    }
}
