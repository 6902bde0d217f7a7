// Stand-in for a print server's spooler services (the Windows machine whose installed printers the
// queue screen lists, which can't be had): a plain HTTP server on this machine that knows the printers
// it is given. GET api/SpoolPrinter/GetPrinters answers them all, GetPrinterInfo?spoolPrinterName= one
// (404 when there is none), SearchPrinters?criteria={json} those whose name, share or port holds
// SearchFor (any case), shared ones only with SharedOnly, without the print server's own queues with
// ExcludeQueues, one page of PagingInfo (PageIndex, PageSize; 0: all). Answers are JSON APIResults
// ({"Data": ...}).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using HttpStandIns;

namespace SpoolServerStandIn
{
    public class SpoolServer : HttpStandIn
    {
        private class Printer
        {
            public string Name, Port, Model, ShareName;
            public bool IsQueue;
        }

        private readonly List<Printer> _printers = new List<Printer>();

        /// <summary>
        /// Serves at the prefix (e.g. http://127.0.0.1:18581/).
        /// </summary>
        public SpoolServer(string prefix) : base(prefix)
        {
        }

        /// <summary>
        /// A printer installed on the print server; isQueue marks one that is a queue of the print
        /// server itself.
        /// </summary>
        public void AddPrinter(string name, string port, string model, string shareName = null, bool isQueue = false)
        {
            lock (Gate) _printers.Add(new Printer { Name = name, Port = port, Model = model, ShareName = shareName, IsQueue = isQueue });
        }

        protected override void Answer(HttpListenerRequest request, HttpListenerResponse response)
        {
            string path = request.Url.AbsolutePath.TrimEnd('/').ToLowerInvariant();
            string data;
            if (request.HttpMethod != "GET")
            {
                response.StatusCode = 404;
                return;
            }
            if (path == "/api/spoolprinter/getprinters")
            {
                data = "[" + string.Join(",", _printers.Select(Json)) + "]";
            }
            else if (path == "/api/spoolprinter/getprinterinfo")
            {
                var printer = _printers.FirstOrDefault(p => string.Equals(p.Name, request.QueryString["spoolPrinterName"], StringComparison.OrdinalIgnoreCase));
                if (printer == null)
                {
                    response.StatusCode = 404;
                    return;
                }
                data = Json(printer);
            }
            else if (path == "/api/spoolprinter/searchprinters")
            {
                string criteria = request.QueryString["criteria"] ?? "";
                string searchFor = Value(criteria, "SearchFor") ?? "";
                var found = _printers.Where(p => new[] { p.Name, p.ShareName, p.Port }.Any(f => f != null && f.IndexOf(searchFor, StringComparison.OrdinalIgnoreCase) >= 0)
                    && (Value(criteria, "SharedOnly") != "true" || !string.IsNullOrEmpty(p.ShareName))
                    && (Value(criteria, "ExcludeQueues") != "true" || !p.IsQueue)).ToList();
                int pageSize, pageIndex;
                int.TryParse(Value(criteria, "PageSize"), out pageSize);
                int.TryParse(Value(criteria, "PageIndex"), out pageIndex);
                var page = pageSize > 0 ? found.Skip(pageSize * pageIndex).Take(pageSize) : found;
                data = "{\"TotalResultCount\":" + found.Count + ",\"PageResults\":[" + string.Join(",", page.Select(Json)) + "]}";
            }
            else
            {
                response.StatusCode = 404;
                return;
            }
            response.ContentType = "application/json";
            Write(response, "{\"Data\":" + data + "}");
        }

        /// <summary>
        /// A printer as the spooler reports it (its status: 0, idle).
        /// </summary>
        private static string Json(Printer p)
        {
            return "{\"Name\":" + Text(p.Name) + ",\"LocalName\":" + Text(p.Name) + ",\"Port\":" + Text(p.Port) + ",\"Model\":" + Text(p.Model)
                + ",\"Driver\":" + Text(p.Model) + ",\"ShareName\":" + Text(p.ShareName) + ",\"Status\":0}";
        }

        private static string Text(string value)
        {
            return value == null ? "null" : "\"" + value.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";
        }

        /// <summary>
        /// The value of a plain member of a JSON object (text, number or true/false), at any depth.
        /// </summary>
        private static string Value(string json, string name)
        {
            var match = Regex.Match(json, "\"" + name + "\"\\s*:\\s*(\"((?:[^\"\\\\]|\\\\.)*)\"|[-\\w.]+)");
            if (!match.Success || match.Groups[1].Value == "null") return null;
            return match.Groups[2].Success ? Regex.Unescape(match.Groups[2].Value) : match.Groups[1].Value;
        }
    }
}
