/*
 * Wraps content in one div with the simple-collapse-wrapper class. The constructor opens it
 * through StartWrapper, and EndWrapper writes the single closing tag.
 */
using System.Web;
using System.Web.Mvc;

namespace BrareTra.Web.Infrastructure
{
    public class SimpleCollapseWrapper<TModel> : HTMLWrapper<TModel>
    {
        /// <summary>
        /// The markup does not change with text or id; only html reaches the base.
        /// </summary>
        public SimpleCollapseWrapper(HtmlHelper<TModel> html, string text, string id) : base(html)
        {
            StartWrapper();
        }

        public override void StartWrapper()
        {
            this.writer.Write(base.TagBuilder(
                tag: "div",
                classes: "simple-collapse-wrapper",
                tagRenderMode: TagRenderMode.StartTag,
                htmlAttributes: null));
        }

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
