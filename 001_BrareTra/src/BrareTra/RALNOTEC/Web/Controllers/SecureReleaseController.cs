/*
 * Lets the signed-in user release or cancel held jobs on a queue through the release web service
 * of the queue's server. Each posting action first resolves the queue with its server through
 * GetQueueOrRoute. It then gets a signed-in client from ReleaseWebService, which records any
 * failure in a ValidateResult that the action reads back for its JSON error message. Actions then
 * call the client per job or for the whole queue, log each step, report the outcome through
 * NotifyUpdate and answer with JSON holding a success flag and either job records or a message.
 * SecureJobList supplies the paged list of jobs the user may release on a queue.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using NLog;
using BrareTra.RALNOTEC.ClientServices;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Secure;
using BrareTra.RALNOTEC.Web;
using BrareTra.RALNOTEC.Web.ViewModels.SecureRelease;
using BrareTra.Web.Infrastructure;
using PAJobRecord = BrareTra.RALNOTEC.Models.ReleaseJob;

namespace BrareTra.RALNOTEC.Web.Controllers
{
    /// <summary>
    /// Every action here sits behind this security attribute, which is given the Secure licence
    /// feature.
    /// </summary>
    [AuthorizeQUASATOSecurity(RequireFeature = PALicenseFeatures.Secure)]
    public class SecureReleaseController : InlineUpdateController
    {
        private ISettingsRetrieveService settingsService;
        private IQueueService queueService;
        private ISecureService secureService;
        private IWebApiServiceFactory webApiFactory;
        private IUserService userService;

        /// <summary>
        /// One NLog logger for this controller; release and delete steps and validation failures
        /// are written to it.
        /// </summary>
        private ILogger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// The user service finds the signed-in user the releases and deletes act for.
        /// </summary>
        public SecureReleaseController(IQueueService queueService,
            ISecureService secureService,
            IUserService userService,
            ISettingsRetrieveService settingsService,
            IWebApiServiceFactory webApiFactory)
        {
            this.queueService = queueService;
            this.userService = userService;
            this.secureService = secureService;
            this.settingsService = settingsService;
            this.webApiFactory = webApiFactory;
        }

        [HttpGet]
        public async Task<ActionResult> IndexAsync(int selectedQueueId = -1)
        {
            return View();
        }

        /// <summary>
        /// The queue a release goes to, with its server, as the release service takes it.
        /// </summary>
        private BrareTra.RALNOTEC.Models.Queue GetQueueOrRoute(int queueId)
        {
            // The data-layer queue is looked up first; an unknown id gives null, which
            // ReleaseJobForCodeAsync turns into a badData validation and ReleaseWebService
            // rejects.
            var queue = queueService.GetQueueOrRoute(queueId);
            if (queue == null)
                return null;
            var mapped = BrareTra.RALNOTEC.Common.SafeMapper.Map<BrareTra.RALNOTEC.DataLayer.Queue, BrareTra.RALNOTEC.Models.Queue>(queue);
            // The server is attached after mapping, looked up by the queue's QueueServerId,
            // because ReleaseWebService needs its ServicesUrl and ServerIdentifier.
            mapped.Server = queueService.GetQueueServer(queue.QueueServerId);
            return mapped;
        }

        /// <summary>
        /// The release client of the queue's server (IWebApiServiceFactory.GetReleaseWebService), signed in
        /// as that server acting for the signed-in user; a server with no services, or one that refuses
        /// the sign-in, fails the validation (none then).
        /// </summary>
        private async Task<IReleaseWebApiService> ReleaseWebService(BrareTra.RALNOTEC.Models.Queue queue, ValidateResult validation)
        {
            // An already failed validation returns at once without adding an error of its own, so
            // the caller's earlier error is the one left to report.
            if (validation.Valid != true)
                return null;
            if (queue == null || queue.Server == null || string.IsNullOrEmpty(queue.Server.ServicesUrl))
            {
                validation.AddError("The queue's server has no services to release to.", "queueId");
                return null;
            }
            // The client is built for the queue id with handleExceptions set, and must then
            // authorise against the server's identifier for the signed-in user before it is handed
            // back.
            var service = webApiFactory.GetReleaseWebService(queue.QueueId, handleExceptions: true);
            if (await service.AuthorizeServerAsync(queue.Server.ServerIdentifier, SignedInUser(userService).UserId))
                return service;
            // LastAuthError from the refused sign-in is appended so the message sent back says why
            // the server refused.
            validation.AddError("The queue's server refused the release: " + service.LastAuthError, "queueId");
            return null;
        }

        /// <summary>
        /// Connected pages would be told of the change; no part has a hub that pushes to them, so the
        /// update is logged.
        /// </summary>
        private void NotifyUpdate(object update = null)
        {
            logger.Info("Secure release update: {0}", update);
        }

        [AjaxOnly, HttpPost]
        public async Task<ActionResult> ReleaseJobForCodeAsync(int queueId, string releaseCode)
        {
            ValidateResult result = null;
            IReleaseWebApiService releaseService = null;
            // The queue with the code is what the release needs; a missing one fails the validation.
            var queue = GetQueueOrRoute(queueId);
            // The checks run in order. An unknown queue gives badData at "queueId". A known queue
            // with a null or empty code gives insufficientData at "releaseCode". A known queue
            // with a code such as "1234" gives valid.
            result = new ValidateResult(queue == null ? ValidateResultType.badData : string.IsNullOrEmpty(releaseCode) ? ValidateResultType.insufficientData : ValidateResultType.valid, queue == null ? "queueId" : "releaseCode");
            releaseService = await ReleaseWebService(queue, result);

            // Only a result still valid after ReleaseWebService has had its chance to add errors
            // goes on to release; the client is used without a null check, so this flag is what
            // guards it.
            if (result.Valid == true)
            {
                logger.Info("Releasing Queue: {0}, with code", queueId);
                var releaseResult = await releaseService.ReleaseJobToQueueAsync(queueId, releaseCode);

                if (releaseResult.Success)
                {
                    var jobs = releaseResult.Result.Jobs;

                    logger.Info("{0} Jobs Released", jobs.Count);

                    // The notified update carries the released job records, the released ids and
                    // the FilingNotificationFulfilled flag; the JSON reply leaves that flag out.
                    NotifyUpdate(new { lastrelease = releaseResult.Result.Jobs, released = releaseResult.Result.JobsReleased, filfull = releaseResult.Result.FilingNotificationFulfilled });

                    return Json(new { success = releaseResult.Success, data = releaseResult.Result.Jobs, retrieved = releaseResult.Result.JobsReleased });
                }
                else
                {
                    logger.Warn("ReleaseJob failed: {0}", releaseResult.Message);
                    // Unlike a validation failure, a service failure also returns the Reason from
                    // the release result.
                    return Json(new { success = false, message = releaseResult.Message, reason = releaseResult.Reason });
                }
            }

            logger.Warn("ReleaseJob Validation Failed {0} at {1}", result.Message, result.Location);
            // The location is only logged; the caller gets the message alone.
            return Json(new { success = false, message = result.Message});
        }

        [AjaxOrChildActionOnly, HttpPost]
        public async Task<ActionResult> DeleteAsync(int queueId, List<int> selectedJobs)
        {
            ValidateResult validateResult = null;

            IReleaseWebApiService releaseService = null;
            // The ValidateResult is assigned inside the argument so that the same object
            // ReleaseWebService fills is read when no client comes back.
            releaseService = await ReleaseWebService(GetQueueOrRoute(queueId), validateResult = new ValidateResult());
            if (releaseService == null)
                return Json(new { success = false, message = validateResult.Message });

            // selectedJobs must not be null, since its Count is read here; an empty list cancels
            // nothing and still reports success.
            logger.Info("Request to delete {0} jobs from queue: {1}", selectedJobs.Count, queueId);

            foreach (int jobId in selectedJobs)
            {
                logger.Info("DELETE Job: {0}", jobId);
                // Deleting moves each job to its cancelled state, with one call per id in list
                // order.
                APIResult result = await releaseService.ReleaseJobToJobCancelledAsync(queueId, jobId);

                // The first failure ends the loop: jobs before it stay cancelled, later ones are
                // not tried, and no update is notified.
                if (!result.Success)
                {
                    logger.Warn("DELETE Job Failed for Job: {0}", result.Message);

                    return Json(new
                    {
                        success = false,
                        message = result.Message
                    });
                }
            }

            NotifyUpdate();

            return Json(new
            {
                success = true,
                message = "Selected Jobs have been deleted."
            });
        }

        [AjaxOrChildActionOnly, HttpPost]
        public async Task<ActionResult> ReleaseAsync(int queueId, List<int> selectedJobs)
        {
            ValidateResult result = null;
            IReleaseWebApiService releaseService = null;
            releaseService = await ReleaseWebService(GetQueueOrRoute(queueId), result = new ValidateResult());
            if (releaseService == null)
                return Json(new { success = false, message = result.Message });

            logger.Info("Releasing {0} selected Jobs from Queue: {1}", selectedJobs.Count, queueId);

            // Two parallel lists collect the record and the released id of each job that succeeds.
            List<int> jobsReleased = new List<int>();
            List<PAJobRecord> releasedJobs = new List<PAJobRecord>();

            foreach (int jobId in selectedJobs)
            {
                logger.Info("Retireiving and releasing Job: {0}", jobId);

                var releaseResult = await releaseService.ReleaseJobToQueueAsync(queueId, jobId);

                // A failed job is logged and skipped rather than ending the loop; for ids 5, 6 and
                // 7 with 6 failing, data holds the records for 5 and 7.
                if (releaseResult.Success)
                {
                    logger.Info("Released Job: {0}", jobId);

                    // Only the first entry of each list is kept, one per job; a successful result
                    // with an empty Jobs or JobsReleased list makes First throw.
                    releasedJobs.Add(releaseResult.Result.Jobs.First());
                    jobsReleased.Add(releaseResult.Result.JobsReleased.First());
                }
                else
                {
                    logger.Warn("Error Releasing Job {0}: {1}", jobId, releaseResult.Message);
                }
            }

            NotifyUpdate(new
            {
                lastrelease = releasedJobs,
                released = jobsReleased
            });

            // success is true whenever the client was obtained, even if every job failed; the
            // caller can tell only by comparing data with the ids it sent.
            var response = new
            {
                success = true,
                data = releasedJobs
            };

            return Json(response);
        }

        [AjaxOrChildActionOnly, HttpPost]
        public async Task<ActionResult> ReleaseAllAsync(int queueId)
        {
            IReleaseWebApiService releaseService = null;
            ValidateResult result = null;
            releaseService = await ReleaseWebService(GetQueueOrRoute(queueId), result = new ValidateResult());
            if (releaseService == null)
                return Json(new { success = false, message = result.Message });

            logger.Info("Request to release all Jobs from queue: {0}", queueId);
            // A single call releases every job on the queue, instead of one call per id as in
            // ReleaseAsync.
            var releaseResult = await releaseService.ReleaseJobsToQueueAsync(queueId);

            if (releaseResult.Success)
            {
                var jobs = releaseResult.Result.Jobs;

                logger.Info("{0} Jobs Released", jobs.Count);

                // jobs.ToList() gives the update its own list of the released records.
                NotifyUpdate(new
                {
                     lastrelease = jobs.ToList(),
                     released = releaseResult.Result.JobsReleased
                });

                var response = new
                {
                    success = releaseResult.Success,
                    data = jobs
                };

                return Json(response);
            }
            else
            {
                // Failure here returns the message only, without the Reason that
                // ReleaseJobForCodeAsync adds.
                return Json(new
                {
                    success = false,
                    message = releaseResult.Message
                });
            }
        }
        
        /// <summary>
        /// A partialview holding a list of jobs going to this Queue.
        /// </summary>
        [AjaxOrChildActionOnly]
        public ActionResult SecureJobList(int queueId, PagingInfo pagingInfo)
        {
            int totalCount;
            // Jobs come back one page at a time for the signed-in user and queue, while totalCount
            // receives the full count the pager needs.
            var jobs = secureService.GetReleasableJobsForUserAndQueue(SignedInUser(userService).UserId, queueId, pagingInfo, out totalCount);
            // CompatibleQueueId carries the requested queue id into the partial view's model
            // alongside the paging info and mapped items.
            return PartialView(new SecureJobListViewModel { Info = pagingInfo, Items = new SecureJobListMapper().MapToModel(jobs), TotalItemCount = totalCount, CompatibleQueueId = queueId });
        }

        [HttpGet]
        public ActionResult AuthJobsEmail(string from)
        {
            return View();
        }
    }
}
