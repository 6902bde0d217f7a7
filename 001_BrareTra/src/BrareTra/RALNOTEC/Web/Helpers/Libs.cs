using System.Web.Mvc;

namespace BrareTra.RALNOTEC.Web
{
    /// <summary>
    /// Texts of the pages. The site has one language: a text is shown as the view gives it.
    /// </summary>
    public static class Libs
    {
        public static string Localize(string text)
        {
            return text;
        }
    }

    public static class UrlHelperExtensions
    {
        /// <summary>
        /// A site path ("/", "/Home") under the application's own path.
        /// </summary>
        public static string ContentWithAppPath(this UrlHelper url, string path)
        {
            return url.Content("~/" + (path ?? string.Empty).TrimStart('/'));
        }
    }
}
