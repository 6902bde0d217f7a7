using System.Globalization;
using System.Web;

namespace Globalization
{
    /// <summary>
    /// The site's culture for the pages' scripts: Localization.CultureTags() writes it as attributes of a
    /// directive that formats numbers and dates (culture="en-US" language="en").
    /// </summary>
    public static class Localization
    {
        public static IHtmlString CultureTags()
        {
            var culture = CultureInfo.CurrentCulture;
            return new HtmlString("culture=\"" + HttpUtility.HtmlAttributeEncode(culture.Name) + "\" language=\"" + HttpUtility.HtmlAttributeEncode(culture.TwoLetterISOLanguageName) + "\"");
        }
    }
}
