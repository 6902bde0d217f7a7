using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
using BrareTra.Common.DataLayer;
using BrareTra.Common.Logging;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Tasks;

namespace BrareTra.RALNOTEC.IDMIntegration
{
    /// <summary>
    /// Service for compiling the IDM devices details.
    /// </summary>
    /// <seealso cref="BrareTra.RALNOTEC.Tasks.BasePATaskService" />
    /// <seealso cref="BrareTra.RALNOTEC.IDMIntegration.IIDMIntegrationService" />
    public class IDMIntegrationService : BaseService, IIDMIntegrationService
    {
        private static readonly NLog.Logger Log = NLog.LogManager.GetCurrentClassLogger();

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
                using (var unitOfWork = UnitOfWorkFactory.Create())
                {
                    var task = GetIntegrationTask(unitOfWork);
                    if (task != null) result = PATask.FromDefinition<LocalDeviceUpload>(task);
                }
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
            using (var unitOfWork = _unitOfWorkFactory.CreateUnitOfWork())
            {
                var task = GetIntegrationTask(unitOfWork);

                // With no IDMIntegration task row, or no run yet, the caller gets a new status
                // rather than null.
                return (task == null ? null : _repositoryFactory.Create<IPATaskRepository>(unitOfWork).GetWithNewestStatus(task.TaskId)?.Status) ?? new PATaskStatus { TaskClass = PATaskClass.IDMIntegration };
            }
        }

        /// <summary>
        /// Updates the local device settings.
        /// </summary>
        /// <param name="settings">The settings.</param>
        public ValidateResult UpdateLocalDeviceSettings(LocalDeviceUpload settings)
        {
            var result = settings.Validate();
            using (var unitOfWork = _unitOfWorkFactory.CreateUnitOfWork())
            {
                var task = GetIntegrationTask(unitOfWork);
                if (task == null) return new ValidateResult(ValidateResultType.insufficientData);
                if (result.Success) SaveIntegrationTask(unitOfWork, task, settings);
            }
            return result;
        }

        /// <summary>
        /// Gets the local device schedule.
        /// </summary>
        public PATaskSchedule GetLocalDeviceSchedule()
        {
			using (var unitOfWork = UnitOfWorkFactory.Create())
            {
                var task = GetIntegrationTask(unitOfWork);

                // Returns a default schedule when no task row exists, never null.
                var taskSchedule = new PATaskSchedule();
                if (task != null) taskSchedule = _repositoryFactory.Create<IPATaskScheduleRepository>(unitOfWork).ListForTask(task.TaskId).FirstOrDefault() ?? taskSchedule;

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
                    // GetWebApiService can throw here if the task row is missing or disabled; that
                    // lands in the general catch below.
                    var registerResult = await GetWebApiService().RegisterAsync(new RegisterRequest { AccountName = idmLogin, Password = idmPassword, SiteActivationKey = idmActivationKey, Location = clientLocation }).ConfigureAwait(false);

                    if (registerResult.Success)
                    {
                        // The integration token the IDM gives is kept in the task for the uploads.
                        var task = GetIntegrationTask(unitOfWork);
                        var upload = PATask.FromDefinition<LocalDeviceUpload>(task);
                        upload.IntegrationToken = registerResult.Data.IntegrationToken;
                        SaveIntegrationTask(unitOfWork, task, upload);
                        result.Success = true;
                        return result;
                    }

                    result.AddError(string.Format(Resources.IDMIntegrationService.IDMApiFailedFormat, registerResult.Message));

                    return result;
                }
            }
            catch (WebApiInstanceNotFoundException ex)
            {
                // A missing web API instance is reported the same way as any other failure, but it
                // is caught separately so it can be logged on its own.
                result.AddError(ex.Message);
                Log.LogException(ex);
            }
            catch (Exception ex)
            {
                result.AddError(ex.Message);
                Log.LogException(ex);
            }
            // Reached only after an exception, whose message the result holds.
            return result;
        }

        /// <summary>
        /// Uploads the local devices asynchronous.
        /// </summary>
        public async Task<UploadDeviceResult> UploadLocalDevicesAsync()
        {
            var result = new UploadDeviceResult();
            LocalDeviceUpload upload;
            List<Printer> printers;
            using (var unitOfWork = _unitOfWorkFactory.CreateUnitOfWork())
            {
                var task = GetIntegrationTask(unitOfWork);
                upload = task == null ? null : PATask.FromDefinition<LocalDeviceUpload>(task);
                printers = ((BrareTraUnitOfWork)unitOfWork).DataContext.Printers.ToList();
            }
            // Without a registration there is no token to authorize the upload with.
            if (upload == null || string.IsNullOrEmpty(upload.IntegrationToken))
            {
                result.AddError(Resources.IDMIntegrationService.NoToken);
                return result;
            }

            var webApi = GetWebApiService();
            var authorized = await webApi.AuthorizeAsync(upload.IntegrationToken).ConfigureAwait(false);
            if (!authorized.Success)
            {
                result.AddError(string.Format(Resources.IDMIntegrationService.AuthorizationFailedFormat, authorized.Message));
                return result;
            }

            // The devices go as compressed JSON; the upload closes the stream.
            var devices = GetLocalPrinters(printers);
            var stream = new System.IO.MemoryStream();
            using (var writer = new System.IO.StreamWriter(new System.IO.Compression.GZipStream(stream, System.IO.Compression.CompressionMode.Compress, true)))
            {
                JsonSerializer.Create().Serialize(writer, devices);
            }
            stream.Position = 0;
            var uploaded = await webApi.UploadAsync(stream).ConfigureAwait(false);
            if (!uploaded.Success)
            {
                result.AddError(string.Format(Resources.IDMIntegrationService.IDMApiFailedFormat, uploaded.Message));
                return result;
            }
            result.TotalUploaded = devices.Count;
            return result;
        }

        /// <summary>
        /// Unregister the braretra server from the IDM server.
        /// </summary>
        public ValidateResult UnRegister()
        {
            using (var unitOfWork = _unitOfWorkFactory.CreateUnitOfWork())
            {
                var task = GetIntegrationTask(unitOfWork);
                if (task == null)
                {
                    return new ValidateResult(ValidateResultType.insufficientData);
                }
                // The token is dropped, so no upload goes out until the server is registered again.
                var upload = PATask.FromDefinition<LocalDeviceUpload>(task);
                upload.IntegrationToken = null;
                SaveIntegrationTask(unitOfWork, task, upload);
                return new ValidateResult();
            }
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
                var task = GetIntegrationTask(unitOfWork);

                // Registration needs the IDMIntegration task row to exist; without it no client is
                // resolved.
                if (task == null)
                {
                    var message =
                        $"Task of type '{PATaskClass.IDMIntegration}' does not exist in the database.";
                    throw new InvalidOperationException(message);
                }

                // A disabled task blocks resolving the client, so registration fails until the
                // task is enabled.
                if (PATask.FromDefinition<LocalDeviceUpload>(task).IntegrationEnabled == false)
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
        /// The IDM integration task: the stored LocalDeviceUpload whose settings hold the registration.
        /// </summary>
        private PATaskDefinition GetIntegrationTask(IUnitOfWork unitOfWork)
        {
            return _repositoryFactory.Create<IPATaskRepository>(unitOfWork).List(PATaskClass.IDMIntegration).FirstOrDefault();
        }

        private void SaveIntegrationTask(IUnitOfWork unitOfWork, PATaskDefinition task, LocalDeviceUpload upload)
        {
            task.TaskDefinitionBlob = upload.ToDefinition().TaskDefinitionBlob;
            _repositoryFactory.Create<IPATaskRepository>(unitOfWork).Update(task);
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
            // A schedule with repeat type Never never repeats, so it is rejected as an invalid
            // configuration.
            if (schedule.RepeatType == PADateTimeRepeatType.Never)
            {
                validateResult.AddError(ValidateResultType.badData.ToString(), nameof(schedule.RepeatType));

                return validateResult;
            }
            validateResult.Success = true;
            return validateResult;
        }

        #endregion Private Methods
    }
}
