using System.Collections.Generic;
using System.Linq;

using BrareTra.RALNOTEC.Models;
using BrareTra.Web.Infrastructure;

namespace BrareTra.RALNOTEC.Web.ViewModels.Queue
{
    /// <summary>
    /// One page (20 queues unless the paging names a size) of the queues registered with Google
    /// Cloud Print that have a public link.
    /// </summary>
    public class PublicQueueListViewModel : PA7WebGridPage
    {
        public PublicQueueListViewModel(List<MobileQueue> queues, PagingInfo pagingInfo)
        {
            int pageCount;
            if (pagingInfo.PageSize == 0) pagingInfo.PageSize = 20;

            Info = pagingInfo;
            Items = pagingInfo.PageFromList(queues, out pageCount).ToList();
            TotalItemCount = queues.Count;
        }
    }
}
