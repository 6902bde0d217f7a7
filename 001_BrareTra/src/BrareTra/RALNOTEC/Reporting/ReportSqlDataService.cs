/*
 * Runs report queries against SQL Server and turns the resulting rows into a BaseReportDocument.
 * It covers ad hoc reports built from a JobCustomReport, canned reports run either as a stored
 * procedure or as Base64-decoded SQL text, and dashboard SQL taken from a query's layout. Every
 * SQL-text path works on the inherited query object in a fixed order. It first calls
 * CreateQueryObject(null, null), then executes, then restores the object with the query name and a
 * fresh ReportRunAsNewToken(). That reset must follow each run so the instance is back in its
 * default state for the next call.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using System.Text.RegularExpressions;
using System.Linq;
using BrareTra.RALNOTEC.Reporting;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Models.Enums;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Reporting.Enums;

namespace BrareTra.RALNOTEC.Reporting
{
    /// <summary>
    /// Service which allows the Queries to be executed
    /// </summary>
    public class ReportSqlDataService : BaseSqlReaderService, IReportSqlDataService
    {
        private DateTimePreference _dateTimePreference;
        private short _dateFirst;
        private ISettingsRetrieveService _settingsService;

        public ReportSqlDataService()
        { }

        public ReportSqlDataService(ISettingsRetrieveService settingsService)
        { _settingsService = settingsService; }

        public BaseReportDocument GetAdHocReportData(Models.JobCustomReport jobCustomReport, int recordLimit)
        {
            BaseReportDocument document;
            Query query;
            Dictionary<string, Object> parameters;

            // An ad hoc report needs its SQL, so a null or empty EncryptedSql stops the call
            // before any column or parameter work.
            if (String.IsNullOrEmpty(jobCustomReport.EncryptedSql))
                throw new Exception();

            var columns = new ColumnInfoCollection();

            // Each search criterion is matched by PAColumnName to a report column, and that
            // column's event type and category choose the column kind. Rule events and rule
            // evaluations give Rule, Device, User and Container categories map to the same kind,
            // and anything else gives None. The label prefers WhereDisplayValue and falls back to
            // DisplayName.
            foreach (Models.JobSearchCriteria criterion in jobCustomReport.SearchCriteria)
            {
                var column = jobCustomReport.Columns.Where(x => x.Name == criterion.PAColumnName).FirstOrDefault();
                var paColumnType = column.EventType == JobEventType.RuleEvent || column.EventType == JobEventType.RuleEvaluation ? PAColumnType.Rule :
                    (column.ColumnCategoryType == JobColumnCategoryType.Device ? PAColumnType.Device :
                    (column.ColumnCategoryType == JobColumnCategoryType.User ? PAColumnType.User :
                    (column.ColumnCategoryType == JobColumnCategoryType.Container ? PAColumnType.Container : PAColumnType.None)));
                columns.Add(criterion.PAColumnName, new ColumnInfo(paColumnType, column.DataType, false, column.WhereDisplayValue ?? column.DisplayName));
            }

            query = new Query("AdHocReport", columns);
            parameters = new Dictionary<string, object>();

            // Generate the parameters
            foreach (var parameter in jobCustomReport.ReportParameters)
            {
                // Only reports that already list a RecordLimit parameter get one. Its stored value
                // is replaced by recordLimit, and 0 is sent as null.
                if (parameter.Key == PARAM.RecordLimit)
                {
                    parameters.Add(PARAM.RecordLimit, recordLimit == 0 ? (int?)null : (int?)recordLimit);
                }
                else
                {
                    parameters.Add(parameter.Key, parameter.Value);
                }
            }

            // Dates are adjusted only when both ends exist; a report with just one of them passes
            // it through unchanged.
            if (parameters.ContainsKey(PARAM.DateFrom) && parameters.ContainsKey(PARAM.DateTo))
            {
                parameters[PARAM.DateFrom] = ActiveContext.AppContext.CurrentUserContext.Preference.DateTimePreference.ConvertUTCToUserTime(Convert.ToDateTime(parameters[PARAM.DateFrom]));
                parameters[PARAM.DateTo] = ActiveContext.AppContext.CurrentUserContext.Preference.DateTimePreference.ConvertUTCToUserTime(Convert.ToDateTime(parameters[PARAM.DateTo]));
            }

            // Widens the range to whole days in user time. DateFrom drops to midnight, and DateTo
            // moves to one millisecond before the next midnight, so a DateTo of 14:30 becomes
            // 23:59:59.999 of that day and the whole last day is included.
            if (parameters.ContainsKey(PARAM.DateFrom) && parameters.ContainsKey(PARAM.DateTo))
            {
                if (parameters[PARAM.DateFrom] is DateTime?)
                {
                    parameters[PARAM.DateFrom] = ((DateTime?)parameters[PARAM.DateFrom]).Value.Date;
                }
                else

                {
                    parameters[PARAM.DateFrom] = ((DateTime)parameters[PARAM.DateFrom]).Date;
                }

                if (parameters[PARAM.DateTo] is DateTime?)
                {
                    parameters[PARAM.DateTo] = ((DateTime?)parameters[PARAM.DateTo]).Value.Date + new TimeSpan(1, 0, 0, 0, -1);
                }
                else
                {
                    parameters[PARAM.DateTo] = ((DateTime)parameters[PARAM.DateTo]).Date + new TimeSpan(1, 0, 0, 0, -1);
                }
            }

            // Always overwrites any EncryptedSQL entry copied from the report parameters with the
            // report's own EncryptedSql.
            parameters[PARAM.EncryptedSQL] = jobCustomReport.EncryptedSql;

            // Create a temp object without any store procedure to avoid the default behavior that pass parameter by decode sql query.
            CreateQueryObject(null, null);
            // The command text is the query name, and the full parameter dictionary, EncryptedSQL
            // included, goes with it to the inherited Query method.
            document = BaseReportDocument.ConvertToDocument(Query(new SqlCommand(query.Name), parameters).Result.ToList());

            // Reset to default after use.
            CreateQueryObject(query.Name, _qFactory.StoreProcedures.ReportRunAsNewToken());

            return document;
        }

        public BaseReportDocument GetCannedReportData(Query query, Dictionary<string, Object> userParameters)
        {
            BaseReportDocument returnDocument;
            // Only entries whose key begins with @ survive, so every other user parameter is
            // dropped before execution.
            var paramDict = GetProcParametersFromUserParameters(userParameters);
            string sql = null;

            // When present, the value is read as Base64 of UTF-8 text, which becomes the command
            // text. The entry is then removed so it is not also sent as a parameter.
            if (paramDict.ContainsKey(PARAM.EncryptedSQL))
            {
                sql = System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(((string)paramDict[PARAM.EncryptedSQL])));
                paramDict.Remove(PARAM.EncryptedSQL);
            }

            if (sql != null)
            {
                // Create a temp object without any store procedure to avoid the default behavior that pass parameter by decode sql query.
                CreateQueryObject(null, null);
                returnDocument = BaseReportDocument.ConvertToDocument(Query(new SqlCommand(sql), paramDict).Result.ToList());

                // Reset to default after use.
                CreateQueryObject(query.Name, _qFactory.StoreProcedures.ReportRunAsNewToken());
            }
            else
            {
                // Without SQL text, query.Name is run as a stored procedure with the filtered
                // parameters, and the inherited query object is left as it is.
                returnDocument = BaseReportDocument.ConvertToDocument(this.ExecuteStoreProcedure(query.Name, paramDict).ToList());
            }

            return returnDocument;
        }

        public BaseReportDocument GetDashboardData(Query query, Dictionary<string, Object> userParameters)
        {
            // Passing 0 for both counts means the all-BIGINT branch never runs, so the columns get
            // their position-based types.
            return GetDashboardData(query, userParameters, 0, 0);
        }

        private Dictionary<string, Object> GetProcParametersFromUserParameters(Dictionary<string, Object> userParameters)
        {
            // Extract all Stored Procedure parameters from user supplied  parameters
            return userParameters
            .Where(u => u.Key.StartsWith("@"))
            .ToDictionary(u => u.Key, u => u.Value);
        }

        /// <summary>
        /// Runs the Dashboard SQL with varying levels of types to test the SQL is working.
        /// 
        /// This method uses SQL text, and limits primitives to 2000 characters.
        /// </summary>
        /// <param name="query"></param>
        /// <param name="userParameters"></param>
        /// <param name="rowCount"></param>
        /// <param name="typeTestCount"></param>
        /// <returns></returns>
        private BaseReportDocument GetDashboardData(Query query, Dictionary<string, Object> userParameters, int rowCount = 0, int typeTestCount = 0)
        {
            List<ColumnInfo> reportColumns = new List<ColumnInfo>();
            string decryptedSQL = query.Layout;
            BaseReportDocument doc;
            int maxColumns;
            // This is a case-sensitive substring test on the whole layout.
            if (query.Layout.Contains("SELECT *"))
            {
                throw new System.Exception(Localization.LocalizationService.Current.GetString("plcErrorsDashboardnotdefined"));
            }
            else
            {
                try
                {
                    // The column count is the number of comma-separated pieces in the text
                    // captured after the first SELECT or DISTINCT, so 'SELECT a, b, c FROM t'
                    // gives 3. With no match the group has no captures, First throws, and the
                    // poorly-defined error is raised instead.
                    Regex r = new Regex("(SELECT|DISTINCT)(?<columns>.+)(\\Z|FROM)", RegexOptions.Singleline | RegexOptions.IgnoreCase);
                    Match selectStatement = r.Match(decryptedSQL);

                    maxColumns = selectStatement.Groups["columns"].Captures.Cast<Capture>().Select(t => t.Value).First().Split(',').ToArray().Count();
                }
                catch (Exception)
                {
                    throw new System.Exception(Localization.LocalizationService.Current.GetString("plcErrorsDashboardpoorlydefined"));
                }

                for (var counter = 0; counter < maxColumns; counter++)
                {
                    // When typeTestCount is positive and smaller than the column count, every
                    // column is typed BIGINT. Otherwise types follow position: nullable int,
                    // bigint, bit, decimal, DateTime, a 1-character string, then 2001-character
                    // strings. Three columns therefore give INT_NULL, BIGINT, BIT.
                    if (maxColumns > typeTestCount && typeTestCount > 0)
                    {
                        reportColumns.Add(ColumnInfo.BIGINT);
                    }
                    else
                    {
                        switch (counter)
                        {
                            case 0:
                                reportColumns.Add(ColumnInfo.INT_NULL);
                                break;
                            case 1:
                                reportColumns.Add(ColumnInfo.BIGINT);
                                break;
                            case 2:
                                reportColumns.Add(ColumnInfo.BIT);
                                break;
                            case 3:
                                reportColumns.Add(ColumnInfo.DECIMAL);
                                break;
                            case 4:
                                reportColumns.Add(new ColumnInfo(typeof(DateTime), false));
                                break;
                            case 5:
                                reportColumns.Add(new ColumnInfo(typeof(String), 1, false));
                                break;
                            default:
                                reportColumns.Add(new ColumnInfo(typeof(String), 2001, false));
                                break;
                        }
                    }
                }

                Query pseudoQuery = new Query(query.Name, reportColumns);
                var paramDict = GetProcParametersFromUserParameters(userParameters);

                // Create a temp object without any store procedure to avoid the default behavior that pass parameter by decode sql query.
                CreateQueryObject(null, null);

                // The first -- is dropped only when nothing but whitespace comes before it and a
                // newline ends its line, so '-- title\nSELECT x' runs as 'SELECT x'. A -- first
                // found mid-query, or a lone comment with no newline, leaves the text unchanged.
                var commentIndex = decryptedSQL.IndexOf("--"); // Find the index of the comment at begining of sql query.
                var lineEndIndex = commentIndex >= 0 ? decryptedSQL.IndexOf('\n', commentIndex) : -1;
                if (lineEndIndex >= 0 && string.IsNullOrWhiteSpace(decryptedSQL.Substring(0, commentIndex)))
                {
                    var commentString = decryptedSQL.Substring(0, lineEndIndex + 1); // set the comment remove from sql string.
                    decryptedSQL = decryptedSQL.Substring(commentString.Length);
                }

                doc = BaseReportDocument.ConvertToDocument(Query(new SqlCommand(decryptedSQL), paramDict).Result.ToList());

                // Reset to default after use.
                CreateQueryObject(pseudoQuery.Name, _qFactory.StoreProcedures.ReportRunAsNewToken());
            }

            return doc;
        }
    }
}
