/*
 * Wraps search filter content in nested divs. StartWrapper, called from the constructor, opens
 * five divs that stay open and writes a Filters heading inside its own closed div, so content
 * written afterwards falls inside panel-body-content. EndWrapper writes five closing div tags, one
 * for each div still open, innermost first.
 */
using System.Web;
using System.Web.Mvc;

namespace BrareTra.Web.Infrastructure
{
    /// <summary>
    /// Wrapper class that wraps content in search panel bootstrap tags.
    /// </summary>
    public class SearchPanelWrapper<TModel> : HTMLWrapper<TModel>
    {
        /// <summary>
        /// Only html is passed on, and the markup written is the same whatever the remaining
        /// arguments hold.
        /// </summary>
        public SearchPanelWrapper(HtmlHelper<TModel> html, string id, bool showSearchButton, bool autoSearch, bool useFormElement, bool showHeader) : base(html)
        {
            StartWrapper();
        }

        /// <summary>
        /// Start the search panel bootstrap tags.
        /// </summary>
        public override void StartWrapper()
        {
            // Outermost div, a full-width column, closed by the last end tag in EndWrapper.
            this.writer.Write(base.TagBuilder(
                tag: "div",
                classes: "col-md-12",
                tagRenderMode: TagRenderMode.StartTag,
                htmlAttributes: null));
           
            this.writer.Write(base.TagBuilder(
                tag: "div",
                classes: "panel panel-default",
                tagRenderMode: TagRenderMode.StartTag,
                htmlAttributes: null));
           
            // Under Bootstrap's collapse styles, the collapse class keeps the body hidden until
            // something toggles it.
            this.writer.Write(base.TagBuilder(
                 tag: "div",
                 classes: "panel-collapse collapse",
                 tagRenderMode: TagRenderMode.StartTag,
                 htmlAttributes: null));

            this.writer.Write(base.TagBuilder(
                 tag: "div",
                 classes: "panel-body",
                 tagRenderMode: TagRenderMode.StartTag,
                 htmlAttributes: null));

            // The heading div is opened and closed inside StartWrapper, so it adds nothing to the
            // count EndWrapper must close.
            this.writer.Write(base.TagBuilder(
             tag: "div",
             classes: "panel-body-heading",
             tagRenderMode: TagRenderMode.StartTag,
             htmlAttributes: null));
            this.writer.Write("<h5>Filters</h5>");
            this.writer.Write(base.TagBuilder(
            tag: "div",
            classes: null,
            tagRenderMode: TagRenderMode.EndTag,
            htmlAttributes: null));

            // Innermost open div; content written between construction and EndWrapper lands here.
            this.writer.Write(base.TagBuilder(
                 tag: "div",
                 classes: "panel-body-content",
                 tagRenderMode: TagRenderMode.StartTag,
                 htmlAttributes: null));
        }

        /// <summary>
        /// End the search panel bootstrap tags.
        /// </summary>
        protected override void EndWrapper()
        {
            // The five end tags close, in order, panel-body-content, panel-body, the collapse div,
            // the panel and the column. Adding or removing a start tag above needs the same change
            // here.
            this.writer.Write(base.TagBuilder(
                tag: "div",
                classes: null,
                tagRenderMode: TagRenderMode.EndTag,
                htmlAttributes: null));

            this.writer.Write(base.TagBuilder(
                tag: "div",
                classes: null,
                tagRenderMode: TagRenderMode.EndTag,
                htmlAttributes: null));

            this.writer.Write(base.TagBuilder(
                            tag: "div",
                            classes: null,
                            tagRenderMode: TagRenderMode.EndTag,
                            htmlAttributes: null));

            this.writer.Write(base.TagBuilder(
                            tag: "div",
                            classes: null,
                            tagRenderMode: TagRenderMode.EndTag,
                            htmlAttributes: null));

            this.writer.Write(base.TagBuilder(
                            tag: "div",
                            classes: null,
                            tagRenderMode: TagRenderMode.EndTag,
                            htmlAttributes: null));
        }
    }
}
