/*
 * Returns report rows as a DataTableResult for canned reports, dashboards, named job tables and ad
 * hoc reports. userParameters maps each parameter name to its value. RetrieveReportData instead
 * passes a data proxy call in and returns its result.
 */
using BrareTra.RALNOTEC.Models;
using System.Collections.Generic;

namespace BrareTra.RALNOTEC.Reporting
{
    public interface IReportDataService
    {
        DataTableResult GetCannedReportData(ReportQuery query, Dictionary<string, object> userParameters);
        DataTableResult GetDashboardData(ReportQuery query, Dictionary<string, object> userParameters);
        DataTableResult GetTable(string name, JobSearchCriteria criteria, List<JobColumn> columns, bool summary);
        DataTableResult GetAdHocReportData(JobCustomReport jobCustomReport, int recordLimit);
        DataLayer.DataProxy.ReportDataCallResult RetrieveReportData(DataLayer.DataProxy.ReportDataCall dataCall);
    }
}
