using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Web.ViewModels.Queue
{
    /// <summary>
    /// The page of the queues registered with Google Cloud Print that have a public link: the
    /// paging its list is asked for with.
    /// </summary>
    public class PublicGoogleViewModel
    {
        public PublicGoogleViewModel(PagingInfo pagingInfo)
        {
            PagingInfo = pagingInfo;
        }

        public PagingInfo PagingInfo { get; private set; }
    }
}
