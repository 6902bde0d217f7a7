/*
 * Turns XML query elements into Sql objects that hold a statement and its name/value parameters,
 * and has a helper for Filter elements.
 */
using System.Collections.Generic;
using System.Linq;

namespace BrareTra.RALNOTEC.Reporting.Infrastructure
{
    public static class XmlReportParser
    {

        public static Sql Parse(System.Xml.Linq.XElement queryElement)
        {
            var query = new Sql();
            // A missing Statement child, or a Parameter without a Name or Value child, throws
            // NullReferenceException.
            query.Statement = queryElement.Element("Statement").Value;
            query.Parameters = GetQueryParameters(queryElement);
            return query;
        }

        private static List<QueryParameter> GetQueryParameters(System.Xml.Linq.XElement queryElement)
        {
            return queryElement.Elements("Parameter").Select(element => new QueryParameter(element.Element("Name").Value, element.Element("Value").Value)).ToList();
        }

        private static List<ReportFilter> GetReportFilters(System.Xml.Linq.XElement element)
        {
            // Each Filter child needs Expression, Operator and Value children, which are passed to
            // ReportFilter in that order.
            return element.Elements("Filter").Select(filterElement => new ReportFilter(filterElement.Element("Expression").Value, filterElement.Element("Operator").Value, filterElement.Element("Value").Value)).ToList();
        }
    }
}
