using System;
using System.Linq.Expressions;
using System.Web;
using System.Web.Helpers;
using System.Web.Mvc;
using System.Web.Mvc.Html;
using System.Web.UI.WebControls;

namespace BrareTra.Web.Infrastructure
{
    /// <summary>
    /// The grid settings the rule editors' lists (RuleConditionList, RuleActionList) chain onto a WebGrid
    /// and its columns; each sets the matching WebGrid setting and hands the grid or column on.
    /// </summary>
    public static class WebGridColumnHelpers
    {
        public static WebGrid Sort(this WebGrid grid, string columnName)
        {
            grid.SortColumn = columnName;
            return grid;
        }

        /// <summary>The cell keeps the grid's cell padding.</summary>
        public static WebGridColumn Padding(this WebGridColumn column)
        {
            column.Style = ((column.Style ?? string.Empty) + " padded").Trim();
            return column;
        }

        public static WebGridColumn Title(this WebGridColumn column, string title)
        {
            column.Header = title;
            return column;
        }

        public static WebGridColumn Width(this WebGridColumn column, Unit width)
        {
            column.Style = ((column.Style ?? string.Empty) + " width-" + width.Value + (width.Type == UnitType.Percentage ? "pc" : "px")).Trim();
            return column;
        }

        /// <summary>A WebGrid has no column filter: a filterable column is only marked for the page's script.</summary>
        public static WebGridColumn Filterable(this WebGridColumn column, bool filterable)
        {
            if (filterable)
                column.Style = ((column.Style ?? string.Empty) + " filterable").Trim();
            return column;
        }

        public static WebGridColumn Sortable(this WebGridColumn column, bool sortable)
        {
            column.CanSort = sortable;
            return column;
        }
    }
}

namespace BrareTra.RALNOTEC.Web.Extensions
{
    public static class RuleGridHtmlHelpers
    {
        /// <summary>
        /// A drop-down list of a row's member in a grid (the row's model, dynamicModel, is read through the
        /// expression), with the member's validation message after it when asked.
        /// </summary>
        public static IHtmlString PA7DropDownForPickOne<TModel, TValue>(this HtmlHelper<TModel> html, Expression<Func<TModel, TValue>> expression, System.Collections.Generic.IEnumerable<SelectListItem> choices, string optionLabel, object htmlAttributes, string htmlFieldPrefix, bool showValidationMessage, bool includeEmptyOption = false, object dynamicModel = null)
        {
            var list = html.PA7DropDownForPickOne(expression, choices, optionLabel, htmlAttributes, htmlFieldPrefix, includeEmptyOption);
            if (!showValidationMessage)
                return list;
            var name = string.IsNullOrEmpty(htmlFieldPrefix) ? SelectHtmlHelpers.FieldName(expression) : htmlFieldPrefix + "." + SelectHtmlHelpers.FieldName(expression);
            return new HtmlString(list.ToHtmlString() + html.ValidationMessage(name));
        }
    }
}
