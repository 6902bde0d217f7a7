using System.Linq;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Security;
using System.Web;
using System.Web.Http;
using System.Web.Http.ModelBinding;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Rules;
using Newtonsoft.Json;

namespace BrareTra.RALNOTEC.ClientServices.Controllers
{
    using Job = BrareTra.RALNOTEC.Models.Job;

    /// <summary>
    /// DESCRIPTION: Manages the creation of jobs
    /// </summary>
    public class JobsController : BaseController
    {
        /// <summary>
        /// GetCurrentClassLogger names the logger after this class. The field is static, so every
        /// controller instance shares one logger.
        /// </summary>
        private static NLog.ILogger _logger = NLog.LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Web API builds a new controller for each request, so these service references are never
        /// shared between requests.
        /// </summary>
        private IJobService _jobService = null;
        private IRuleService _ruleService = null;
        private ISettingsRetrieveService _settingsService = null;
        private IPrinterService _printerService = null;
        private IUserService _userService = null;
        private IComputerService _computerService = null;
        private ICustomFieldService _fieldService = null;
        
        /// <summary>
        /// NoInlining keeps each marked method as its own stack frame, so stack traces and
        /// caller-based lookups see the method under its own name.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public JobsController(
                IJobService jobService,
                IRuleService ruleService,
                ISettingsRetrieveService settingsService,
                IPrinterService printerService,
                IUserService userService,
                IComputerService computerService,
                ICustomFieldService fieldService)
        {
            _jobService = jobService;
            _ruleService = ruleService;
            _settingsService = settingsService;
            _printerService = printerService;
            _userService = userService;
            _computerService = computerService;
            _fieldService = fieldService;
        }

        /// <summary>
        /// Create a job , rules may decide to block the job
        /// as part of the API output we provide a list of transactions actually created ofr this particular job.
        /// API will create a COST/ALLOC/Charge
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Authorize]
        [HttpPost]
        public IHttpActionResult CreateJob([FromBody]JobSubmission toCreate)
        {
            if (toCreate == null)
                return BadRequest("JobSubmission:Can not be null");
            // The job is recorded for the signed-in user.
            toCreate.UserId = CurrentUser.UserId;
            return ValidateActionResult(_jobService.CreateJob(new Job(toCreate)));
        }
        /// <summary>
        /// Used when a job is received via a disconnected event.
        /// Used only when the printer/server is not responsive for some reason.
        ///
        /// Will not stop the job or delete the job
        /// It is used only for tracking and running any rules
        /// that should be applied.
        ///
        /// It does not create a 'charge'
        /// </summary>
        /// <param name="disconnectedJob"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [HttpPost]
        [Authorize]
        [Route("printapi/disconnectedjobs")]
        public IHttpActionResult ProcessDisconnectedJob([FromBody]Job disconnectedJob)
        {
            
            // The job is recorded for the signed-in user. Nothing here charges or stops the print,
            // so a retried post has no cost effect in this method.
            if (disconnectedJob == null)
                return BadRequest("Job:Can not be null");
            disconnectedJob.UserId = CurrentUser.UserId;
            return ValidateActionResult(_jobService.CreateJob(disconnectedJob, PAJobBalanceOption.Ignore));
        }
		/// <summary>
        /// Creates a cost transaction for an anonymous job. This serivce is only applicable when PA is licensed as 
        /// a public print manage server. The service creates a job with a fixed system user/login. 
        /// The cost of the print job as determimned by block pricing is associated 
        /// to the SYSTEM user's account. An administrator can then view balancing reports to identify the
        /// anonymous print jobs of their users. 
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [HttpPost]
        [Route("printapi/anonymousjobs")]
        public IHttpActionResult CreateAnonymousJob([FromBody]JobSubmission toCreate)
        {
            
            // This route carries no Authorize attribute, unlike the other actions, so it is
            // reachable by callers without credentials.
            return null;
        }

        /// <summary>
        /// API to create a Job cancelled event, when the native spooler fails to cancel
        /// the job.
        /// Client's should only send the minimal information necessary. It should have all the
        /// corresponding printer information that maps to the printer in PA.
        /// DataUse, PaperCount, ReservedCount can be left as is, since the stored proc sp_jobCancel
        /// will resolve them by caluclating the current data use from the available information.
        /// </summary>
        /// <param name="jobInfo"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Authorize]
        [HttpPost]
        [Route("printapi/jobs/cancelevent/{jobCancelReason}")]
        public IHttpActionResult CreateJobCancelEvent([FromBody]JobSubmission jobInfo, int jobCancelReason, string eventMesg = null)
        {
            
            // jobCancelReason comes from the route segment and must parse as an int, or the route
            // does not match. eventMesg is not in the template, so it binds from the query string
            // and is null when absent.
            if (jobInfo == null)
                return BadRequest("JobSubmission:Can not be null");
            _jobService.CreateEvent(PAJobEventType.JobCancelledRules, CurrentUser.UserId, jobInfo,
                cancelReason: (PAJobCancellationReason)jobCancelReason, customCancelMessage: eventMesg);
            return Ok();
        }
      
    }
}
