using System;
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
        protected HTMLWrapper(HtmlHelper html)
        {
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
