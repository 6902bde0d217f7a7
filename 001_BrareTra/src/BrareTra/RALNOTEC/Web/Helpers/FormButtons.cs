/*
 * Builds a page's button bar and its heading parts as HTML strings for MVC views. A
 * ButtonControlNew describes one button. Its constructors fill the fields, and the chained
 * AddAttribute and SetReturnTo calls adjust it before FormButtonsTelerik renders it. Rendering
 * decides each button's tag and target: a Save action becomes a submit button, and everything else
 * becomes a link whose href comes from Url, then from the action and route, then from a fallback.
 * The other helpers read the current request's route data and TempData.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;

namespace BrareTra.RALNOTEC.Models
{
    /// <summary>The standard buttons of a page's button bar.</summary>
    public enum ButtonAction
    {
        /// <summary>
        /// Rendered as a submit button rather than a link.
        /// </summary>
        Save,
        /// <summary>
        /// With no Url and no action, renders as a link that goes back in the browser history.
        /// </summary>
        Cancel
    }

    /// <summary>
    /// A button of a page's button bar (Html.FormButtonsTelerik): a link to an action or address, a
    /// form submit (Save), a step back (Cancel) or a script function; ButtonControlNew.Separator
    /// parts two groups.
    /// </summary>
    public class ButtonControlNew
    {
        /// <summary>
        /// A single shared instance; FormButtonsTelerik writes only a separator span for it and
        /// ignores every other field.
        /// </summary>
        public static readonly ButtonControlNew Separator = new ButtonControlNew(string.Empty) { IsSeparator = true };

        public ButtonControlNew(ButtonAction action, string actionName = null, string controller = null)
        {
            Action = action;
            // The button's caption is the enum name, for example "Save" or "Cancel".
            Text = action.ToString();
            ActionName = actionName;
            Controller = controller;
        }

        public ButtonControlNew(string text, string action, string controller)
        {
            Text = text;
            ActionName = action;
            Controller = controller;
        }

        /// <summary>
        /// Route is any object whose properties become route values, for example new { id = 5 }.
        /// </summary>
        public ButtonControlNew(string text, string action, object route)
        {
            Text = text;
            ActionName = action;
            Route = route;
        }

        public ButtonControlNew(string text, string url = null, string function = null, string action = null, string controller = null, string method = null, string accesskey = null, object buttonAccess = null, object route = null)
        {
            Text = text;
            Url = url;
            Function = function;
            ActionName = action;
            Controller = controller;
            Method = method;
            AccessKey = accesskey;
            Route = route;
        }

        /// <summary>
        /// Null for every constructor that takes no ButtonAction; such a button renders as a link.
        /// </summary>
        public ButtonAction? Action { get; }
        public string Text { get; }
        public string Url { get; }
        public string Function { get; }
        public string ActionName { get; }
        public string Controller { get; }
        public string Method { get; }
        public string AccessKey { get; }
        public object Route { get; }
        /// <summary>
        /// Set only in Separator's initializer.
        /// </summary>
        public bool IsSeparator { get; private set; }
        public bool ReturnTo { get; private set; }
        public IDictionary<string, string> Attributes { get; } = new Dictionary<string, string>();

        /// <summary>A CSS class the page's script finds the button by.</summary>
        public ButtonControlNew AddAttribute(string cssClass)
        {
            // Appends to an existing class with a space, so calling with "a" and then "b" gives "a
            // b".
            Attributes["class"] = Attributes.ContainsKey("class") ? Attributes["class"] + " " + cssClass : cssClass;
            return this;
        }

        public ButtonControlNew AddAttribute(string name, string value)
        {
            // Replaces any earlier value of the same name, including a whole class list built by
            // the one-argument overload.
            Attributes[name] = value;
            return this;
        }

        /// <summary>The action returns to the current page when done.</summary>
        public ButtonControlNew SetReturnTo()
        {
            // Makes FormButtonsTelerik add the current raw URL as a returnTo route value, but only
            // when the href is built from ActionName.
            ReturnTo = true;
            return this;
        }
    }

    /// <summary>The policies a page's button stands for (the button's buttonAccess).</summary>
    public static class AccessControl
    {
        public const PAPolicies CustomFields = PAPolicies.CanManageCustomFields;
    }

    /// <summary>The page heading parts of the secure settings and custom field pages.</summary>
    public static class PageHeadingHelpers
    {
        /// <summary>The page's button bar.</summary>
        public static IHtmlString FormButtonsTelerik(this HtmlHelper html, params ButtonControlNew[] buttons)
        {
            // One UrlHelper serves every button in the bar.
            var url = new UrlHelper(html.ViewContext.RequestContext);
            var bar = new StringBuilder("<div class=\"form-buttons\">");
            foreach (var button in buttons)
            {
                if (button.IsSeparator)
                {
                    bar.Append("<span class=\"separator\"></span>");
                    continue;
                }
                // Only a Save action gets a button tag; every other button, a Cancel included, is
                // an a tag.
                var tag = new TagBuilder(button.Action == ButtonAction.Save ? "button" : "a");
                foreach (var attribute in button.Attributes)
                    tag.MergeAttribute(attribute.Key, attribute.Value);
                // AddCssClass adds btn to any class already merged, rather than replacing it.
                tag.AddCssClass("btn");
                if (button.Action == ButtonAction.Save)
                    tag.MergeAttribute("type", "submit");
                else
                {
                    var href = button.Url;
                    // An explicit Url takes precedence; the route is built only when Url is null
                    // and an action name is set.
                    if (href == null && button.ActionName != null)
                    {
                        // A null Route gives an empty dictionary.
                        var route = new RouteValueDictionary(button.Route);
                        if (button.ReturnTo)
                            route["returnTo"] = html.ViewContext.HttpContext.Request.RawUrl;
                        href = url.Action(button.ActionName, button.Controller, route);
                    }
                    // When no href was found, Cancel goes back in history and any other button
                    // gets "#".
                    tag.MergeAttribute("href", href ?? (button.Action == ButtonAction.Cancel ? "javascript:history.back()" : "#"));
                }
                if (button.Method != null) tag.MergeAttribute("data-method", button.Method);
                if (button.Function != null) tag.MergeAttribute("onclick", button.Function);
                if (button.AccessKey != null) tag.MergeAttribute("accesskey", button.AccessKey);
                tag.InnerHtml = button.Text;
                // Appending the TagBuilder writes its normal rendered form through ToString.
                bar.Append(tag);
            }
            return new HtmlString(bar.Append("</div>").ToString());
        }

        /// <summary>The page's message (TempData["Message"]) after an action, if any.</summary>
        public static IHtmlString RenderMessage(this HtmlHelper html)
        {
            // Reading TempData marks the entry for removal at the end of the request, so the
            // message shows once.
            var message = html.ViewContext.TempData["Message"] as string;
            // An empty or missing message renders nothing; otherwise the text is HTML-encoded.
            return new HtmlString(string.IsNullOrEmpty(message) ? string.Empty : "<div class=\"message\">" + html.Encode(message) + "</div>");
        }

        /// <summary>The breadcrumbs of the route: home, the controller's page, the action.</summary>
        public static IHtmlString RenderRouteBreadCrumbs(this HtmlHelper html)
        {
            var url = new UrlHelper(html.ViewContext.RequestContext);
            var values = html.ViewContext.RouteData.Values;
            // The controller route value is cast to string and used in both the link and its text.
            var controller = (string)values["controller"];
            return new HtmlString("<div class=\"breadcrumbs\"><a href=\"" + url.Action("Index", "Home") + "\">Home</a> &gt; <a href=\"" +
                url.Action("Index", controller) + "\">" + html.Encode(controller) + "</a> &gt; " + html.Encode(values["action"]) + "</div>");
        }

        /// <summary>The id of the page's style sheet link: its controller and action.</summary>
        public static string StylesheetId(this HtmlHelper html)
        {
            var values = html.ViewContext.RouteData.Values;
            // Controller "Settings" and action "Edit" give "settings-edit-css".
            return (values["controller"] + "-" + values["action"] + "-css").ToLowerInvariant();
        }
    }
}
