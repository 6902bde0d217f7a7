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

        /// <summary>
        /// The queue passed is the one the job was submitted to; the job is identified by its Guid.
        /// </summary>
        protected void DeleteJobPayload(Queue submittedTo, Guid jobIdentifier)
        {
            var payload = SecurePayloadWriter.PathToPayload(submittedTo?.Server, submittedTo?.QueueId ?? 0, jobIdentifier);
            if (File.Exists(payload))
                File.Delete(payload);
        }

        /// <summary>
        /// systemAction defaults to false, so a deletion counts as a system action only when a
        /// caller passes true.
        /// </summary>
        protected ValidateResult DeleteSecureJobImpl(Queue submittedTo, SecureJob toDelete, bool systemAction = false)
        {
            var result = _secureService.DeleteSecureJob(toDelete, CurrentUser, systemAction);
            if (result.Success)
                DeleteJobPayload(submittedTo, toDelete.JobIdentifier);
            return result;
        }
    }
}
