using System.Web.Mvc;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.Web.Infrastructure
{
    /// <summary>
    /// Useful extensions for working with HTMLWrapper classes
    /// </summary>
    public static class HTMLWrapperExtensions
    {
        /// <summary>
        /// Create a web grid container
        /// </summary>
        /// <typeparam name="TModel">The model type of the page</typeparam>
        /// <param name="html">The html used to create the grid</param>
        /// <param name="id">The id of the grid</param>
        /// <param name="updateUrl">The url to use when updating the grid</param>
        /// <param name="criteriaId">The search criteria id</param>
        /// <param name="htmlAttributes">Any additional grid attributes</param>
        /// <param name="busyMessage">The message to display when the grid is updating</param>
        public static LanraRixGridContainerWrapper<TModel> LanraRixGridContainer<TModel>(this HtmlHelper<TModel> html, string id, string updateUrl, string criteriaId = null, object htmlAttributes = null, string busyMessage = null)
        {
            // The wrapper is returned to a using block; its Dispose writes the grid's closing
            // markup at the end of that block. criteriaId, htmlAttributes and busyMessage may be
            // null.
            return new LanraRixGridContainerWrapper<TModel>(html, id, updateUrl, criteriaId, htmlAttributes, busyMessage);
        }

        /// <summary>
        /// Create a panel
        /// </summary>
        /// <param name="html">The html for the panel</param>
        public static PanelWrapper Panel(this HtmlHelper html, string id = null, string title = null, string icon = null, System.Func<object, System.Web.WebPages.HelperResult> buttons = null, bool renderBodyDiv = true)
        {
            // Works on a non-generic HtmlHelper, so it can be used from views of any model type.
            // When renderBodyDiv is false, the wrapper decides whether to emit the inner body
            // element; buttons is an optional Razor template and may be null.
            return new PanelWrapper(html, id, title, icon, buttons, renderBodyDiv);
        }

        /// <summary>
        /// Create a SearchPanel
        /// </summary>
        /// <typeparam name="TModel">The model type of the page</typeparam>
        /// <param name="html">The html for the panel</param>
        /// <param name="id">The id of the panel</param>
        /// <param name="showSearchButton">True to show the search button</param>
        /// <param name="autoSearch">True to perform a default search when the page loads</param>
        /// <param name="useFormElement">True to use a <form></form> element around the contents</param>
        /// <param name="showHeader">True to show the Search Criteria header</param>
        public static SearchPanelWrapper<TModel> SearchPanel<TModel>(this HtmlHelper<TModel> html, string id, bool showSearchButton = true, bool autoSearch = false, bool useFormElement = true, bool showHeader = false)
        {
            // Defaults show the search button, wrap contents in a form element, hide the header
            // and skip the initial search; a using block must surround the panel so its closing
            // markup is emitted.
            return new SearchPanelWrapper<TModel>(html, id, showSearchButton, autoSearch, useFormElement, showHeader);
        }

        /// <summary>
        /// Create a new simple collapse section.  Useful for minimizing/hiding screen real estate
        /// </summary>
        /// <typeparam name="TModel">The model type of the page</typeparam>
        /// <param name="html">The html for this panel</param>
        /// <param name="text">The text for the panel header</param>
        /// <param name="id">The id of the panel</param>
        public static SimpleCollapseWrapper<TModel> SimpleCollapse<TModel>(this HtmlHelper<TModel> html, string text, string id = null)
        {
            // A null id is passed straight through, leaving the wrapper to decide how the section
            // is identified.
            return new SimpleCollapseWrapper<TModel>(html, text, id);
        }
    }
}
