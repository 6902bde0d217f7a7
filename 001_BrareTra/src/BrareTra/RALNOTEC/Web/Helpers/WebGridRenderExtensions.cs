using System.Linq;
using System.Text;
using BrareTra.Web.Infrastructure;

namespace System.Web.Mvc.Html
{
    /// <summary>Grid cells of views that import no namespace of the site (the task history list).</summary>
    public static class WebGridRenderExtensions
    {
        /// <summary>
        /// One column of the page's grid: the column template for each item of the page, in a block
        /// that names the url the grid reloads its rows from; cssClass goes on the block.
        /// </summary>
        public static IHtmlString BuildRazorGridController<T>(WebViewPage<PA7WebGridPage> page, string url, Func<T, object> column, string cssClass)
        {
            var cells = new StringBuilder();
            foreach (T item in (page.Model.Items ?? Enumerable.Empty<object>()).OfType<T>())
                cells.Append("<div class=\"grid-cell\">").Append(column(item)).Append("</div>");
            var block = new TagBuilder("div") { InnerHtml = cells.ToString() };
            block.MergeAttribute("data-grid-url", url);
            if (!string.IsNullOrEmpty(cssClass))
                block.AddCssClass(cssClass);
            return new HtmlString(block.ToString());
        }
    }
}
