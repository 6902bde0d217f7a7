/*
 * An empty view model for the pending job list that carries no data.
 */
using System.Web;

namespace BrareTra.RALNOTEC.Web.ViewModels.PendingJob
{
    public class IndexViewModel
    {
    }
}
