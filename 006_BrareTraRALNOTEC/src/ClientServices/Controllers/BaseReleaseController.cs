/*
 * Common base for the release controllers, holding the logger and the secure, release and
 * API-factory services. It builds a SecureSubmitService from the request's dependency scope, reads
 * the product licence, and logs submissions and errors. It also deletes a secure job together with
 * its payload file, calling the secure service first and removing the file that
 * SecurePayloadWriter stored under the queue's folder only when that call succeeds.
 */
using System;
using System.IO;
using System.Net.Http;
using NLog;
using BrareTra.RALNOTEC.ClientServices.Infrastructure;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Secure;

namespace BrareTra.RALNOTEC.ClientServices.Controllers
{
    public abstract class BaseReleaseController : BaseController
    {
        protected Logger _logger;
        protected IReleaseService _releaseService;
        protected ISecureService _secureService;
        protected IWebApiServiceFactory _webApiFactory;

        public BaseReleaseController()
        {
        }

        public BaseReleaseController(ISecureService secureService, IReleaseService releaseService, IWebApiServiceFactory webApiFactory)
        {
            _logger = LogManager.GetCurrentClassLogger();
            _secureService = secureService;
            _releaseService = releaseService;
            _webApiFactory = webApiFactory;
        }

        // The mobile submission's answers and its tries at saving the held job.
        protected const int MAX_SaveToDatabaseLogging = 3;
        protected const string SUCCESS_MESSAGE_PROPERTY_NAME = "The job was submitted.";
        protected const string VALIDATION_FAIL_MESSAGE = "The job could not be saved. Please try again later or contact your system administrator.";

        /// <summary>
        /// The mobile submission through the secure and release services, with the request's queue,
        /// user and settings services.
        /// </summary>
        protected SecureSubmitService secureSubmitService
        {
            get
            {
                // Each read of secureSubmitService creates a new instance, and the queue, user and
                // settings services come from the current request's scope, so the property needs
                // Request to be set.
                var scope = Request.GetDependencyScope();
                return new SecureSubmitService(_secureService, _releaseService, (DataLayer.IQueueService)scope.GetService(typeof(DataLayer.IQueueService)),
                    (DataLayer.IUserService)scope.GetService(typeof(DataLayer.IUserService)), (DataLayer.ISettingsRetrieveService)scope.GetService(typeof(DataLayer.ISettingsRetrieveService)));
            }
        }

        protected IReleaseService secureReleaseService { get { return _releaseService; } }

        protected IReleaseService releaseService { get { return _releaseService; } }

        /// <summary>The licence as the API's LicenseManager holds it (checked every four hours).</summary>
        internal System.Threading.Tasks.Task<RALNOTEC.Licensing.ProductLicense> GetProductLicenseAsync()
        {
            return ClientServices.Licensing.LicenseManager.GetLicenseAsync();
        }

        protected void WriteSecureResultStatus(SecureSubmitResult result)
        {
            _logger.Info("Mobile submission {0}", result.JobIdentifier);
        }

        protected void LogMessage(Exception e)
        {
            _logger.Error(e);
        }

        protected void DeleteJobPayload(Queue submittedTo, Guid jobIdentifier)
        {
            // With no server or no payload folder, PathToPayload returns null and
            // File.Exists(null) is false, so nothing is deleted; a null queue gives queue id 0, as
            // in PayloadPath/Queue-0/job_{guid}.GhostScript.
            var payload = SecurePayloadWriter.PathToPayload(submittedTo?.Server, submittedTo?.QueueId ?? 0, jobIdentifier);
            if (File.Exists(payload))
                File.Delete(payload);
        }

        protected ValidateResult DeleteSecureJobImpl(Queue submittedTo, SecureJob toDelete, bool systemAction = false)
        {
            // CurrentUser is passed as the acting user, and the payload stays on disk when the
            // service reports failure, so the file goes only after the job record has been
            // deleted.
            var result = _secureService.DeleteSecureJob(toDelete, CurrentUser, systemAction);
            if (result.Success)
                DeleteJobPayload(submittedTo, toDelete.JobIdentifier);
            return result;
        }
    }
}
