using System.Collections.Generic;
using System.Text;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;

namespace ViewHelper
{
    /// <summary>
    /// The page navigation helpers of the edit pages (Html.Nav() in their "navLinks" section).
    /// </summary>
    public static class NavExtensions
    {
        public static NavHelper Nav(this HtmlHelper html)
        {
            return new NavHelper(html);
        }
    }

    public class NavHelper
    {
        private readonly HtmlHelper _html;

        public NavHelper(HtmlHelper html)
        {
            _html = html;
        }

        /// <summary>
        /// The page's buttons: Save (submits the page's form), Cancel unless showCancel is false, and
        /// the extraButtons given as text and CSS classes.
        /// </summary>
        public IHtmlString ActionGroup(object options = null)
        {
            var settings = new RouteValueDictionary(options);
            var buttons = new StringBuilder("<div class=\"btn-group action-group\">");
            buttons.Append("<button type=\"submit\" class=\"btn btn-primary\">Save</button>");
            if (!settings.ContainsKey("showCancel") || (bool)settings["showCancel"])
                buttons.Append("<button type=\"button\" class=\"btn btn-default\" data-dismiss=\"modal\">Cancel</button>");
            if (settings["extraButtons"] is IDictionary<string, string> extraButtons)
            {
                foreach (var extra in extraButtons)
                {
                    var button = new TagBuilder("button");
                    button.MergeAttribute("type", "button");
                    button.MergeAttribute("class", extra.Value);
                    button.SetInnerText(extra.Key);
                    buttons.Append(button);
                }
            }
            return new HtmlString(buttons.Append("</div>").ToString());
        }
    }
}

namespace ASP
{
    /// <summary>
    /// The attributes of the edit page's input fields (the system and client settings
    /// pages): the form's control class, read-only when asked, and the given ones.
    /// </summary>
    internal static class EditFieldAttributes
    {
        public static IDictionary<string, object> Get(bool readOnly, object htmlAttributes)
        {
            var attributes = HtmlHelper.AnonymousObjectToHtmlAttributes(htmlAttributes);
            attributes["class"] = "form-control";
            if (readOnly)
                attributes["readonly"] = "readonly";
            return attributes;
        }
    }

    public partial class _Views_SystemSettings_Edit_cshtml
    {
        private static IDictionary<string, object> GetHtmlAttributes(bool readOnly = false, object htmlAttributes = null)
        {
            return EditFieldAttributes.Get(readOnly, htmlAttributes);
        }
    }

    public partial class _Views_ClientSettings_Edit_cshtml
    {
        private static IDictionary<string, object> GetHtmlAttributes(bool readOnly = false, object htmlAttributes = null)
        {
            return EditFieldAttributes.Get(readOnly, htmlAttributes);
        }
    }

    public partial class _Views_ClientSettings_BatchSettings_cshtml
    {
        private static IDictionary<string, object> GetHtmlAttributes(bool readOnly = false, object htmlAttributes = null)
        {
            return EditFieldAttributes.Get(readOnly, htmlAttributes);
        }
    }
}
