/*
 * Builds an ad hoc Telerik report from a JobCustomReport and renders it into a destination folder.
 * Build checks rights, initializes Telerik, gets a layout builder and its data table, stops on
 * empty data, binds the table to the builder's report, wraps it in an InstanceReportSource, sets
 * report parameters and renders. Failures are recorded on the returned PARenderedReportResult
 * rather than thrown.
 */
using System;
using System.Data;
using System.Linq;
using RALNOTEC.PA;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.DataLayer.PaModels;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Reporting.Enums;
using Telerik.Reporting;
using Telerik.Reporting.Drawing;
using View = BrareTra.RALNOTEC.DataLayer.PaModels.View;

namespace BrareTra.RALNOTEC.Reporting.ReportBuilder
{
    public class AdHocReportBuilder : BaseReportBuilder
    {
        private readonly IReportDataService _dataService;
        /// <summary>
        /// Report definition whose group IDs and start and end dates feed the report parameters,
        /// and which is passed to GetBuilder to choose the layout.
        /// </summary>
        private readonly JobCustomReport _toBuild;

        public AdHocReportBuilder(JobCustomReport toBuild)
        {
            _toBuild = toBuild;

            // allow all managers to access reporting w/ any filters. Employee level users will be filtered in IReportDataService
            CurrentUserIsManager = true;
        }


        /// <summary>
        /// Settings and Groups are base-class members; Groups is read later when the GroupName
        /// parameter is filled in.
        /// </summary>
        public AdHocReportBuilder(JobCustomReport toBuild, IReportDataService dataService, ISettingsRetrieveService settingsService, IGroupService groupService)
        {
            _toBuild = toBuild;
            _dataService = dataService;
            Settings = settingsService;
            Groups = groupService;

            // allow all managers to access reporting w/ any filters. Employee level users will be filtered in IReportDataService
            CurrentUserIsManager = true;            
        }

        /// <summary>
        /// Each failure path returns the same result object with its error set, and any exception
        /// is caught and stored with the General error type, so callers inspect the result instead
        /// of catching.
        /// </summary>
        public override PARenderedReportResult Build(string destFolder, bool generateHtml = true, bool generatePdf = true)
        {
            PARenderedReportResult result = new PARenderedReportResult();

            try
            {
                if (!HasRights(ref result))
                {
                    result.AddError("You do not have rights to run this report!", null, ValidationErrorType.NoRights);
                    return result;
                }
                TelerikInitialize();

                // The layout builder's data table serves both the empty-data check below and the
                // data source bound to the report.
                BaseReportLayoutBuilder layoutBuilder = GetBuilder(_toBuild, _dataService);
                DataTable data = layoutBuilder.GetDataSource();

                // we need to actually return data. Otherwise we might get exceptions.
                if (data.Rows.Count == 0)
                {
                    result.SetError("No data was found that matches your search criteria. Please try again with a different set of filters", ValidationErrorType.NoResults, destFolder);
                    return result;
                }
                
                data.TableName = "EvnoNiaData";

                Report report;
                var layoutError = BuildReportLayout(layoutBuilder, data, out report);

                if (!layoutError.Success)
                {
                    result.SetError(layoutError.Error.ToString(), layoutError.ErrorType, destFolder);
                    return result;
                }
                // BuildReportLayout returns a success result even when the layout builder gives no
                // report, so a null report is caught here and reported as no results.
                if (report == null)
                {
                    result.SetError("No data was found that matches your search criteria. Please try again with a different set of filters", ValidationErrorType.NoResults, destFolder);
                    return result;
                }
                // instantiate the instance report source with the layout created
                var rptSrc = new InstanceReportSource
                {
                    ReportDocument = report
                };
                // Parameters are set only after the report is assigned to the source, because
                // AddReportDataSource works on the source's parameter collection.
                AddReportDataSource(rptSrc);
                
                // RenderReport fills the shared result, and the two flags choose whether HTML and
                // PDF output is produced.
                var renderError = RenderReport(result, rptSrc, destFolder, generateHtml, generatePdf);

                if (!renderError.Success)
                {
                    result.SetError(renderError.Error.ToString(), renderError.ErrorType, destFolder);
                }
            }
            catch(Exception e)
            {
                result.SetError(e.Message, ValidationErrorType.General, destFolder);
            }
           
            return result;
        }

        /// <summary>
        /// Ignores the data table, assigns a new ValidStorageRetrospectiveLayout and returns a
        /// default ValidateResult.
        /// </summary>
        private ValidateResult BuildRetrospectiveLayout(DataTable data, out Telerik.Reporting.IReportDocument report)
        {
            report = new ValidStorageRetrospectiveLayout();
            return new ValidateResult();
        }

        /// <summary>
        /// Ignores the data table, assigns a new UsageByTimeLayout and returns a default
        /// ValidateResult.
        /// </summary>
        private ValidateResult BuildUsageByTimeLayout(DataTable data, out Telerik.Reporting.IReportDocument report)
        {
            report = new UsageByTimeLayout();
            return new ValidateResult();
        }

        private void AddReportDataSource(InstanceReportSource reportSource)
        {
            // Set group names on the report.
            foreach (var param in reportSource.Parameters)
            {
                // Names are compared case-insensitively, so "groupname" also matches.
                if (param.Name.Equals("GroupName", StringComparison.OrdinalIgnoreCase))
                {
                    // Only the first group ID is used: with GroupIDs [7, 9], the parameter gets
                    // the name of group 7, or an empty string when Groups.Get returns null.
                    param.Value = Groups.Get(_toBuild.GroupIDs.FirstOrDefault()) != null ? Groups.Get(_toBuild.GroupIDs.FirstOrDefault()).Name : string.Empty;
                }
                if (param.Name.Equals("AllGroupsSelected", StringComparison.OrdinalIgnoreCase))
                {
                    // True when GroupIDs is null or empty; any selected group makes it false.
                    param.Value = (_toBuild.GroupIDs == null || _toBuild.GroupIDs.Count == 0);
                }
            }
            reportSource.Parameters.Add(new Parameter("ReportName", "Ad Hoc Report"));
            // Dates are passed as short date strings, formatted for the current culture.
            reportSource.Parameters.Add(new Parameter("StartDate", _toBuild.StartDate.ToShortDateString()));
            reportSource.Parameters.Add(new Parameter("EndDate", _toBuild.EndDate.ToShortDateString()));
            reportSource.Parameters.Add(new Parameter("HideData", false));
        }

        /// <summary>
        /// The data table is bound only when the layout builder returns a report, and the result is
        /// always a default ValidateResult.
        /// </summary>
        private ValidateResult BuildReportLayout(BaseReportLayoutBuilder layoutBuilder, DataTable data, out Report report)
        {
            report = layoutBuilder.GetReport();
            if (report != null)
            {
                report.DataSource = data;
            }
            return new ValidateResult();
        }
        
    }
}
