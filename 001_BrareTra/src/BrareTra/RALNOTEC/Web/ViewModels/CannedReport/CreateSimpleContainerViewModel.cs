/*
 * Container edit form fields plus the sub-report created with it.
 */
namespace BrareTra.RALNOTEC.Web.ViewModels.CannedReport
{
    public class CreateSimpleContainerViewModel : EditContainerViewModel
        {
        public CreateSubReportViewModel SubReportViewModel { get; set; }
    }
}
