using BrareTra.Web.Infrastructure;

namespace BrareTra.RALNOTEC.Web.ViewModels.Queue
{
    /// <summary>
    /// Queue list grid page; GoogleEnabled tells the view whether Google-related options apply.
    /// </summary>
    public class QueueListViewModel : PA7WebGridPage
    {
        public bool GoogleEnabled { get; set; }
    }
}
