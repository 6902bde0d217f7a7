using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.DataLayer;
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.IO;
using Telerik.Reporting;
using Telerik.Reporting.Processing;
using Telerik.Reporting.Drawing;
using Telerik.Reporting.Expressions;
using BrareTra.RALNOTEC.Utilities.Helpers;

namespace BrareTra.RALNOTEC.Reporting.ReportBuilder
{
    public class CannedReportingBuilderByRunDate : CannedReportingBuilderBase
    {
        readonly IDataService dataService;
        readonly CannedReportContainer model = null;

        public CannedReportingBuilderByRunDate(CannedReportContainer toBuild)
        {
            model = toBuild;
            reportName = toBuild.CannedReport.DataTableName;
        }

        public CannedReportingBuilderByRunDate(CannedReportContainer toBuild, IDataService dataService, ISettingsRetrieveService settingsService, IGroupService groupService) : this(toBuild)
        {
            this.dataService = dataService;
        }

        public override CannedReportResult Build(String destFolder, Boolean generateHtml = true, Boolean generatePdf = true)
        {

            // result is the output from this function
            CannedReportResult result = new CannedReportResult();

            DataSet dataSourceData = new DataSet();
            // Build always returns a result; when this validation fails, no report is built and
            // its result is passed back as is.
            ValidateResult validationResult = ValidateModel(out dataSourceData);

            // if the validation was successful we build the report
            if (validationResult.Successful)
            {
                IReportDocument report = new Report();

                // clone the base report as the starting point
                try
                {
                    ValidateResult buildReportResult = BuildInitialReport(out report);

                    // in this instance the report generating process will render both HTML
                    // and Pdf, so the only way not to generate Pdf is to not run
                    // the report process at all
                    if (generatePdf || generateHtml)
                    {
                        ReportProcessor processor = new ReportProcessor();
                        InstanceReportSource irs = new InstanceReportSource();
                        irs.ReportDocument = report;
                        // PDF is rendered whenever either output is requested, so a call with
                        // generateHtml true and generatePdf false still writes a PDF file.
                        RenderingResult rr = processor.RenderReport("PDF", irs, null);
                        String fileName = (String.Format("{0}.pdf", reportName));
                        // Overwrites any existing file of the same name in destFolder; an I/O
                        // failure here is caught below and returned as an unsuccessful result.
                        File.WriteAllBytes(Path.Combine(destFolder, fileName), rr.DocumentBytes);

                        // set the file name for the PDF document in the result
                        result.ReportFileName = fileName;
                    }

                    // No HTML file is written here; only the name is set, and it replaces the PDF
                    // name in ReportFileName when both outputs are produced.
                    if (generateHtml)
                    {
                        HTML5Document document = new HTML5Document(report)
                        {
                            FileName = String.Format("{0}.htm", reportName)
                        };

                        // set the file name for the HTML document in the result
                        result.ReportFileName = document.FileName;
                    }

                    // update the result validation in the response to show that the report is valid
                    validationResult = buildReportResult;
                }
                catch (Exception ex)
                {

                    string customErrorMessage;
                    // The inner exception is preferred because it usually carries the underlying
                    // cause, with the outer one used only when there is none.
                    if (ex.InnerException != null) { customErrorMessage = String.Format(EXCEPTION_MESSAGE, ex.InnerException); } else { customErrorMessage = String.Format(EXCEPTION_MESSAGE, ex); }

                    validationResult = new ValidateResult
                    {
                        Successful = false,
                        Message = customErrorMessage
                    };
                }
            }

            result.ValidationResult = validationResult;
            return result;

        }

        /// <summary>
        /// Loads the data a second time through the four-argument ValidateModel and sets the date
        /// and location fields before BuildReport runs; report stays null on failure.
        /// </summary>
        private ValidateResult BuildInitialReport(out IReportDocument a) {

            // get the DataSet for the report and do a basic
            // check that the report has the required number of tables
            a = null;

            ValidateResult result = new ValidateResult();

            CannedReport cannedReport = model.CannedReport;
            DataSet dataSourceData = new DataSet();

            // pull back the data for the report
            result = ValidateModel(model, cannedReport, null, out dataSourceData);

            if (result.Successful)
            {
                // Assumes the first table holds at least one row with at least three columns; an
                // empty table throws here and is caught by Build.
                reportFutureStartDate = dataSourceData.Tables[0].Rows[0][0].ToString();
                reportpastEndDate = dataSourceData.Tables[0].Rows[0][1].ToString();
                reportLocation = dataSourceData.Tables[0].Rows[0][2].ToString();

                Report report;
                result = BuildReport(model, cannedReport, out report);
                a = report;
            }

            return result;
        }
    }
}
