namespace BrareTra.Web.Infrastructure
{
    /// <summary>
    /// The available result data types for an ajax call.
    /// </summary>
    public enum AjaxResultDataType
    {
        /// <summary>
        /// The result of the ajax call is JSON.
        /// </summary>
        Json = 1,

        /// <summary>
        /// The result of the ajax call is HTML.
        /// </summary>
        Html = 2
    }
}
