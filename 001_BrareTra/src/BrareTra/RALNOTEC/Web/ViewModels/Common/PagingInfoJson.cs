namespace BrareTra.RALNOTEC.Web.ViewModels.Common
{
    /// <summary>
    /// Paging of the screens' lists.
    /// </summary>
    public static class PagingInfoJson
    {
        public const int DEFAULT_PAGE_SIZE = 10;
    }
}
