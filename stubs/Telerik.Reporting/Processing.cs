// Stand-in for Telerik.Reporting.Processing (not served here): RenderReport writes the rows of a
// report's data sources plainly (CSV for "CSV", an HTML table for the HTML formats, tab-separated
// text for the others, PDF included). A report's own DataSource and those of its data items are
// read: a DataTable, an ObjectDataSource, a list of objects (their public properties), or an
// SqlDataSource, whose SelectCommand runs through System.Data.SqlClient on its ConnectionString (a
// connection string's name in the program's configuration, or the string itself).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Net;
using System.Text;

namespace Telerik.Reporting.Processing
{
    /// <summary>
    /// Gathers the rows of the report's sources (or of each Report in a book) into distinct
    /// DataTables, then writes them in one pass by format. The stream overload renders in memory
    /// first, then writes the bytes to the callback's stream without closing it.
    /// </summary>
    public class RenderingResult
    {
        public byte[] DocumentBytes { get; set; }
        public string MimeType { get; set; }
        public string Extension { get; set; }
        public string DocumentName { get; set; }
        public Encoding Encoding { get; set; }
        public bool HasErrors => Errors.Length > 0;
        public Exception[] Errors { get; set; } = new Exception[0];
    }

    public delegate System.IO.Stream CreateStream(string name, string extension, Encoding encoding, string mimeType);

    public class ReportProcessor
    {
        /// <summary>Renders the report into the stream the callback opens for it (name, extension with its dot).</summary>
        public bool RenderReport(string format, ReportSource reportSource, Hashtable deviceInfo, CreateStream createStreamCallback, out string documentName)
        {
            var result = RenderReport(format, reportSource, deviceInfo);
            documentName = result.DocumentName ?? "Report";
            var stream = createStreamCallback(documentName, "." + result.Extension, result.Encoding, result.MimeType);
            stream.Write(result.DocumentBytes, 0, result.DocumentBytes.Length);
            return !result.HasErrors;
        }

        public RenderingResult RenderReport(string format, ReportSource reportSource, Hashtable deviceInfo)
        {
            // Only an InstanceReportSource is rendered. For an XmlReportSource the document is
            // null, no report is read and the output is empty, whereas Telerik renders those
            // sources too.
            var document = (reportSource as InstanceReportSource)?.ReportDocument;
            var reports = document is ReportBook book ? book.Reports.OfType<Report>().ToList() : new List<Report> { document as Report };
            var parameters = reportSource.Parameters.ToDictionary(p => p.Name, p => p.Value);
            var tables = new List<DataTable>();
            var errors = new List<Exception>();
            foreach (var report in reports.Where(r => r != null))
            {
                foreach (var parameter in report.ReportParameters)
                    if (!parameters.ContainsKey(parameter.Name)) parameters[parameter.Name] = parameter.Value;
                try
                {
                    // Filters, sortings and groups are never applied, so every row of each source
                    // is written; Telerik filters, sorts and groups them.
                    AddTable(tables, report.DataSource, parameters);
                    foreach (var item in Descendants(report).OfType<DataItem>())
                        AddTable(tables, item.DataSource, parameters);
                }
                catch (Exception e) when (report.OnError(e))
                {
                    errors.Add(e);
                }
            }
            var kind = (format ?? "").ToUpperInvariant();
            string text, mimeType, extension;
            if (kind == "CSV") { text = Write(tables, ","); mimeType = "text/csv"; extension = "csv"; }
            else if (kind.StartsWith("HTML") || kind == "MHTML") { text = WriteHtml(tables); mimeType = "text/html"; extension = "html"; }
            else { text = Write(tables, "\t"); mimeType = "text/plain"; extension = "txt"; }
            return new RenderingResult
            {
                DocumentBytes = Encoding.UTF8.GetBytes(text),
                MimeType = mimeType,
                Extension = extension,
                DocumentName = document?.DocumentName ?? document?.Name,
                Encoding = Encoding.UTF8,
                Errors = errors.ToArray()
            };
        }

        private static IEnumerable<ReportItemBase> Descendants(ReportItemBase item) =>
            item.Items.SelectMany(child => new[] { child }.Concat(Descendants(child)));

        private static void AddTable(List<DataTable> tables, object source, IDictionary<string, object> parameters)
        {
            var table = ToTable(source, parameters);
            if (table != null && !tables.Contains(table)) tables.Add(table);
        }

        private static DataTable ToTable(object source, IDictionary<string, object> parameters)
        {
            switch (source)
            {
                case null: return null;
                case DataTable table: return table;
                case DataSet set: return set.Tables.Count > 0 ? set.Tables[0] : null;
                // DataMember is ignored and DataSource is taken as the data itself, whereas in
                // Telerik DataMember names the method or property of the source that yields the
                // data.
                case ObjectDataSource objectSource: return ToTable(objectSource.DataSource, parameters);
                case SqlDataSource sqlSource: return Select(sqlSource, parameters);
                case IEnumerable rows when !(source is string): return FromObjects(rows);
                default: return null;
            }
        }

        /// <summary>Runs the data source's command on SQL Server, its parameters taken from the report's.</summary>
        private static DataTable Select(SqlDataSource source, IDictionary<string, object> parameters)
        {
            var named = ConfigurationManager.ConnectionStrings[source.ConnectionString ?? ""];
            // ProviderName is ignored, so SQL Server is always used, unlike Telerik, which picks
            // the provider by it.
            using (var connection = new SqlConnection(named?.ConnectionString ?? source.ConnectionString))
            using (var command = new SqlCommand(source.SelectCommand, connection))
            {
                command.CommandType = source.SelectCommandType == SqlDataSourceCommandType.StoredProcedure ? CommandType.StoredProcedure : CommandType.Text;
                foreach (var parameter in source.Parameters)
                    command.Parameters.AddWithValue(parameter.Name, ParameterValue(parameter.Value, parameters) ?? DBNull.Value);
                var table = new DataTable(source.Name);
                connection.Open();
                using (var reader = command.ExecuteReader()) table.Load(reader);
                return table;
            }
        }

        /// <summary>"= Parameters.X.Value" is the report parameter X; anything else is taken as given.</summary>
        private static object ParameterValue(object value, IDictionary<string, object> parameters)
        {
            var text = value as string;
            if (text == null || !text.StartsWith("=")) return value;
            var name = text.TrimStart('=').Trim().Replace("Parameters.", "").Replace(".Value", "");
            return parameters.TryGetValue(name, out var found) ? found : null;
        }

        private static DataTable FromObjects(IEnumerable rows)
        {
            var table = new DataTable();
            var properties = rows.Cast<object>().Select(r => r.GetType()).FirstOrDefault()?.GetProperties() ?? new System.Reflection.PropertyInfo[0];
            foreach (var property in properties) table.Columns.Add(property.Name);
            foreach (var row in rows) table.Rows.Add(properties.Select(p => p.GetValue(row)).ToArray());
            return table;
        }

        private static string Write(IEnumerable<DataTable> tables, string separator)
        {
            var text = new StringBuilder();
            foreach (var table in tables)
            {
                text.AppendLine(string.Join(separator, table.Columns.Cast<DataColumn>().Select(c => Field(c.ColumnName, separator))));
                foreach (DataRow row in table.Rows)
                    text.AppendLine(string.Join(separator, row.ItemArray.Select(v => Field(Convert.ToString(v), separator))));
            }
            return text.ToString();
        }

        private static string Field(string value, string separator) =>
            separator == "," && (value.Contains(",") || value.Contains("\"")) ? "\"" + value.Replace("\"", "\"\"") + "\"" : value;

        private static string WriteHtml(IEnumerable<DataTable> tables)
        {
            var html = new StringBuilder("<html><body>");
            foreach (var table in tables)
            {
                html.Append("<table><tr>");
                foreach (DataColumn column in table.Columns) html.Append("<th>").Append(WebUtility.HtmlEncode(column.ColumnName)).Append("</th>");
                html.Append("</tr>");
                foreach (DataRow row in table.Rows)
                    html.Append("<tr>").Append(string.Concat(row.ItemArray.Select(v => "<td>" + WebUtility.HtmlEncode(Convert.ToString(v)) + "</td>"))).Append("</tr>");
                html.Append("</table>");
            }
            return html.Append("</body></html>").ToString();
        }
    }
}
