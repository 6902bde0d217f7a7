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
    }
}
