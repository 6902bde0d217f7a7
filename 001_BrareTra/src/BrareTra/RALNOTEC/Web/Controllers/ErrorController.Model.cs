namespace BrareTra.RALNOTEC.Web.Controllers
{
    public partial class ErrorController
    {
        /// <summary>
        /// The message of the error that brought the user here, or null when none is known.
        /// </summary>
        private string GetModel()
        {
            var error = HttpContext.Server.GetLastError();
            return error == null ? null : AddSupplement(error).Message;
        }
    }
}
