/*
 * Edit form for a simple container, adding its single sub-report as Instance.
 */
using BrareTra.RALNOTEC.Models;
using System.Web;

namespace BrareTra.RALNOTEC.Web.ViewModels.CannedReport
{
    public class EditSimpleContainerViewModel : EditContainerViewModel
    {

        public SubReportViewModel Instance
        {
            get;
            set;
        }
    }
}
