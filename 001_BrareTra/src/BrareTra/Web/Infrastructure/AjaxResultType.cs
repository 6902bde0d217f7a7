namespace BrareTra.Web.Infrastructure
{
    /// <summary>
    /// The available ajax result types.
    /// </summary>
    public enum AjaxResultType
    {
        /// <summary>
        /// Successful ajax call.
        /// </summary>
        Success = 0,

        /// <summary>
        /// There are validation Errors.
        /// </summary>
        ValidationErrors = 1,

        /// <summary>
        /// The call failed its checks (ValidationErrors).
        /// </summary>
        ValidateFailed = ValidationErrors,

        /// <summary>
        /// Redirect to the given location.
        /// </summary>
        Redirect = 2,

        /// <summary>
        /// Make the caller of the ajax call handle the result.
        /// </summary>
        Custom = 3,

        /// <summary>
        /// Refresh the current page.
        /// </summary>
        Reload = 4,

        /// <summary>
        /// Redirect to the given location without history.
        /// </summary>
        RedirectWithOutHistory = 5
    }
}
