using System.Web;
using System.Web.Mvc;

namespace BrareTra.Web.Infrastructure
{
    /// <summary>
    /// Wrapper class that wraps content in bootstrap panel helper tags.
    /// </summary>
    public class PanelWrapper : HTMLWrapper
    {
        /// <summary>
        /// A panel with the title (and icon) as its heading, a body unless renderBodyDiv is false,
        /// and the buttons as its footer.
        /// </summary>
        public PanelWrapper(HtmlHelper html, string id, string title, string icon, System.Func<object, System.Web.WebPages.HelperResult> buttons, bool renderBodyDiv) : base(html)
        {
            if (title != null)
                headerContent = () => (icon == null ? "" : "<span class=\"" + HttpUtility.HtmlAttributeEncode(icon) + "\"></span> ") + HttpUtility.HtmlEncode(title);
            if (renderBodyDiv)
                bodyContent = () => null;
            if (buttons != null)
                footerContent = () => { buttons(null).WriteTo(writer); return null; };
            additionalClasses = "panel-body";
            StartWrapper();
        }

        /// <summary>
        /// Start the bootstrap panel tags.
        /// </summary>
        public override void StartWrapper()
        {
            string panelStartHtml = "<div class=\"panel panel-default\">";

            // The heading div is only written when header content is supplied. Its result is
            // appended as a string.
            if (base.headerContent != null)
            {
                panelStartHtml += "<div class=\"panel-heading\">";
                panelStartHtml += base.headerContent();
                panelStartHtml += "</div>";
            }

            this.writer.Write(panelStartHtml);
            // The body div is only opened when body content exists. EndWrapper closes it under the
            // same check, so the tags pair up.
            if (base.bodyContent != null)
            {
                string bodyStartHtml = "";

                // additionalClasses becomes the body div's class list. When it is empty, a bare
                // div is written.
                if (base.additionalClasses.Length > 0)
                {
                    bodyStartHtml += "<div class=\"" + this.additionalClasses + "\">";
                }
                else
                {
                    bodyStartHtml += "<div>";
                }

                    this.writer.Write(bodyStartHtml);
            }

        }

        /// <summary>
        /// End the bootstrap panel tags.
        /// </summary>
        protected override void EndWrapper()
        {
            if (base.bodyContent != null)
            {
                this.writer.Write("</div>");
            }

            if (base.footerContent != null)
            {
                this.writer.Write("<div class=\"panel-footer\">");
                    // footerContent writes its own output, and its return value is ignored, so it
                    // must run between these two writes.
                    this.footerContent();
                this.writer.Write("</div>");
            }

            // This closes the outer panel div opened in StartWrapper.
            this.writer.Write("</div>");
        }
    }
}
