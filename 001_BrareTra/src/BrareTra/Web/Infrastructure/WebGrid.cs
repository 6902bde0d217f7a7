using System.Collections.Generic;
using System.Web;
using System.Web.Helpers;

namespace ASP
{
    /// <summary>
    /// The grid the site's precompiled views make: System.Web.Helpers' WebGrid, taking besides its own arguments the
    /// table's HTML attributes and the paging and sorting parameter names under the names the views give them. It is
    /// declared in the views' own namespace, so their "new WebGrid(...)" finds it before the one their usings import.
    /// </summary>
    public class WebGrid : System.Web.Helpers.WebGrid
    {
        private readonly object _htmlAttributes;

        public WebGrid(IEnumerable<dynamic> source = null, IEnumerable<string> columnNames = null, string defaultSort = null,
            int rowsPerPage = 10, bool canPage = true, bool canSort = true, string ajaxUpdateContainerId = null,
            string ajaxUpdateCallback = null, string fieldNamePrefix = null, string pageFieldName = null,
            string selectionFieldName = null, string sortFieldName = null, string sortDirectionFieldName = null,
            object htmlAttributes = null, string pageIndexParameterName = null, string sortColumnParameterName = null,
            string sortDirectionParameterName = null)
            : base(source, columnNames, defaultSort, rowsPerPage, canPage, canSort, ajaxUpdateContainerId, ajaxUpdateCallback,
                fieldNamePrefix, pageIndexParameterName ?? pageFieldName, selectionFieldName,
                sortColumnParameterName ?? sortFieldName, sortDirectionParameterName ?? sortDirectionFieldName)
        {
            _htmlAttributes = htmlAttributes;
        }

        /// <summary>
        /// The grid's HTML. A table given its attributes at construction is written inside the Ajax update container,
        /// which the grid's paging and sorting links reload.
        /// </summary>
        public new IHtmlString GetHtml(string tableStyle = null, string headerStyle = null, string footerStyle = null,
            string rowStyle = null, string alternatingRowStyle = null, string selectedRowStyle = null, string caption = null,
            bool displayHeader = true, bool fillEmptyRows = false, string emptyRowCellValue = null,
            IEnumerable<WebGridColumn> columns = null, IEnumerable<string> exclusions = null,
            WebGridPagerModes mode = WebGridPagerModes.NextPrevious | WebGridPagerModes.Numeric, string firstText = null,
            string previousText = null, string nextText = null, string lastText = null, int numericLinksCount = 5,
            object htmlAttributes = null)
        {
            var html = base.GetHtml(tableStyle, headerStyle, footerStyle, rowStyle, alternatingRowStyle, selectedRowStyle, caption,
                displayHeader, fillEmptyRows, emptyRowCellValue, columns, exclusions, mode, firstText, previousText, nextText,
                lastText, numericLinksCount, htmlAttributes ?? _htmlAttributes);
            if (_htmlAttributes == null || string.IsNullOrEmpty(AjaxUpdateContainerId))
                return html;
            return new HtmlString("<div id=\"" + HttpUtility.HtmlAttributeEncode(AjaxUpdateContainerId) + "\">" + html + "</div>");
        }
    }
}
