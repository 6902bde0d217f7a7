using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;

namespace BrareTra.RALNOTEC.Web.Helpers
{
    /// <summary>
    /// The views' texts by key (Txt("UI.Shared.SAVE")); a key with no text is shown as given.
    /// </summary>
    public static class ViewTexts
    {
        private static readonly Dictionary<string, string> Texts = new Dictionary<string, string>
        {
            { "UI.Shared.SAVE", "Save" },
            { "UI.Site.CANCEL", "Cancel" },
            { "UI.Shared.DELETE_CONFIRMATION", "Are you sure you want to delete this?" },
            { "UI.Shared.NO", "No" },
            { "UI.Shared.YES", "Yes" },
            { "UI.Site.MENU.OPTIONS", "Options" },
        };

        public static string Txt(string key)
        {
            return Texts.TryGetValue(key, out var text) ? text : key;
        }
    }

    /// <summary>
    /// Scripts a view requires (Script.Require("ng")), kept for the request and written by the view's
    /// ScriptBlock as one script tag each, under ~/Scripts.
    /// </summary>
    public class ScriptRequirements
    {
        private readonly string _kind;

        public ScriptRequirements(string kind) { _kind = kind; }

        private List<string> Required
        {
            get
            {
                var items = HttpContext.Current.Items;
                var key = "RequiredScripts." + _kind;
                return (List<string>)(items[key] ?? (items[key] = new List<string>()));
            }
        }

        public void Require(string name)
        {
            if (!Required.Contains(name))
            {
                Required.Add(name);
            }
        }

        /// <summary>The tags of the scripts required so far and not yet written.</summary>
        public IHtmlString Write(Func<string, string> url)
        {
            var tags = _kind == "css"
                ? Required.Select(n => "<link rel=\"stylesheet\" href=\"" + HttpUtility.HtmlAttributeEncode(url("~/Content/" + n + ".css")) + "\" />")
                : Required.Select(n => "<script type=\"text/javascript\" src=\"" + HttpUtility.HtmlAttributeEncode(url("~/Scripts/" + n + ".js")) + "\"></script>");
            var html = string.Concat(tags);
            Required.Clear();
            return new HtmlString(html);
        }
    }
}
