/*
 * The constructor writes the opening container div at once through StartWrapper, and EndWrapper
 * writes its one closing div. Everything written between construction and EndWrapper therefore
 * sits inside the container.
 */
using System.Web;
using System.Web.Mvc;

namespace BrareTra.Web.Infrastructure
{
    /// <summary>
    /// Wraps a web grid in a div with the ralnotec-webgrid-container class.
    /// </summary>
    public class LanraRixGridContainerWrapper<TModel> : HTMLWrapper<TModel>
    {
        public LanraRixGridContainerWrapper(HtmlHelper<TModel> html, string id, string updateUrl, string criteriaId, object htmlAttributes, string busyMessage) : base(html)
        {
            StartWrapper();
        }

        public override void StartWrapper()
        {
            this.writer.Write(base.TagBuilder(
                tag: "div",
                classes: "ralnotec-webgrid-container",
                tagRenderMode: TagRenderMode.StartTag,
                htmlAttributes: null));
        }

        /// <summary>
        /// Closes only the single div that StartWrapper opened, so any tag added to StartWrapper
        /// needs a matching end tag here.
        /// </summary>
        protected override void EndWrapper()
        {
            this.writer.Write(base.TagBuilder(
                tag: "div",
                classes: null,
                tagRenderMode: TagRenderMode.EndTag,
                htmlAttributes: null));
        }
    }
}
