using BrareTra.RALNOTEC.JobReport;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Web.ViewModels.JobDataView
{
    /// <summary>
    /// The data view screen's create (JobDataViewController.Create).
    /// </summary>
    public static class JobDataViewServiceExtensions
    {
        /// <summary>
        /// The view of the create form saved for the user who made it (CreatedByUser), with the columns
        /// of the view the form copies (CopyFromId) and the report it was saved from (0: none); its id,
        /// or 0 when it is refused (no name).
        /// </summary>
        public static int CreateJobDataView(this IJobDataViewService service, CreateViewModel form, Models.JobDataView toCreate, int reportId, string userName)
        {
            toCreate.UserId = toCreate.CreatedByUser?.UserId ?? 0;
            toCreate.JobColumns = form.CopyFromId != 0 ? service.GetById(form.CopyFromId)?.JobColumns : null;
            toCreate.ReportId = reportId == 0 ? (int?)null : reportId;
            toCreate.UserModified = userName;
            ValidateResult result = service.Create(toCreate);
            return result.Success ? result.SavedId : 0;
        }
    }
}
