using System;
using System.Text;
using System.Web;
using BrareTra.RALNOTEC.Embedded;
using BrareTra.RALNOTEC.EmbeddedCommunication;

namespace BrareTra.RALNOTEC.Web.Helpers
{
    /// <summary>
    /// A copier's options as its page writes them: a list of the functions its terminal offers
    /// (IsSupportedFeature). Written from its caller, EmbeddedDevice's MapToViewModel.
    /// </summary>
    public class EmbeddedOptionsHtmlHelper
    {
        private readonly EmbeddedCopier _copier;

        public EmbeddedOptionsHtmlHelper(EmbeddedCopier copier)
        {
            _copier = copier;
        }

        public string HtmlSet()
        {
            var html = new StringBuilder("<ul class=\"embedded-options\">");
            foreach (eFeatureID feature in Enum.GetValues(typeof(eFeatureID)))
            {
                if (_copier.IsSupportedFeature(feature))
                    html.Append("<li>").Append(HttpUtility.HtmlEncode(feature.ToString())).Append("</li>");
            }
            return html.Append("</ul>").ToString();
        }
    }
}
