/*
 * Runs report queries against SQL Server and turns the answers into DataTableResult objects.
 * Canned and dashboard reports pass their user parameters through BuildQueryParameters into
 * GetQueryData, which reads each row through ReadRow into a column-name dictionary. Dashboard
 * results in local-time format then get a second pass that converts DateTime values found through
 * column metadata. Ad hoc reports skip SQL text: GetTable reads jobs through the job search
 * service and fills both a DataTable and row dictionaries. RetrieveReportData runs a stored
 * procedure into a DataSet, and each call opens its own connection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BrareTra.RALNOTEC.Consts.Enums;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.DTO;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Models.Consts;
using BrareTra.RALNOTEC.Models.Enums;
using BrareTra.RALNOTEC.Reporting.ReportCanned;
using BrareTra.RALNOTEC.Reporting.ReportCustom;
using System.Data.SqlClient;
using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.Reporting.ReportAdHoc;
using BrareTra.RALNOTEC.Auth;
using BrareTra.RALNOTEC.Reporting.Enums;
using BrareTra.RALNOTEC.Reporting.ReportDashboard;


using BrareTra.RALNOTEC.BusinessLogic;

namespace BrareTra.RALNOTEC.Reporting
{
    public class ReportDataService : BaseSqlReaderService, IReportDataService
    {
        /// <summary>
        /// Client date/time preference that GetDashboardData hands to
        /// TransformToClientDateTimePreference for each DateTime cell of a local-time dashboard.
        /// </summary>
        private DateTimePreference _preference;

        /// <summary>
        /// Hours offset that GetQueryData hands to ReadRow only for local-time queries; ReadRow
        /// treats 0 as no conversion.
        /// </summary>
        private short _utcOffset;



        /// <summary>
        /// Set only by the settings constructor; the parameterless constructor leaves it null.
        /// </summary>
        private ISettingsRetrieveService _settingsSrv;

        /// <summary>
        /// The program's connection string, which the report queries' SqlClient connection opens.
        /// </summary>
        private string ConnectionString => BrareTra.RALNOTEC.Util.DataLayer.DataLayerUtility.GetValidConnectionString();


        public ReportDataService()
            : base()
        {}


        public ReportDataService(ISettingsRetrieveService settingsService)
            : base()
        {
            _settingsSrv = settingsService;
        }



        /// <summary>
        /// Gets the data of a canned report query.
        /// </summary>
        /// <param name="query">The query to run.</param>
        /// <param name="userParameters">The list of user defined parameters.</param>
        /// <returns></returns>
        public DataTableResult GetCannedReportData(ReportQuery query, Dictionary<string, object> userParameters)
        {
            var reportDTO = new DataTableResult();

            // A null query gives a failed result with the not-found message and never opens a
            // connection.
            if (query == null)
            {
                reportDTO.ErrorMessage = Constants.Messages.GENERAL_REPORT_NOT_FOUND;
                reportDTO.Success = false;
                return reportDTO;
            }

            // GetQueryData replaces the result object, so Success and ErrorMessage come from the
            // query run. DateCreated is stamped afterward, on failures too.
            reportDTO = this.GetQueryData(query, this.BuildQueryParameters(userParameters));
            reportDTO.DateCreated = DateTime.Now;

            return reportDTO;
        }

        /// <summary>
        /// Gets the data of a dashboard query.
        /// </summary>
        /// <param name="query">The query to run.</param>
        /// <param name="userParameters">The list of user defined parameters.</param>
        /// <returns></returns>
        public DataTableResult GetDashboardData(ReportQuery query, Dictionary<string, object> userParameters)
        {
            var chartDTO = new DataTableResult();

            if (query == null)
            {
                chartDTO.ErrorMessage = Constants.Messages.GENERAL_REPORT_NOT_FOUND;
                chartDTO.Success = false;
                return chartDTO;
            }

            chartDTO = this.GetQueryData(query, this.BuildQueryParameters(userParameters));
            chartDTO.DateCreated = DateTime.Now;

            // Rows of local-time queries have already had date-named columns shifted by the UTC
            // offset in ReadRow; this pass also applies the client preference to cells whose
            // metadata says DateTime.
            if (query.ReportDateTimeFormat == ReportDateTimeFormat.LOCAL_TIME)
            {
                var reportData = chartDTO.DataRows;
                var buildData = new List<Dictionary<string, object>>();

                foreach (Dictionary<string, object> row in reportData)
                {
                    var newRow = new Dictionary<string, object>();

                    foreach (var column in row)
                    {
                        var value = column.Value;
                        // Metadata is matched per cell by column key. Cells with no metadata, or
                        // whose value is not a DateTime (such as DBNull), are copied unchanged.
                        var metadata = chartDTO.ColumnMetadata.FirstOrDefault(m => m.ReportColumnKey == column.Key);

                        if(metadata != null)
                        {
                            if (metadata.ColumnType == PAColumnType.DateTime && value is DateTime)
                            {
                                value = PASettingsUtility.TransformToClientDateTimePreference(_preference, (DateTime)value);
                            }
                        }

                        // New row dictionaries are built because a dictionary can't be changed
                        // while it is being enumerated.
                        newRow.Add(column.Key, value);
                    }

                    buildData.Add(newRow);
                }

                chartDTO.DataRows = buildData;
            }

            return chartDTO;
        }


        /// <summary>
        /// A recordLimit of 0 means no paging, so every job the criteria match is returned.
        /// </summary>
        public DataTableResult GetTable(string name, JobSearchCriteria criteria, List<JobColumn> columns, bool summary)
        {
            return GetTable(name, criteria, columns, summary, 0);
        }

        /// <summary>
        /// The jobs the criteria select, through the job search, as a table named name: one column per
        /// report column (and the job count of each summary row); a recordLimit above 0 caps the rows.
        /// </summary>
        private DataTableResult GetTable(string name, JobSearchCriteria criteria, List<JobColumn> columns, bool summary, int recordLimit)
        {
            var result = new DataTableResult { Table = new System.Data.DataTable(name), DateCreated = DateTime.Now };
            int total;
            var search = new JobQueryBuilder.JobSearchService();
            // Only the first page is asked for, so recordLimit doubles as the page size: a limit
            // of 100 gives PageIndex 0 and PageSize 100.
            var paging = recordLimit > 0 ? new PagingInfo { PageIndex = 0, PageSize = recordLimit } : null;
            var rows = summary ? search.SearchSummary(criteria, columns, paging, out total) : search.SearchDetail(criteria, columns, paging, out total);
            var keys = columns.Select(c => c.ColumnKey).ToList();
            // Summary rows get an extra JobCount column after the selected ones; the order of keys
            // fixes both the DataTable column order and the order of each row's value array.
            if (summary)
                keys.Add("JobCount");
            foreach (var key in keys)
                result.Table.Columns.Add(key);
            foreach (var row in rows)
            {
                object value;
                // A key the search row lacks becomes null here, and the DataTable row below gets
                // DBNull.Value in its place.
                var values = keys.ToDictionary(k => k, k => row.TryGetValue(k, out value) ? value : null);
                result.DataRows.Add(values);
                result.Table.Rows.Add(keys.Select(k => values[k] ?? DBNull.Value).ToArray());
            }
            result.RecordCount = rows.Count;
            // Cells are rows times keys: 3 summary rows over 2 selected columns plus JobCount give
            // 9.
            result.CellCount = rows.Count * keys.Count;
            result.Success = true;
            return result;
        }

        /// <summary>
        /// Generates a custom Report.
        /// <para>Use this method to create a custom report that will be run immediately.</para>
        /// </summary>
        /// <param name="jobCustomReport">The options used to create the report.</param>
        /// <param name="recordLimit">The maximum number of records to return.</param>
        /// <returns></returns>
        public DataTableResult GetAdHocReportData(JobCustomReport jobCustomReport, int recordLimit)
        {
            // Missing search criteria become an empty JobSearchCriteria, and only the Summary
            // report type picks the summary search.
            return GetTable(jobCustomReport.ReportName, jobCustomReport.SearchCriteria ?? new JobSearchCriteria(), jobCustomReport.SelectedColumns, jobCustomReport.ReportType == PAJobReportType.Summary, recordLimit);
        }


        /// <summary>
        /// Runs a canned report's stored procedure (SqlClient, on SQL Server) with its parameters and
        /// returns every table it answers; a failed call gives its error.
        /// </summary>
        public DataLayer.DataProxy.ReportDataCallResult RetrieveReportData(DataLayer.DataProxy.ReportDataCall dataCall)
        {
            var result = new DataLayer.DataProxy.ReportDataCallResult();
            try
            {
                using (var cn = new SqlConnection(this.ConnectionString))
                using (var cmd = new SqlCommand(dataCall.Request.ProcedureName, cn) { CommandType = System.Data.CommandType.StoredProcedure })
                {
                    // Each key gets an "@" prefix. Null values are sent as DBNull.Value, because
                    // SqlClient sends SQL NULL only for DBNull.
                    foreach (var parameter in dataCall.Request.Parameters ?? new Dictionary<string, object>())
                        cmd.Parameters.AddWithValue("@" + parameter.Key, parameter.Value ?? DBNull.Value);
                    var data = new System.Data.DataSet();
                    // Fill opens and closes the connection itself, and each result set the
                    // procedure returns becomes one table in the DataSet.
                    new SqlDataAdapter(cmd).Fill(data);
                    result.ReportResults = new DataLayer.DataProxy.ReportDataSetResult { Data = data };
                }
            }
            catch (Exception ex)
            {
                // Any exception becomes the error message, and ReportResults is left unset.
                result.ErrorMessage = ex.Message;
            }
            return result;
        }

        #region Private Methods


        /// <summary>
        /// Runs the query text with the given parameters and returns one dictionary per row read. A
        /// failure at any step gives a result with code 500 and the exception message instead of
        /// throwing.
        /// </summary>
        private DataTableResult GetQueryData(ReportQuery query, Dictionary<string, object> parameters, int offset = 0, int recordLimit = 0)
        {
            var result = new DataTableResult();

            try
            {
                using (var cn = new SqlConnection(this.ConnectionString))
                {               
                    // Create the command
                    var cmd = new SqlCommand(query.QueryString, cn);
                    cmd.CommandType = System.Data.CommandType.Text;
                    foreach (var p in parameters)
                    {
                        // Keys are used as given, so they must already carry the "@" prefix, as
                        // BuildQueryParameters supplies.
                        cmd.Parameters.AddWithValue(p.Key, p.Value);
                    }

                    // Open the connection
                    cn.Open();

                    // Get the query metadata for this query
                    List<ReportQueryColumnMetadata> metadata = query.ColumnMetadata;

                    // Get the data reader
                    var reader = cmd.ExecuteReader();

                    var count = 0;

                    // With a recordLimit of 50, reading stops after 50 rows; with the default 0,
                    // every row is read.
                    while (reader.Read() && (!(recordLimit > 1) || count < recordLimit))
                    {
                        // A nonzero offset is passed only for local-time queries, so ReadRow
                        // leaves other reports' dates as stored.
                        result.DataRows.Add(ReadRow(reader, query.ReportDateTimeFormat == ReportDateTimeFormat.LOCAL_TIME ? (int)this._utcOffset : 0));
                        ++count;
                    }

                    reader.Dispose();

                    // Metadata is copied only when the query has some, so an empty list leaves the
                    // result's ColumnMetadata as it was.
                    if (query.ColumnMetadata != null && query.ColumnMetadata.Count > 0)
                    {
                        result.ColumnMetadata = metadata;
                        this.OnMetadataLoaded();
                    }

                    cn.Close();
                    cn.Dispose();
                    result.Success = true;
                }
            }
            catch(Exception ex)
            {
                // Rows read before the exception stay in DataRows, although Success is false.
                result.ErrorCode = 500;
                result.ErrorMessage = ex.Message;
                result.Success = false;
            }

            return result;
        }


        /// <summary>
        /// Converts a reader object into a dictionary that represents one data row.
        /// </summary>
        /// <param name="reader"></param>
        /// <param name="utcOffset"></param>
        /// <returns></returns>
        private Dictionary<string, object> ReadRow(SqlDataReader reader, int utcOffset)
        {
            // Column names become keys. A result set with two columns of the same name makes Add
            // throw, and GetQueryData reports that as a failed query.
            var row = new Dictionary<string, object>();

            for (var i = 0; i < reader.FieldCount; i++)
            {
                var colName = reader.GetName(i);
                var colVal = reader.GetValue(i);

                if (utcOffset != 0 && colVal != null)
                {
                      // Any column whose name contains "date", in any case, is a candidate. Its
                      // value is converted only if its string form parses as a DateTime; DBNull
                      // gives an empty string and stays as it is.
                      if(colName.ToLower().Contains("date"))
                      {
                          DateTime time;
                          if(DateTime.TryParse(colVal.ToString(), out time))
                          {
                              colVal = DateTimeUtility.UTCToLocalTime(time, utcOffset);
                          }                              
                      }
                }

                row.Add(colName, colVal);
            }

            return row;
        }

        private Dictionary<string, object> BuildQueryParameters(Dictionary<string, object> userParameters)
        {
            var parameters = new Dictionary<string, object>() {
                { "@SiteIDs", "'" + string.Join("', '", userParameters.Select(pair => pair.Key)) + "'" },
                { "@ComputerGroupID", string.Join(", ", userParameters.Select(pair => pair.Value)) }
            };

            // The result is passed to GetQueryData, which adds it to the SqlCommand.
            return parameters;
        }

        private void OnMetadataLoaded()
        {
        }


        #endregion
    }
}
