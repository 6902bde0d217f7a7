/*
 * MVC HTML helpers that emit a wrapper div holding either inline jQuery scripts for typeahead
 * widgets or a select of groups. Each helper takes the field's name from the model expression and
 * uses it as the element id the markup targets. Each returns the wrapper as an MvcHtmlString so
 * Razor does not encode it again. The typeahead scripts call the client plugins setTypeahead and
 * setMultiTypeahead on document ready, and the group list is read from ViewData["UserGroups"].
 */
namespace BrareTra.Web.Infrastructure
{

    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Web;
    using System.Web.Mvc;
    using BrareTra.RALNOTEC.Web;
    using BrareTra.RALNOTEC.Web.ViewModels.Groups;
    using BrareTra.RALNOTEC.Models;

    public static class TypeaheadExtensions
    {
        /// <summary>
        /// Emits only the wrapper and its script, not an input. The script finds its element by '#'
        /// plus the expression text, so the page must render an element with that id elsewhere.
        /// </summary>
        public static HtmlString TypeaheadGridFor<TModel, TValue>(this HtmlHelper<TModel> html, Expression<Func<TModel, TValue>> expression, string searchUrl, object htmlAttributes = null)
        {
            var wrapperDiv = new TagBuilder("div");
            wrapperDiv.AddCssClass("typeahead-container");

            var htmlName = ExpressionHelper.GetExpressionText(expression);

            // When htmlAttributes is a Dictionary<string, string>, its "additional" entry is
            // placed unquoted into the script as a JavaScript expression. That entry must be
            // present, since the indexer throws KeyNotFoundException for a missing key. Any other
            // value, including null, gives the literal null.
            var jsFunction = htmlAttributes is Dictionary<string, string> ? (htmlAttributes as Dictionary<string, string>)["additional"] : "null";


            var script =
                new TagBuilder("script");
            script.Attributes.Add("type", "text/javascript");
            script.InnerHtml = "$(function () {  var $options = options = { param: '" + htmlName + "', searchUrl: '" + searchUrl + "', additionalFunction:" + jsFunction + " }; $('#" + htmlName + "').setTypeahead($options); }); ";

            wrapperDiv.InnerHtml += script;

            return MvcHtmlString.Create(wrapperDiv.ToString());
        }

        public static HtmlString TypeaheadMultiSelectFor<TModel, TValue>(this HtmlHelper<TModel> html, Expression<Func<TModel, List<TValue>>> expression, string searchUrl, string placeholderText, object htmlAttributes = null, List<SelectListItem> selectedLabels = null)
        {
            var wrapperDiv = new TagBuilder("div");
            wrapperDiv.AddCssClass("jqx-listbox typeahead-multi-container");


            var htmlName = ExpressionHelper.GetExpressionText(expression);
            string htmlFormattedName = BrareTra.RALNOTEC.Utilities.ViewHelpers.HTMLName(html, htmlName);

            var jsFunction = htmlAttributes is Dictionary<string, string> ? (htmlAttributes as Dictionary<string, string>)["additional"] : "null";
            // Each selected label's text is JavaScript-string-encoded and wrapped as an object:
            // texts A and B give [{ label: "A"}, { label: "B"}], and no list gives [].
            var selectedData = selectedLabels is null ? "[]" : "[{ label: \"" + String.Join("\"}, { label: \"",
                    selectedLabels.Select(s => HttpUtility.JavaScriptStringEncode(s.Text)).ToArray())  + "\"}]";



            var script =
                new TagBuilder("script");
            script.AddCssClass("multi-source");
            script.Attributes.Add("type", "text/javascript");
            // Unlike the grid helper, this also passes the placeholder, the name from HTMLName and
            // the preselected labels. The element it targets is the ul built next, which carries
            // htmlName as its id.
            script.InnerHtml = "$(function () {  var $options = options = { param: '" + htmlName + "', searchUrl: '" + searchUrl + "',  placeholderText: '" + placeholderText + "', nameHtml: '" + htmlFormattedName + "',  additionalFunction:" + jsFunction + ",  selectedData: " + selectedData + " }; $('#" + htmlName + "').setMultiTypeahead($options); }); ";


            var ul = new TagBuilder("ul");
            ul.Attributes.Add("id", htmlName);

            wrapperDiv.InnerHtml += ul;
            wrapperDiv.InnerHtml += script;

            return MvcHtmlString.Create(wrapperDiv.ToString());
        }

        public static HtmlString GroupSelectListFor<TModel>(this HtmlHelper<TModel> html, Expression<Func<TModel, Int32>> expression, PAGroupMembershipType groupType, bool allowSelectAll = false, string defaultDisplayText = "")
        {
            var wrapperDiv = new TagBuilder("div");
            wrapperDiv.AddCssClass("pa-select");

            var htmlName = ExpressionHelper.GetExpressionText(expression);

            string htmlFormattedName = BrareTra.RALNOTEC.Utilities.ViewHelpers.HTMLName(html, htmlName);

            var select = new TagBuilder("select");
            
            select.AddCssClass("form-control");
            select.Attributes.Add("id", htmlName);
            select.Attributes.Add("name", htmlFormattedName);
            select.Attributes.Add("data-val", "true");

            // Each group type adds its own required-field message for client validation, built
            // from the data annotation default text for "User", "Printer" or "Server". User also
            // adds an info note ahead of the select; any other value adds neither.
            switch (groupType)
            {
                case PAGroupMembershipType.User:
                    select.Attributes.Add("data-val-required", new RequiredAttribute().FormatErrorMessage("User").ToString());
                    if (allowSelectAll)
                    {
                        wrapperDiv.InnerHtml += "<div class=\"message-info\">Selecting more than one user may impact performance." +
                                                " Any policies that are selected will be applied to all users in all selected groups. </div>";
                    }
                    else
                    {
                        wrapperDiv.InnerHtml += "<div class=\"message-info\">The latest report you select will be applied to all selected users.</div>";
                    }

                    break;
                case PAGroupMembershipType.Printer:
                    select.Attributes.Add("data-val-required", new RequiredAttribute().FormatErrorMessage("Printer").ToString());
                    break;
                case PAGroupMembershipType.Server:
                    select.Attributes.Add("data-val-required", new RequiredAttribute().FormatErrorMessage("Server").ToString());
                    break;
            }
            
            select.AddCssClass("groupSelect");

            // With allowSelectAll, the select becomes a multiple select and the name gets a "[]"
            // suffix, so Groups becomes Groups[]. MergeAttribute with replace set then overwrites
            // the name added earlier.
            if (allowSelectAll)
            {
                select.MergeAttribute("data-selectable", "true");
                select.MergeAttribute("multiple", "multiple");
                htmlFormattedName += "[]";
            }

            select.MergeAttribute("name", htmlFormattedName, true);

            // The first option always has the value None and shows defaultDisplayText, which
            // defaults to empty.
            select.InnerHtml = "<option value=\"None\">" + defaultDisplayText + "</option>";
            
            // The view data must hold a Dictionary<int, IPAGroup> under "UserGroups". A missing
            // entry leaves groups null, and the Values call below then throws; any other type
            // fails the cast.
            var groups = (Dictionary<Int32, BrareTra.RALNOTEC.DataLayer.IPAGroup>)(
                html.ViewContext.ViewData["UserGroups"]);


            // Adds one option per group, in the dictionary's enumeration order. Each option takes
            // the group Id as its value and the name through SetInnerText, which HTML-encodes it.
            groups.Values.ToList().ForEach(g =>
            {
                var option = new TagBuilder("option");
                option.MergeAttribute("value", g.Id.ToString());
                option.SetInnerText(g.Name);
                select.InnerHtml += option;
            });

            wrapperDiv.InnerHtml += select;

            

            return MvcHtmlString.Create(wrapperDiv.ToString());
        }
    }
}
