// Stand-in for Telerik Extensions for ASP.NET MVC (not served here): Html.Telerik() with the
// members the precompiled views call. The script registrar writes one plain <script> tag per
// script under ~/Scripts (no combining or globalization files).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace Telerik.Web.Mvc { }
namespace Telerik.Web.Mvc.Extensions { }
namespace Telerik.Web.Mvc.Infrastructure { }
namespace Telerik.Web.Mvc.UI.Fluent { }
namespace Telerik.Web.Mvc.UI.Html { }

namespace Telerik.Web.Mvc.UI
{
    public static class HtmlHelperExtension
    {
        public static ViewComponentFactory Telerik(this HtmlHelper html)
        {
            return new ViewComponentFactory(html);
        }
    }

    public class ViewComponentFactory
    {
        private readonly HtmlHelper _html;

        public ViewComponentFactory(HtmlHelper html) { _html = html; }

        public ScriptRegistrarBuilder ScriptRegistrar()
        {
            return new ScriptRegistrarBuilder(new UrlHelper(_html.ViewContext.RequestContext));
        }
    }

    public class ScriptRegistrarBuilder : IHtmlString
    {
        private readonly UrlHelper _url;
        private readonly ScriptFileGroupBuilder _scripts = new ScriptFileGroupBuilder();

        public ScriptRegistrarBuilder(UrlHelper url) { _url = url; }

        public ScriptRegistrarBuilder Scripts(Action<ScriptFileGroupBuilder> configure) { configure(_scripts); return this; }

        /// <summary>
        /// The enable argument is ignored here and no script is added, whereas Telerik's registrar
        /// writes the culture's globalization script when it is enabled.
        /// </summary>
        public ScriptRegistrarBuilder Globalization(bool enable) { return this; }

        public string ToHtmlString()
        {
            return string.Concat(_scripts.Files.Select(file =>
                "<script type=\"text/javascript\" src=\"" + HttpUtility.HtmlAttributeEncode(_url.Content(file.StartsWith("~") ? file : "~/Scripts/" + file)) + "\"></script>"));
        }

        public override string ToString() { return ToHtmlString(); }
    }

    public class ScriptFileGroupBuilder
    {
        internal readonly List<string> Files = new List<string>();

        public ScriptFileGroupBuilder Add(string path) { Files.Add(path); return this; }
    }
}
