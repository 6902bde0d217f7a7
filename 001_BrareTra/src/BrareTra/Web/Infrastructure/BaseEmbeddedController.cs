using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Web.ViewModels.Embedded;

namespace BrareTra.Web.Infrastructure
{
    /// <summary>
    /// Base of the embedded screens (embedded devices, embedded profiles): each finds one embedded
    /// (a copier or a profile) by its id, validates it on update and maps it to its page's model. Written from its callers.
    /// </summary>
    public abstract class BaseEmbeddedController<T> : BaseController
    {
        /// <summary>
        /// The embedded with this id, or null when there is none.
        /// </summary>
        protected abstract T GetEmbedded(int id);

        protected abstract ValidateResult UpdateEmbedded(T toUpdate);

        /// <summary>
        /// The embedded as its page's model.
        /// </summary>
        protected abstract EmbeddedViewModel MapToViewModel(T toMap);

        /// <summary>
        /// Whether the signed-in user manages the devices of this label. This program keeps no device labels
        /// nor rights by label: a device without one is managed by every user the screen's policy lets in.
        /// </summary>
        protected bool CanManage(string label)
        {
            return string.IsNullOrEmpty(label);
        }
    }
}
