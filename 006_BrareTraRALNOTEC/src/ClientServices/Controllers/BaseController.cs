using System.ComponentModel.DataAnnotations;
using System.Net.Http;
using System.Web.Http;
using BrareTra.RALNOTEC.Authentication;
using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.ClientServices.Controllers
{
    public abstract class BaseController : ApiController
    {
        private AuthenticatedUser _authUser;
        /// <summary>
        /// CurrentUser has only a getter; derived controllers change the user through
        /// SetCurrentUser.
        /// </summary>
        public AuthenticatedUser CurrentUser { get; }

        protected void SetCurrentUser(AuthenticatedUser toSet)
        {
        }

        /// <summary>
        /// Turns a ValidateResult into an action result, so actions can return validation outcomes
        /// directly.
        /// </summary>
        protected ValidateResultActionResult ValidateActionResult(ValidateResult result)
        {
            return null;
        }

        protected bool IsRemoteRequest(ApiServer targetServer)
        {
            return false;
        }

        protected string CurrentToken { get; }
    }
}
