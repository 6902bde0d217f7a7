/*
 * Serves the held ("secure") print job API for signed-in users: listing, counting, creating,
 * uploading and downloading payloads, releasing to a queue, and deleting. A job is made in two
 * steps: CreateJob stores it as WaitingForPayload and returns a payload URL, then the client PUTs
 * the data to SubmitJobPayload, which writes it under the queue server and marks the payload
 * available. Release and delete actions look jobs up by id and act only on those whose
 * SubmittedByUserId is the caller's, so a job owned by someone else answers NotFound as if absent.
 * Every queue id passes through GetQueueOrRoute, which turns the data-layer row into the model the
 * secure and release services take.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BrareTra.RALNOTEC.ClientServices.Infrastructure;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Secure;
using System.Net.Http;
using System.Threading.Tasks;
using System.Web.Http;
using Queue = BrareTra.RALNOTEC.Models.Queue;
using QueueGroup = BrareTra.RALNOTEC.Models.QueueGroup;

namespace BrareTra.RALNOTEC.ClientServices.Controllers
{
    public class SecureJobsController : BaseReleaseController
    {
        private IQueueService _queueService;

        private ISettingsRetrieveService _settingsService;

        private IUserService _userService;

        /// <summary>
        /// The secure and release services and the web API factory go to the base controller, which
        /// exposes them here as _secureService and _releaseService.
        /// </summary>
        public SecureJobsController(IQueueService queueService, ISettingsRetrieveService settingsService, ISecureService secureService, IUserService userService, IReleaseService releaseService, IWebApiServiceFactory webApiFactory)
            : base(secureService, releaseService, webApiFactory)
        {
            _queueService = queueService;
            _settingsService = settingsService;
            _userService = userService;
        }

        [Authorize]
        [HttpGet]
        [Route("printapi/securejobs/list/queue/{queueId}/{pageSize:int?}/{pageIndex:int?}/{sortAsc:bool?}")]
        public IHttpActionResult GetForUserAndQueue(int queueId, int pageSize = 0, int pageIndex = 0, bool sortAsc = false)
        {
            // Route segments left out fall back to 0, 0 and false, so an unsorted request is sent
            // to the service as DESC.
            var pageInfo = new PagingInfo { PageIndex = pageIndex, PageSize = pageSize, SortDirection = sortAsc ? "ASC" : "DESC" };
            int totalCount;
            // totalCount comes back through the out parameter and is returned beside the page, so
            // a client can work out how many pages exist.
            var jobs = _secureService.GetReleasableJobsForUserAndQueue(CurrentUser.UserId, queueId, pageInfo, out totalCount);
            return Ok(new { jobs, totalCount });
        }

        [Authorize]
        [HttpGet]
        [Route("printapi/securejobs/queue/{queueId}/{secureJobId}")]
        public IHttpActionResult GetForUserAndQueue(int queueId, int secureJobId)
        {
            var job = _secureService.GetReleasableJobForUserAndQueue(CurrentUser.UserId, queueId, secureJobId);
            if (job == null)
                return NotFound();
            return Ok(job);
        }

        [Authorize]
        [HttpGet]
        [Route("printapi/securejobs/count")]
        public IHttpActionResult GetCountForUser()
        {
            // The count is taken from the full list of releasable jobs, so the whole list is
            // fetched to produce it.
            return Ok(_secureService.GetReleasableJobsForUser(CurrentUser.UserId).Count);
        }

        [Authorize]
        [HttpPost]
        [Route("printapi/securejobs/{dataType}")]
        public IHttpActionResult CreateJob([FromBody] JobSubmission toSecure, PASecureJobDataType dataType = PASecureJobDataType.Raw)
        {
            // Held at the queue of the printer it was printed to, until its data comes (SubmitJobPayload).
            var printedTo = toSecure?.DeviceId == null ? null : _queueService.GetQueueByLogicalPrinterId(toSecure.DeviceId.Value, false);
            // A missing body, a body without DeviceId, or an unknown printer all end here, so the
            // lines below only run with a body and a queue.
            if (printedTo == null)
                return NotFound();
            int bwPages, colorPages;
            // Without stored settings a default SecureSettings is used, so the fields read below
            // always have a value.
            var secureSettings = _settingsService.GetSecureSettings() ?? new SecureSettings();
            var expireInDays = secureSettings.DefaultJobsExpireInDays;
            // Expiry example: DefaultJobsExpireInDays 7 gives now plus 7 days, while 0 or a
            // negative value gives DateTime.MaxValue, a job that does not expire; TotalPageCount
            // is 0 when no page sets were sent, and the black-and-white and colour split is
            // discarded.
            var toCreate = new SecureJob
            {
                JobIdentifier = Guid.NewGuid(), SubmittedByUserId = CurrentUser.UserId, SubmittedFrom = toSecure.ComputerName, SubmissionStatus = PASecureSubmissionState.WaitingForPayload,
                DocumentName = toSecure.DocumentName, TotalPageCount = toSecure.CostDrivers?.PageSets == null ? 0 : toSecure.CostDrivers.CalculateImpressions(out bwPages, out colorPages),
                DataType = dataType, DateSubmitted = DateTime.Now, DateExpires = expireInDays > 0 ? DateTime.Now.AddDays(expireInDays) : DateTime.MaxValue, MaxReleaseCount = 1, JobDetails = toSecure,
                ReleaseCode = secureSettings.UseReleaseCodes ? NewReleaseCode(secureSettings.ReleaseCodeLength) : null
            };
            // The printer's queue id is resolved again through GetQueueOrRoute so the service gets
            // the model with its server rather than the data-layer row.
            var result = _secureService.CreateSecureJob(toCreate, GetQueueOrRoute(printedTo.QueueId));
            // A failed creation returns the validation result and no payload URL, so no upload can
            // follow.
            if (!result.Success)
                return ValidateActionResult(result);
            // SecureJobId is read from toCreate as it stands after CreateSecureJob; PayloadUrl
            // names the route served by GetJobPayload and SubmitJobPayload.
            return Ok(new SecureSubmitResult { SecureJobId = toCreate.SecureJobId, JobIdentifier = toCreate.JobIdentifier.ToString(), PayloadUrl = "printapi/securejobs/payload/" + toCreate.JobIdentifier, ReleaseCode = toCreate.ReleaseCode });
        }

        /// <summary>
        /// Digits that release the job without sign-in (ReleaseJobForCode).
        /// </summary>
        private static string NewReleaseCode(int length)
        {
            // One random byte per digit; each byte b becomes the digit b % 10, so bytes 37, 250
            // and 4 give "704", and a length of 0 gives an empty code.
            var random = new byte[length];
            using (var generator = System.Security.Cryptography.RandomNumberGenerator.Create())
                generator.GetBytes(random);
            return string.Concat(random.Select(b => (char)('0' + b % 10)));
        }

        [Authorize]
        [HttpGet]
        [Route("printapi/securejobs/payload/{jobIdentifier}")]
        public IHttpActionResult GetJobPayload(string jobIdentifier)
        {
            var job = _secureService.GetSecureJobByIdentifier(jobIdentifier);
            // The path is built from the job's queue server, queue id and identifier, the same
            // inputs SubmitJobPayload hands to the writer; it stays null for a missing or foreign
            // job.
            var payload = job == null || job.SubmittedByUserId != CurrentUser.UserId ? null : SecurePayloadWriter.PathToPayload(_queueService.GetQueueServerForQueue(job.SubmittedToQueueId), job.SubmittedToQueueId, job.JobIdentifier);
            // File.Exists returns false for a null path, so a missing job, a foreign job and a
            // payload not yet uploaded all answer NotFound.
            if (!File.Exists(payload))
                return NotFound();
            return ResponseMessage(new HttpResponseMessage { Content = new StreamContent(File.OpenRead(payload)) });
        }

        [Authorize]
        [HttpPut]
        [Route("printapi/securejobs/payload/{jobIdentifier}")]
        public async Task<IHttpActionResult> SubmitJobPayload(string jobIdentifier)
        {
            var job = _secureService.GetSecureJobByIdentifier(jobIdentifier);
            // The same ownership check as GetJobPayload, so only the submitter can upload data for
            // a job.
            if (job == null || job.SubmittedByUserId != CurrentUser.UserId)
                return NotFound();
            // The payload goes to the server of the queue the job was submitted to, which is where
            // GetJobPayload later looks for it.
            var result = await new SecurePayloadWriter().StorePayloadAsync(Request, job, _queueService.GetQueueServerForQueue(job.SubmittedToQueueId));
            if (result.Success)
                _secureService.UpdatePayloadAvailable(job, CurrentUser);
            return ValidateActionResult(result);
        }

        [Authorize]
        [HttpPost]
        [Route("printapi/securejobs/release/{secureJobId}/{releaseToQueueId}")]
        public async Task<IHttpActionResult> ReleaseJob(int secureJobId, int releaseToQueueId, bool ignoreCompatibility = false, bool sendNotification = false)
        {
            // Only a job the signed-in user submitted is released.
            var toRelease = _secureService.GetSecureJobById(secureJobId);
            if (toRelease == null || toRelease.SubmittedByUserId != CurrentUser.UserId)
                return NotFound();
            // The release queue may differ from the queue the job was submitted to; an unknown id
            // is NotFound.
            var releaseTo = GetQueueOrRoute(releaseToQueueId);
            if (releaseTo == null)
                return NotFound();
            // The release service takes the group by reference; it starts null and whatever it is
            // set to is not used here.
            QueueGroup compatibilityGroup = null;
            // ignoreCompatibility and sendNotification come from the query string and default to
            // false.
            return Ok(_releaseService.ReleaseJob(toRelease, releaseTo, CurrentUser, ref compatibilityGroup, ignoreCompatibility, sendNotification));
        }

        [Authorize]
        [HttpPost]
        [Route("printapi/securejobs/release/{releaseToQueueId}")]
        public async Task<IHttpActionResult> ReleaseJobs(int releaseToQueueId, [FromBody] List<int> secureJobIds)
        {
            var releaseTo = GetQueueOrRoute(releaseToQueueId);
            // A missing body is treated like an unknown queue.
            if (releaseTo == null || secureJobIds == null)
                return NotFound();
            // Only the jobs the signed-in user submitted are released (as ReleaseJob and DeleteJobs).
            var toRelease = secureJobIds.Select(_secureService.GetSecureJobById).Where(j => j != null && j.SubmittedByUserId == CurrentUser.UserId).ToList();
            // Ids that match no job or a job of another user are dropped without error, so the
            // list may be empty when it reaches the release service.
            return Ok(_releaseService.ReleaseMultipleJobs(toRelease, releaseTo, CurrentUser));
        }

        [Authorize]
        [HttpPost]
        [Route("printapi/securejobs/releaseall/{releaseToQueueId}")]
        public async Task<IHttpActionResult> ReleaseAllJobs(int releaseToQueueId)
        {
            var releaseTo = GetQueueOrRoute(releaseToQueueId);
            if (releaseTo == null)
                return NotFound();
            // Every job the service reports as releasable for the caller goes to the one queue in
            // a single call.
            return Ok(_releaseService.ReleaseMultipleJobs(_secureService.GetReleasableJobsForUser(CurrentUser.UserId), releaseTo, CurrentUser));
        }

        [HttpPost]
        [Route("printapi/securejobs/releasecode/{releaseToQueueId}")]
        public async Task<IHttpActionResult> ReleaseJobForCode(int releaseToQueueId, string code)
        {
            var releaseTo = GetQueueOrRoute(releaseToQueueId);
            // An empty or missing code is refused before the release service is asked.
            if (releaseTo == null || string.IsNullOrEmpty(code))
                return NotFound();
            // Without a signed-in caller the code alone releases the job.
            return Ok(_releaseService.ReleaseJobForCode(code, releaseTo, CurrentUser, CurrentUser == null));
        }

        [Authorize]
        [HttpDelete]
        [Route("printapi/securejobs/delete/{secureJobId}")]
        public async Task<IHttpActionResult> DeleteJob(int secureJobId)
        {
            var toDelete = _secureService.GetSecureJobById(secureJobId);
            if (toDelete == null || toDelete.SubmittedByUserId != CurrentUser.UserId)
                return NotFound();
            // The deletion runs against the job's submitted queue through the base controller's
            // DeleteSecureJobImpl.
            return ValidateActionResult(await DeleteSecureJobAsync(toDelete));
        }

        [Authorize]
        [HttpDelete]
        [Route("printapi/securejobs/delete/queue/{queueId}")]
        public async Task<IHttpActionResult> DeleteJobsForQueue(int queueId)
        {
            // Results are merged so one response covers every deletion; a queue holding none of
            // the caller's jobs returns an empty result.
            var result = new ValidateResult();
            foreach (var toDelete in _secureService.GetSecureJobsForQueue(queueId))
            {
                // Jobs of other users on the same queue are skipped, not reported.
                if (toDelete.SubmittedByUserId == CurrentUser.UserId)
                    result.Merge(await DeleteSecureJobAsync(toDelete));
            }
            return ValidateActionResult(result);
        }

        [Authorize]
        [HttpPost]
        [Route("printapi/securejobs/delete/multiple")]
        public async Task<IHttpActionResult> DeleteJobs([FromBody] List<int> secureJobIds)
        {
            var result = new ValidateResult();
            // A null body is treated as an empty list; jobs are deleted one after another, and
            // unknown or foreign ids are skipped.
            foreach (var secureJobId in secureJobIds ?? new List<int>())
            {
                var toDelete = _secureService.GetSecureJobById(secureJobId);
                if (toDelete != null && toDelete.SubmittedByUserId == CurrentUser.UserId)
                    result.Merge(await DeleteSecureJobAsync(toDelete));
            }
            return ValidateActionResult(result);
        }

        [Authorize]
        [HttpDelete]
        [Route("printapi/securejobs/delete/all")]
        public async Task<IHttpActionResult> DeleteAllJobsForUser()
        {
            var result = new ValidateResult();
            // Only jobs reported as releasable for the caller are deleted here.
            foreach (var toDelete in _secureService.GetReleasableJobsForUser(CurrentUser.UserId))
                result.Merge(await DeleteSecureJobAsync(toDelete));
            return ValidateActionResult(result);
        }

        /// <summary>
        /// The queue service keeps queues as the data layer's rows; the secure and release
        /// services take the model, with its server (whose payload folder holds the jobs' data).
        /// </summary>
        private Queue GetQueueOrRoute(int queueId)
        {
            var queue = _queueService.GetQueueOrRoute(queueId);
            // A null result lets every caller answer NotFound for an unknown queue id.
            if (queue == null)
                return null;
            var mapped = Common.SafeMapper.Map<DataLayer.Queue, Queue>(queue);
            // Server is filled separately from the row's QueueServerId, giving the services the
            // folder where payloads are kept.
            mapped.Server = _queueService.GetQueueServer(queue.QueueServerId);
            return mapped;
        }

        private async Task<ValidateResult> DeleteSecureJobAsync(SecureJob toDelete)
        {
            // The queue is resolved from the job's own SubmittedToQueueId, not from any queue
            // named in the request.
            return DeleteSecureJobImpl(GetQueueOrRoute(toDelete.SubmittedToQueueId), toDelete);
        }
    }
}
