namespace BrareTra.Web.Models
{
    /// <summary>
    /// The message of a JSON answer whose call did what it was asked (a package or logo uploaded).
    /// </summary>
    public enum JsonResultType
    {
        Success = 0
    }
}
