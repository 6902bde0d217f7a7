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
    }
}
