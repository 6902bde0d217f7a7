using System;
using System.Collections.Generic;
using BrareTra.RALNOTEC.Models;
using BrareTra.Web.Infrastructure;

namespace BrareTra.RALNOTEC.Web.ViewModels.CustomField
{
    public class CustomFieldWebGridPage : PA7WebGridPage
    {
        /// <summary>
        /// The numbers are fixed explicitly, so Search is also the default value of the enum.
        /// </summary>
        public enum CustomFieldListType
        {
            Search = 0,
            Manage = 1,
        }

        private PACustomFieldType fieldType;
        /// <summary>
        /// A new page lists fields for management unless the caller asks for search.
        /// </summary>
        private CustomFieldListType listType = CustomFieldListType.Manage;

        public PACustomFieldType FieldType
        {
            get { return fieldType; }
            set { fieldType = value; }
        }

        public CustomFieldListType ListType
        {
            get { return listType; }
            set { listType = value; }
        }

        /// <summary>
        /// The field whose values the grid lists (its id names the list that New adds to).
        /// </summary>
        public CustomFieldValuesParent Parent { get; set; }

        /// <summary>
        /// The grid's rows: the page of values (Items) as the grid shows them.
        /// </summary>
        public IEnumerable<CustomFieldValueRow> CustomFieldValueListItems { get; set; }

        /// <summary>
        /// The names of the grid's paging and sorting query parameters (WebGrid's own).
        /// </summary>
        public GridPagination Pagination { get; } = new GridPagination();

        /// <summary>
        /// The search the grid answers, and the address its search bar searches at.
        /// </summary>
        public SearchViewModel Search { get; set; }

        public string SearchBaseAction { get; set; }
    }

    public class CustomFieldValuesParent
    {
        public CustomFieldItem CustomFieldItem { get; set; }
    }

    public class CustomFieldItem
    {
        /// <summary>The list the values belong to: the field's id.</summary>
        public int? ListItemType { get; set; }

        public PACustomFieldType Type { get; set; }
    }

    public class GridPagination
    {
        public string PageIndexParameterName { get { return "page"; } }
        public string SortColumnParameterName { get { return "sort"; } }
        public string SortDirectionParameterName { get { return "sortdir"; } }
    }

    /// <summary>
    /// A value as the grid shows it: its place in the page, code (Value), description and when it was changed.
    /// This program has no default value of a field, so IsDefault stays false.
    /// </summary>
    public class CustomFieldValueRow
    {
        public int CustomFieldListItemId { get; set; }
        public int DisplayOrder { get; set; }
        public bool IsDefault { get; set; }
        public string Value { get; set; }
        public string Description { get; set; }
        public DateTime DateModified { get; set; }
    }
}
