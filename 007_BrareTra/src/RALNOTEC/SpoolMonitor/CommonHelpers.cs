using System;
using NLog;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Licensing;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.ServerCommon
{
    /// <summary>
    /// The print server's own record and its licence, as the spool monitor checks them.
    /// </summary>
    public class CommonHelpers
    {
        private static readonly ILogger logger = LogManager.GetCurrentClassLogger();
        private readonly IJobService jobService;
        private readonly IApiServerService serverService;

        public CommonHelpers(IJobService jobService, IApiServerService serverService)
        {
            this.jobService = jobService;
            this.serverService = serverService;
        }

        /// <summary>
        /// This machine's print server record.
        /// </summary>
        public ApiServer ApiServer { get; private set; }

        public ApiServer RetrieveApiServer()
        {
            ApiServer = this.serverService.GetServer(Environment.MachineName);
            if (ApiServer == null)
                logger.Warn($"No print server is recorded for {Environment.MachineName}.");
            return ApiServer;
        }

        /// <summary>
        /// Whether a licence is stored and it validates (its users and printers within its counts,
        /// not expired); none stored (the licensing service can't read a record) is unlicensed.
        /// </summary>
        public bool CheckLiceneseCount()
        {
            try
            {
                var licensing = new LicensingService();
                return licensing.HaveLicense() && licensing.GetAndValidateLicenseAsync().Result.Success;
            }
            catch (Exception ex)
            {
                logger.Debug(ex, "The licence could not be checked.");
                return false;
            }
        }
    }
}
