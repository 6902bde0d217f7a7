using BrareTra.RALNOTEC.Models;

namespace BrareTra.Web.Infrastructure
{
    /// <summary>
    /// Base of the embedded screens (embedded devices, embedded profiles): each finds one embedded
    /// (a copier or a profile) by its id and validates it on update. Written from its callers.
    /// </summary>
    public abstract class BaseEmbeddedController<T> : BaseController
    {
        /// <summary>
        /// The embedded with this id, or null when there is none.
        /// </summary>
        protected abstract T GetEmbedded(int id);

        protected abstract ValidateResult UpdateEmbedded(T toUpdate);
    }
}
