/*
 * Accepts a print job posted by a mobile client and queues it as a secure job. The steps run in a
 * fixed order: license check, queue lookup by the job's queue identifier, conversion to a
 * SecureJob, validation, then status writing and submission logging. The first step that fails
 * ends the request. Every outcome, failures included, goes back as a Json WebApiResult rather than
 * an HTTP error status. A job that asks for immediate release is first released for its submitter,
 * and that outcome is stored on the job before its security check.
 */
using System;
using System.Web;
using System.Web.Http;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Licensing;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Secure;
using Queue = BrareTra.RALNOTEC.Models.Queue;
using ValidateResult = BrareTra.RALNOTEC.Models.ValidateResult;

namespace BrareTra.RALNOTEC.ClientServices.Controllers
{
    [Authorize]
    public class MobileJobsController : BaseReleaseController
    {
        private readonly IQueueService _queueService;
        private readonly IUserService _userService;

        public MobileJobsController(IQueueService queueService, ISecureService secureService, IReleaseService releaseService, IUserService userService, IWebApiServiceFactory webApiFactory)
            : base(secureService, releaseService, webApiFactory)
        {
            _queueService = queueService;
            _userService = userService;
        }

        [HttpPost]
        public async System.Threading.Tasks.Task<IHttpActionResult> ProcessMobileJobAsync([FromBody] MobileJob mobileJob)
        {
            // The license is checked before anything else, so an unlicensed server never resolves
            // a queue or decodes the document.
            var productLicense = await GetProductLicenseAsync().ConfigureAwait(false);
            if (productLicense.Status != LicenseStatus.Valid)
            {
                return Json(WebApiResult.Fail("The license server has rejected this submission. Please try again later or contact your system administrator."));
            }

            // QueueIdentifier is looked up as the queue's API key; a null result means no queue
            // matched and the job is refused.
            var secureQueue = _queueService.GetSecureByApiKey(mobileJob.QueueIdentifier);
            if (secureQueue == null)
            {
                var failResult = WebApiResult.Fail("The submission queue's name or id could not be determined. Please try again later or contact your system administrator.");
                return Json(failResult);
            }

            var secureJob = this.MobileJobToSecureJob(mobileJob, secureQueue);

            // Prepare the validate result...
            var validateJob = !secureJob.ReleaseImmediately
                ? secureSubmitService.SecurePreflightCheck(secureJob)
                : await this.CheckReleaseImmediatelyAsync(secureJob, secureQueue);

            if (!validateJob.Success)
            {
                // A failed check with no errors is given a general one coded
                // MobileJobsController001, so the failure reply carries a message.
                if (validateJob.Errors.Count == 0)
                    validateJob.AddError("The submission queue has rejected this job. Please try again later or contact your system administrator.", "MobileJobsController001", ValidationErrorType.General);

                return Json(WebApiResult.Fail(validateJob.ErrorMessage));
            }

            // Prepare our objects...
            var result = new SecureSubmitResult(secureJob);

            // Status writing and submission logging both happen in this block; any exception is
            // logged and reported as a validation failure, not rethrown.
            try
            {
                WriteSecureResultStatus(result);
                secureSubmitService.LogForSecureSubmission(secureJob, SecureJobSourceType.MOBILE_API, PATransactionFrom.Mobile, MAX_SaveToDatabaseLogging);
            }
            catch (Exception e)
            {
                LogMessage(e);
                var fail = WebApiResult.Fail(VALIDATION_FAIL_MESSAGE);
                return Json(fail);
            }

            var success = WebApiResult.Success(SUCCESS_MESSAGE_PROPERTY_NAME);
            return Json(success);

        }

        /// <summary>
        /// Runs the immediate-release preflight, asks the release service to release for the
        /// submitter's email address, then records that attempt on the job for the security check.
        /// </summary>
        private async System.Threading.Tasks.Task<ValidateResult> CheckReleaseImmediatelyAsync(SecureJob secureJob, Queue secureQueue)
        {
            var validateJob = secureReleaseService.SecurePreflightCheckReleaseImmediately(secureJob, secureQueue);

            var releaseJobResult = await releaseService.ReleaseJobAsync(secureJob.EmailAddress);
            var releaseCheck = (ReleaseJobResult)releaseJobResult.Data;

            if (!releaseJobResult.Success)
            {
                // A failed release answered with BadRequest is treated as the application being
                // busy; other failures keep whatever result the response carried.
                if (releaseJobResult.HttpStatus.Equals(System.Net.HttpStatusCode.BadRequest))
                {
                    releaseCheck = ReleaseJobResult.BUSY_APPLICATION;
                }
            }

            secureJob.ReleaseInitiator = secureJob.EmailAddress;
            secureJob.ReleaseImmediatelyResult = (FenvoVoJobResult)releaseCheck.Value;

            validateJob = secureReleaseService.ReleaseImmediatelyCheckForPAJobSecurity(validateJob, secureJob);

            return validateJob;
        }

        /// <summary>
        /// PushJobToQueue is forced true only when the job asks for immediate release and the queue
        /// has SQOptionReleaseByUserApp set; otherwise the client's own value is kept, e.g.
        /// ReleaseImmediately true with the option off keeps the client's flag.
        /// </summary>
        private SecureJob MobileJobToSecureJob(MobileJob mobileJob, Queue secureQueue)
        {
            var userGuid = _userService.GetUserGuidViaAzureADIdOrEmailEncoded(mobileJob.EmailAddress);

            var secureJob = new SecureJob
            {
                EmailAddress = mobileJob.EmailAddress,
                ClientComputer = mobileJob.ComputerName,
                PagesPrinted = mobileJob.PrintedPageCount,
                ServerQueueID = secureQueue.ServerQueueID,
                JobSaveError = (int)PAJobSaveError.None,
                Document = Convert.FromBase64String(mobileJob.FileBase64Encoded),
                FileExtension = mobileJob.FileExtension,
                ClientApplication = mobileJob.ClientApplication,
                DocumentName = mobileJob.DocumentName,
                MobileGUID = this.JobIdentifierValid(mobileJob.MobileJobId),
                UserGuid = userGuid,
                Guid = Guid.NewGuid(),
                PushJobToQueue = mobileJob.ReleaseImmediately && secureQueue.SQOptionReleaseByUserApp ? true : mobileJob.PushJobToQueue,
                ReleaseImmediately = mobileJob.ReleaseImmediately,
                PlatformVersion = "Unknown",
                ClientVersion = "Unknown",
                ClientOS = "Unknown",
                MobileDeviceName = mobileJob.DeviceName,
                MobileDeviceType = mobileJob.DeviceType,
            };

            return secureJob;
        }

        /// <summary>
        /// Returns the parsed Guid when toCheck is a valid Guid string, otherwise a new random
        /// Guid, so a missing or malformed mobile job id still yields a usable MobileGUID.
        /// </summary>
        private Guid JobIdentifierValid(string toCheck)
        {
            Guid guidCheck = Guid.NewGuid();
            if (!System.Guid.TryParse(toCheck, out guidCheck))
            {
                guidCheck = Guid.NewGuid();
            }

            return guidCheck;
        }
    }
}
