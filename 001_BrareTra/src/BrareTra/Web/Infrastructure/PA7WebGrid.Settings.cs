using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Helpers;
using System.Web.Mvc;

namespace BrareTra.Web.Infrastructure
{
    /// <summary>
    /// The grid of a page of rows (PA7WebGridPage.WebGrid), written by the job lists with their
    /// pager's class names and sorted by its sort descriptor.
    /// </summary>
    public partial class PA7WebGrid
    {
        /// <summary>The rows the grid was made of.</summary>
        private readonly List<object> _results;

        private readonly GridSortDescriptor _sort;

        /// <summary>The rows as one page (the grid pages no further), sorted by sort (none: as given).</summary>
        public PA7WebGrid(IEnumerable<object> rows, GridSortDescriptor sort)
            : base(rows.ToList(), canPage: false, canSort: false)
        {
            _results = rows.ToList();
            _sort = sort;
        }

        public GridSortDescriptor GetSortDescriptor()
        {
            return _sort;
        }

        /// <summary>
        /// The table (id and attributes of htmlAttributes) of the columns given (a column has Name,
        /// ColumnName or Header), in a box of class pagingBoxClassName with the row count in one of
        /// class currentPageClassName.
        /// </summary>
        public IHtmlString GetHtml(string tableStyle, string footerStyle, string headerStyle, string alternatingRowStyle, string rowStyle,
            string pagingBoxClassName, string currentPageClassName, object htmlAttributes, IEnumerable<object> columns, string emptyRowCellValue)
        {
            var table = base.GetHtml(tableStyle: tableStyle, headerStyle: headerStyle, footerStyle: footerStyle, rowStyle: rowStyle,
                alternatingRowStyle: alternatingRowStyle, emptyRowCellValue: emptyRowCellValue, columns: columns.Cast<WebGridColumn>(), htmlAttributes: htmlAttributes);
            return new HtmlString(table + "<div class=\"" + HttpUtility.HtmlAttributeEncode(pagingBoxClassName) + "\"><span class=\""
                + HttpUtility.HtmlAttributeEncode(currentPageClassName) + "\">" + _results.Count + "</span></div>");
        }
    }

    /// <summary>The column a grid is sorted by and its direction (ASC or DESC).</summary>
    public class GridSortDescriptor
    {
        public string SortField { get; set; }

        public string SortDirection { get; set; }
    }

    /// <summary>
    /// How a job list's grid is shown: sort, pager, selection boxes, filters and grouping. A list
    /// with none of these set (a page of rows as found) leaves them null.
    /// </summary>
    public class GridSetting
    {
        public string SortField { get; set; }

        public string SortDirection { get; set; }

        public GridPagerSetting PagerSetting { get; set; }

        /// <summary>The selection boxes: null, no row is ticked on the page.</summary>
        public GridCheckBoxSetting CheckBoxes { get; set; }

        public List<GridFilter> Filters { get; set; } = new List<GridFilter>();

        public GridFilterPanel FilterSettingsMainPanel { get; set; } = new GridFilterPanel();

        /// <summary>The rows' grouping: null, the list is not grouped.</summary>
        public GridGroupSetting GroupSetting { get; set; }

        /// <summary>The page totals of grouped lists (none here).</summary>
        public object AccumulationItems { get; set; }

        public object SpecialAccumulationItems { get; set; }

        /// <summary>The rows chosen before the page is shown (none here).</summary>
        public object DefaultSpecifyList { get; set; }

        /// <summary>The list offers to delete its jobs.</summary>
        public bool HasJobListDeleteAuthorization { get; set; }
    }

    public class GridPagerSetting
    {
        public bool EnablePaging { get; set; }

        public int SelectPageNumber { get; set; }

        public int SelectPageSize { get; set; }
    }

    public class GridCheckBoxSetting
    {
        public bool CheckBoxSelect { get; set; }

        public bool CheckBoxHaveSql { get; set; }

        public string CheckBoxID { get; set; }

        public List<string> CheckBoxTableName { get; set; }
    }

    /// <summary>A filter of the list: its name and the conditions any of which a row meets.</summary>
    public class GridFilter
    {
        public string Name { get; set; }

        public List<GridFilterCondition> SqlOr { get; set; } = new List<GridFilterCondition>();
    }

    public class GridFilterCondition
    {
        public string Field { get; set; }

        public string Operator { get; set; }

        public List<object> Values { get; set; } = new List<object>();
    }

    public class GridFilterPanel
    {
        public bool IsDefaultSpecialStock { get; set; }
    }

    public class GridGroupSetting
    {
        public List<GridGroupColumn> GroupColumn { get; set; } = new List<GridGroupColumn>();
    }

    public class GridGroupColumn
    {
        public string Column { get; set; }
    }

    /// <summary>The report template saved as the user's favourite job list (none: blank).</summary>
    public class JobFavoriteReportTemplate
    {
        public string Name { get; set; }

        public int JobFavoriteReportTemplateID { get; set; }

        public bool Serverenablesecurity { get; set; }
    }
}
