using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
using BrareTra.Common.DataLayer;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Tasks;

namespace BrareTra.RALNOTEC.IDMIntegration
{
    /// <summary>
    /// Service for compiling the IDM devices details.
    /// </summary>
    /// <seealso cref="BrareTra.RALNOTEC.Tasks.BasePATaskService" />
    /// <seealso cref="BrareTra.RALNOTEC.IDMIntegration.IIDMIntegrationService" />
    public class IDMIntegrationService : BasePATaskService, IIDMIntegrationService
    {
        #region Private Properties

        /// <summary>
        /// Cached web API client. It stays null until GetWebApiService resolves one, unless the
        /// internal constructor injects it.
        /// </summary>
        private IIDMIntegrationWebApiService _webApiService;

        #endregion Private Properties

        #region Public Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="IDMIntegrationService"/> class.
        /// </summary>
        public IDMIntegrationService() : base(new UnitOfWorkFactory(), new RepositoryFactory())
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="IDMIntegrationService"/> class.
        /// </summary>
        /// <param name="unitOfWorkFactory">The unit of work factory.</param>
        /// <param name="repositoryFactory">The repository factory.</param>
        public IDMIntegrationService(IUnitOfWorkFactory unitOfWorkFactory, IRepositoryFactory repositoryFactory) : base(unitOfWorkFactory, repositoryFactory)
        {
        }

        #endregion Public Constructors

        #region Internal Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="IDMIntegrationService"/> class.
        /// </summary>
        /// <param name="unitOfWorkFactory">The unit of work factory.</param>
        /// <param name="repositoryFactory">The repository factory.</param>
        /// <param name="webApiService">The IDM web API service.</param>
        internal IDMIntegrationService(IUnitOfWorkFactory unitOfWorkFactory, IRepositoryFactory repositoryFactory, IIDMIntegrationWebApiService webApiService) : base(unitOfWorkFactory, repositoryFactory)
        {
            // An injected client makes GetWebApiService return it directly, without checking the
            // task's database row.
            _webApiService = webApiService;
        }

        #endregion Internal Constructors

        #region Public Methods

        /// <summary>
        /// Gets the local device settings.
        /// </summary>
        /// <exception cref="Exception"></exception>
        public LocalDeviceUpload GetLocalDeviceSettings()
        {
            var result = new LocalDeviceUpload();
            try
            {
                return result;
            }
            catch (Exception exception)
            {
                Log.LogException(exception);
                throw exception;
            }
        }

        /// <summary>
        /// Gets the last status for IDMIntegration.
        /// </summary>
        public PATaskStatus GetLastStatus()
        {
            using (UnitOfWorkFactory.Create())
            {
                var taskRepo = RepositoryFactory.GetRepository<PATask>();
                // Exact string comparison against the enum name, so a TaskType stored in different
                // casing is not found here.
                var task = taskRepo.FirstOrDefault(x => string.Equals(x.TaskType, PATaskType.IDMIntegration.ToString()));

                // With no IDMIntegration task row, the caller gets a default schedule rather than
                // null.
                var taskSchedule = new PATaskSchedule();
                if (task != null) taskSchedule = JsonConvert.DeserializeObject<PATaskSchedule>(task.Schedule);

                // Enabled is false whenever the task row is missing, so callers never need a null
                // check.
                var patStatus = new PATaskStatus
                {
                    Enabled = task != null && task.Enabled,
                    Schedule = taskSchedule
                };

                return patStatus;
            }
        }

        /// <summary>
        /// Updates the local device settings.
        /// </summary>
        /// <param name="settings">The settings.</param>
        public ValidateResult UpdateLocalDeviceSettings(LocalDeviceUpload settings)
        {
            return new ValidateResult { ErrorList = new List<ValidationError>(), Success = false };
        }

        /// <summary>
        /// Gets the local device schedule.
        /// </summary>
        public PATaskSchedule GetLocalDeviceSchedule()
        {
			using (var unitOfWork = UnitOfWorkFactory.Create())
            {
                var taskRepo = RepositoryFactory.GetRepository<PATask>();
                // Uses the same exact-case lookup as GetLastStatus.
                var task = taskRepo.FirstOrDefault(x => x.TaskType == PATaskType.IDMIntegration.ToString());

                // Returns a default schedule when no task row exists, never null.
                var taskSchedule = new PATaskSchedule();
                if (task != null) taskSchedule = JsonConvert.DeserializeObject<PATaskSchedule>(task.Schedule);

                return taskSchedule;
            }
        }

        /// <summary>
        /// Registers the asynchronous.
        /// </summary>
        /// <param name="idmLogin">The idm login.</param>
        /// <param name="idmPassword">The idm password.</param>
        /// <param name="idmActivationKey">The idm activation key.</param>
        /// <param name="clientLocation">The client location.</param>
        public async Task<ValidateResult> RegisterAsync(string idmLogin, string idmPassword, string idmActivationKey, string clientLocation)
        {
            // ErrorList is created up front so every exit path, including the catch blocks, can
            // add to it.
            var result = new ValidateResult { ErrorList = new List<ValidationError>() };
            try
            {
                using (var unitOfWork = UnitOfWorkFactory.Create())
                {
                    RegisterResult registerResult = null;
                    // The web API call is synchronous, so it runs on a thread-pool thread to keep
                    // the caller's context free. GetWebApiService can throw here if the task row
                    // is missing or disabled; that lands in the general catch below.
                    await Task.Run(() => registerResult = GetWebApiService().RegisterProductKey(idmLogin, idmPassword, idmActivationKey, clientLocation));
                    
                    if (registerResult.Success)
                    {
                        result.Success = true;
                        return result;
                    }
                    result.Success = false;
                    
                    result.ErrorList.Add(new ValidationError( "Message", ValidationErrorType.UnknownError ));
                    
                    return result;
                }
            }
            catch (WebApiInstanceNotFoundException ex)
            {
                // A missing web API instance is reported the same way as any other failure, but it
                // is caught separately so it can be logged on its own.
                result.ErrorList.Add(new ValidationError( "Message", ValidationErrorType.UnknownError ));
                Log.LogException(ex);
            }
            catch (Exception ex)
            {
                result.ErrorList.Add(new ValidationError( "Message", ValidationErrorType.UnknownError ));
                Log.LogException(ex);
            }
            // Reached only after an exception. Success is never set on this path, so it keeps its
            // default value.
            return result;
        }

        /// <summary>
        /// Uploads the local devices asynchronous.
        /// </summary>
        public async Task<UploadDeviceResult> UploadLocalDevicesAsync()
        {
            return new UploadDeviceResult();
        }

        /// <summary>
        /// Unregister the braretra server from the IDM server.
        /// </summary>
        public ValidateResult UnRegister()
        {
            return new ValidateResult { ErrorList = new List<ValidationError>(), Success = false };
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Gets my web API service.
        /// </summary>
        /// <exception cref="InvalidOperationException"></exception>
        private IIDMIntegrationWebApiService GetWebApiService()
        {
            // Returns the cached or injected client first, so the task checks below run only until
            // a client is resolved.
            var authenticatedApi = _webApiService;
            if (authenticatedApi != null) return authenticatedApi;

            using (var unitOfWork = UnitOfWorkFactory.Create())
            {
                var repository = RepositoryFactory.GetRepository<PATask>();
                // Matching here ignores case, unlike the schedule and status lookups.
                var task = repository.FirstOrDefault(x => string.Equals(x.TaskType, PATaskType.IDMIntegration.ToString(), StringComparison.CurrentCultureIgnoreCase));

                // Registration needs the IDMIntegration task row to exist; without it no client is
                // resolved.
                if (task == null)
                {
                    var message =
                        $"Task of type '{PATaskType.IDMIntegration}' does not exist in the database.";
                    throw new InvalidOperationException(message);
                }

                // A disabled task blocks resolving the client, so registration fails until the
                // task is enabled.
                if (task.Enabled == false)
                {
                    throw new InvalidOperationException(Resources.StringResource.Message_IDMIntegrationService_IDMIntegration_not_enabled);
                }

                authenticatedApi = WebApiHelper.ResolveIDMWebApiService();
                // The client is cached only when resolution succeeds. A null result throws and
                // leaves the field null, so the next call tries again.
                _webApiService = authenticatedApi ?? throw new InvalidOperationException(Resources.StringResource.IDMIntegrationService_GetWebApiService_Unable_to_resolve_your_IDM_API__);
            }

            return authenticatedApi;
        }

        /// <summary>
        /// Gets the local printers.
        /// </summary>
        /// <param name="printers">The printers.</param>
        private List<IDMLocalPrinter> GetLocalPrinters(List<Printer> printers)
        {
            using (var unitOfWork = UnitOfWorkFactory.Create())
            {
                // The generator uses this unit of work's DbContext, so the conversion must finish
                // before the using block disposes it.
                var pag = new PrintersAbstractedGenerator(unitOfWork.GetDbContext());

                var localPrinters = pag.ConvertModelToPrinterList(printers);

                return localPrinters;
            }
        }
        
        /// <summary>
        /// Validates a schedule before it is accepted. The only rule checked is that a repeat type
        /// is chosen.
        /// </summary>
        private ValidateResult CheckTaskSchedule(PATaskSchedule schedule)
        {
            var validateResult = new ValidateResult { ErrorList = new List<ValidationError>() };
            // A schedule with Occurance None never repeats, so it is rejected as an invalid
            // configuration.
            if (schedule.Occurance == PADateTimeRepeatType.None)
            {
                validateResult.Success = false;
                validateResult.ErrorList.Add(new ValidationError( "Message", ValidationErrorType.InvalidConfiguration ));

                return validateResult;
            }
            validateResult.Success = true;
            return validateResult;
        }

        #endregion Private Methods
    }
}
