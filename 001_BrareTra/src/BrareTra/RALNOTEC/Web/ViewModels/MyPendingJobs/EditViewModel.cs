using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Web.ViewModels.MyPendingJobs
{
    /// <summary>
    /// A pending job of the signed-in user and the custom fields to choose before it is saved as a job.
    /// </summary>
    public class EditViewModel
    {
        public Models.PendingJob Job { get; set; }

        public List<ChangeCustomFieldViewModel> Fields { get; set; }

        public bool IsPopup { get; set; }

        /// <summary>
        /// Null when the job doesn't exist or is another user's.
        /// </summary>
        public static Task<EditViewModel> CreateAsync(ICustomFieldService customFieldService, Models.User activeUser, IJobService jobService, int id)
        {
            var job = jobService.GetPendingJob(id);
            if (job == null || activeUser == null || job.UserId != activeUser.UserId)
                return System.Threading.Tasks.Task.FromResult<EditViewModel>(null);

            var fields = customFieldService.GetAllFields().Select(f => new ChangeCustomFieldViewModel
            {
                FieldId = f.FieldId,
                FieldType = f.FieldType,
                Caption = f.Caption
            }).ToList();
            return System.Threading.Tasks.Task.FromResult(new EditViewModel { Job = job, Fields = fields });
        }
    }
}
