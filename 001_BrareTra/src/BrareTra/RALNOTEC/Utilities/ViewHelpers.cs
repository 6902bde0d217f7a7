using System.Web.Mvc;

namespace BrareTra.RALNOTEC.Utilities
{
    /// <summary>
    /// Names of form fields as the view writes them (TypeaheadExtensions).
    /// </summary>
    public static class ViewHelpers
    {
        /// <summary>
        /// The posted name of a field: the expression text under the view's field prefix (an editor
        /// template's "Parent.Child").
        /// </summary>
        public static string HTMLName(HtmlHelper html, string name)
        {
            return html.ViewData.TemplateInfo.GetFullHtmlFieldName(name);
        }
    }
}
