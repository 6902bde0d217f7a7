using System;
using System.IO;
using System.Web.Mvc;

namespace BrareTra.Web.Infrastructure
{
    /// <summary>
    /// Base class for constructing html wrappers that wrap the given content
    /// These classes are used in conjunction with the using block to correctly place html that will be embedded
    /// at the end of the "using" block
    /// </summary>
    /// <typeparam name="TModel">The model type used in the model helpers</typeparam>
    public abstract class HTMLWrapper<TModel>:HTMLWrapper
    {
        /// <summary>
        /// Construct a HTML Wrapper object
        /// </summary>
        /// <param name="html">The html being wrapped</param>
        protected HTMLWrapper(HtmlHelper<TModel> html) : base(html)
        {
        }
    }

    /// <summary>
    /// Base class for constructing html wrappers that wrap the given content
    /// These classes are used in conjunction with the using block to correctly place html that will be embedded
    /// at the end of the "using" block
    /// </summary>
    public abstract class HTMLWrapper: IDisposable
    {
        /// <summary>
        /// Guards EndWrapper so that closing markup is written at most once even if Dispose is
        /// called repeatedly.
        /// </summary>
        private bool _disposed = false;

        /// <summary>
        /// The view's output, where the wrapper writes its tags.
        /// </summary>
        protected TextWriter writer;

        /// <summary>
        /// What a panel shows in its heading, body and footer; null leaves that part out.
        /// </summary>
        protected Func<object> headerContent, bodyContent, footerContent;

        /// <summary>
        /// The CSS classes of the wrapped body.
        /// </summary>
        protected string additionalClasses = string.Empty;

        /// <summary>
        /// Perform the start of the html tag
        /// </summary>
        public abstract void StartWrapper();

        /// <summary>
        /// Perform the closing of the html tag
        /// </summary>
        protected abstract void EndWrapper();

        /// <summary>
        /// Construct a HTML Wrapper object
        /// </summary>
        /// <param name="html">The html being wrapped</param>
        protected HTMLWrapper(HtmlHelper html) : this(html.ViewContext)
        {
        }

        /// <summary>
        /// Construct a HTML Wrapper object that writes to the given view
        /// </summary>
        protected HTMLWrapper(ViewContext viewContext)
        {
            writer = viewContext.Writer;
        }

        /// <summary>
        /// One tag of the wrapper: its start or end, with the classes and attributes given.
        /// </summary>
        protected string TagBuilder(string tag, string classes, TagRenderMode tagRenderMode, object htmlAttributes)
        {
            var builder = new System.Web.Mvc.TagBuilder(tag);
            if (!string.IsNullOrEmpty(classes))
                builder.AddCssClass(classes);
            builder.MergeAttributes(HtmlHelper.AnonymousObjectToHtmlAttributes(htmlAttributes));
            return builder.ToString(tagRenderMode);
        }

        /// <summary>
        /// Implements the dispose functionality for the wrapper 
        /// </summary>
        public virtual void Dispose()
        {
            // Only the first Dispose writes the closing markup; later calls do nothing visible.
            if (!_disposed)
            {
                // Runs when the using block ends, placing the closing tags after whatever content
                // the block rendered.
                EndWrapper();
            }
            // No finalizer exists, so if a wrapper is never disposed its closing tags are never
            // written.
            _disposed = true;
        }
    }
}
