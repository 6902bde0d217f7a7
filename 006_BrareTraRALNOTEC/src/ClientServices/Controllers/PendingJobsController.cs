/*
 * Lets a signed-in user save a job to hold for later and list their own held jobs. Both actions
 * key on the current user's id, so a client can neither save nor read jobs under another user's
 * id.
 */
using System.Web;
using System.Web.Http;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.ClientServices.Controllers
{
    public class PendingJobsController : BaseController
    {
        private readonly IJobService _jobService;
        private readonly IComputerService _computerService;

        public PendingJobsController(IJobService jobService, IComputerService computerService)
        {
            _jobService = jobService;
            _computerService = computerService;
        }

        [Authorize]
        [HttpPost]
        public IHttpActionResult SavePendingJob(JobSubmission toSave)
        {
            if (toSave == null)
                return BadRequest("JobSubmission:Can not be null");
            // Any UserId sent by the client is overwritten with the caller's own id before the
            // pending job is created.
            toSave.UserId = CurrentUser.UserId;
            return ValidateActionResult(_jobService.CreatePendingJob(new PendingJob(toSave)));
        }


        [HttpGet]
        [Authorize]
        public IHttpActionResult GetPendingJobs()
        {
            return Ok(_jobService.GetPendingJobsForUser(CurrentUser.UserId));
        }
    }
}
