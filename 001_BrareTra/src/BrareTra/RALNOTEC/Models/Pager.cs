namespace BrareTra.RALNOTEC.Models
{
    /// <summary>
    /// Paging by page number (1 the first) and page size; the search it is handed sets TotalItems.
    /// </summary>
    public class Pager : PagingInfo
    {
        public Pager(int pageNumber, int pageSize)
        {
            PageIndex = pageNumber - 1;
            PageSize = pageSize;
        }
    }
}
