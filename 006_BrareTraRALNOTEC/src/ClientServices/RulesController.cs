using AutoMapper;
using Newtonsoft.Json;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Licensing;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.PerformanceMetrics;
using BrareTra.RALNOTEC.Rules;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Web.Http;
using System.Web.Http.Description;

namespace BrareTra.RALNOTEC.ClientServices
{
    /// <summary>
    /// All three endpoints are PUT actions that take a JobSubmission from the request body, so
    /// clients send the job rather than query-string values.
    /// </summary>
    public class RulesController : Controllers.BaseController
    {
        //we will init these in the constructor
        private IRuleService _ruleService;
        /// <summary>
        /// The services are supplied by the dependency resolver when Web API builds the controller
        /// for each request, not shared across requests by this class.
        /// </summary>
        private IPaperSizeService _sizeService;
        private ICustomFieldService _fieldService;
        private IJobService _jobService;
        private IQueueService _queueService;
        private IUserService _userService;
        private ISettingsRetrieveService _settingsService;
        private IPAPerformanceMetricsWriter _perfWriter;
        private IComputerService _computerService;

        //statics
        private static NLog.ILogger Logger = NLog.LogManager.GetCurrentClassLogger();

        /// <summary>
        /// NoInlining keeps this constructor in its own stack frame; every member here carries it,
        /// so the JIT never folds any of them into a caller.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public RulesController(IRuleService ruleService,
            IPaperSizeService sizeService,
            ICustomFieldService fieldService,
            IJobService jobService,
            IQueueService queueService,
            IUserService userService,
            ISettingsRetrieveService settingsService,
            IPAPerformanceMetricsWriter perfWriter,
            IComputerService computerService
            )
        {
            _ruleService = ruleService;
            _sizeService = sizeService;
            _fieldService = fieldService;
            _jobService = jobService;
            _queueService = queueService;
            _userService = userService;
            _settingsService = settingsService;
            _perfWriter = perfWriter;
            _computerService = computerService;
        }

        /// <summary>
        /// Determines the proper auth option for a job, consulting 
        /// a series of different settings starting at the global (default) 
        /// level, then moving through any user, queue, and group overrides
        /// </summary>
        /// <param name="checkFor"></param>
        [HttpPut]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IHttpActionResult GetAuthOption(JobSubmission checkFor)
        {
            if (checkFor == null)
                return BadRequest("JobSubmission:Can not be null");
            // The computer's own option, else the global client setting.
            return Ok(_settingsService.GetAuthOptionForComputer(checkFor.ComputerName));
        }

        /// <summary>
        /// Returns an instance of BrareTra.RALNOTEC.Models.AuthenticationDTO that indicates
        /// what security fields should be collected prior to print submission, A null value
        /// will be returned if cause is specified (like a cancel reason or RulesFail)
        /// </summary>
        /// <param name="toProcess"></param>
        [HttpPut]
        [Authorize]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IHttpActionResult GetFieldsForJob([FromBody]BrareTra.RALNOTEC.Models.JobSubmission toProcess)
        {
            // Per its summary, a null DTO is a valid outcome when the job carries a cause such as
            // a cancel reason or RulesFail.
            if (toProcess == null)
                return BadRequest("JobSubmission:Can not be null");
            RuleResults results = _ruleService.GetCustomFieldsForJob(toProcess);
            if (results.CancelReason != PAJobCancellationReason.None)
                return Ok<object>(null);
            return Ok(results.CustomFieldList);
        }

        /// <summary>
        /// Runs the given (already normalized) job through the rules engine, using
        /// the given queue. The queue should have already been authenticated and validated
        /// as the rules engine doesn't check any of that, and doesn't need to.
        /// </summary>
        /// <param name="toProcess"></param>
        [HttpPut]
        [Authorize]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public async Task<IHttpActionResult> Process([FromBody]JobSubmission toProcess, PAJobProcessingStage startStage, PAJobProcessingStage stopAfterStage)
        {
            // Process runs the job between the stage it starts at and the stage it stops after;
            // queue authentication and validation must already be done, because the rules engine
            // does not repeat them.
            if (toProcess == null)
                return BadRequest("JobSubmission:Can not be null");
            RuleResults results = _ruleService.ProcessRulesForJob(toProcess, startStage, stopAfterStage);
            var processed = Common.SafeMapper.Map<RuleResults, ProcessJobResult>(results);
            // the price profile a rule set fills the same result (its unit costs and price option)
            if (results.PriceProfile != null)
                Common.SafeMapper.Map(results.PriceProfile, processed);
            return Ok(processed);
        }
    }
}
