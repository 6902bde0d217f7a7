/*
 * Declares an empty view model whose only constructor does nothing.
 */
using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.Language.Resources;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Web.ViewModels.MyPendingJobs
{
    public class IndexViewModel
    {
        public IndexViewModel()
        {
        }


    }
}
