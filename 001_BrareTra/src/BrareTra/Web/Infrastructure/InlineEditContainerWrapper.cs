/*
 * Writes an inline-edit container. The constructor opens a div and an anchor at once, so content
 * written next lands inside the anchor. EndWrapper closes the anchor, adds a pencil icon span and
 * closes the div.
 */
using System.Web;
using System.Web.Mvc;

namespace BrareTra.Web.Infrastructure
{
	public class InlineEditContainerWrapper : HTMLWrapper
	{
		public InlineEditContainerWrapper(ViewContext viewContext, string formOpeningTag, TagBuilder container) : base(viewContext)
		{
			StartWrapper();
		}

		public override void StartWrapper()
		{
			this.writer.Write(base.TagBuilder(
				tag: "div",
				classes: null,
				tagRenderMode: TagRenderMode.StartTag,
				htmlAttributes: null));
			this.writer.Write(base.TagBuilder(
				tag: "a",
				classes: null,
				tagRenderMode: TagRenderMode.StartTag,
				htmlAttributes: null));
		}

		protected override void EndWrapper()
		{
			this.writer.Write(base.TagBuilder(
				tag: "a",
				classes: null,
				tagRenderMode: TagRenderMode.EndTag,
				htmlAttributes: null));

			// The icon is written after the anchor closes, so it sits outside the link but inside
			// the div.
			this.writer.Write(
				string.Format(
					"<span class=\"fal fa-lg fa-pencil\">&nbsp;</span>"
			));

			this.writer.Write(base.TagBuilder(
				tag: "div",
				classes: null,
				tagRenderMode: TagRenderMode.EndTag,
				htmlAttributes: null));

		}
	}
}
