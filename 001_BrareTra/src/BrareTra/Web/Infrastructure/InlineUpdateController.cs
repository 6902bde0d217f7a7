using BrareTra.RALNOTEC.Models;
using System.Web;
using System.Web.Mvc;

namespace BrareTra.Web.Infrastructure
{
    /// <summary>
    /// Abstract: only derived controllers are instantiated.
    /// </summary>
    public abstract class InlineUpdateController : BaseController
    {
        /// <summary>
        /// The list move a list screen posts (First, Up, Down, Last, any case).
        /// </summary>
        protected PAListOrderType GetOrderActionEnumValue(string orderAction)
        {
            return (PAListOrderType)System.Enum.Parse(typeof(PAListOrderType), orderAction, true);
        }

        /// <summary>
        /// A message for the next page the user sees (TempData "Notification", with its type).
        /// </summary>
        protected void SetNotification(string message, NotificationType type)
        {
            TempData["Notification"] = message;
            TempData["NotificationType"] = type;
        }

        /// <summary>
        /// Drops the site's cached copies of changed data; the site caches only settings and the
        /// licence, so there is nothing to drop for the screens that call it.
        /// </summary>
        protected void ClearAppDataCache()
        {
        }
    }

    public enum NotificationType
    {
        Success,
        Warning,
        Error
    }
}
