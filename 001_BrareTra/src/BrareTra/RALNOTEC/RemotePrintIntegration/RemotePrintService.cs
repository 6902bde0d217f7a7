/*
 * Synchronizes users, devices, device access lists and print jobs between the local data services
 * and the cloud Web API. Synchronize pushes user and metadata changes, then per-queue access lists
 * built from the cached queue users. PullAndProcessJobs fetches the cloud spool list, matches each
 * entry to local print-and-store queues by printer UNC, and submits matching jobs to the secure
 * Web API of the queue's printer server. Every state the methods share comes from one settings
 * service, and sync status, last sync time and processing time are written back through
 * UpdateAppSetting. Failures are caught, logged, recorded with DeviceErrorEntry and returned in
 * the response status fields.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using BrareTra.RALNOTEC.ClientServices;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.RemotePrintIntegration.Models;
using BrareTra.RALNOTEC.RemotePrintIntegration.Requests;
using BrareTra.RALNOTEC.DataLayer;
using NLog;

namespace BrareTra.RALNOTEC.RemotePrintIntegration
{
    /// <summary>
    /// This service is used to register, and handle jobs and user synchronization from the cloud
    /// using our Web API interfaces
    /// </summary>
    public class RemotePrintService : IRemotePrintService
    {
        #region Members
        private ISettingsService _settingsService;
        private IUserService _userService;
        private IQueueService _queueService;
        private IPrinterService _printerService;
        private IApiServerService _apiServerService;
        private IWebApiServiceFactory _webApiServiceFactory;
        private static ILogger _logger = LogManager.GetCurrentClassLogger();
        private Dictionary<int, List<QueueRemotePrintServiceUsers>> _userCache;
        private string _currentProcessingGuid;
        private int _currentProcessingCount;

        #endregion Members

        #region Implementation
        public RemotePrintService()
        {
            // Concrete services are created here, and the same settings instance is passed to the
            // Web API factory, so this class and every client the factory builds read one settings
            // object.
            _settingsService = new SettingsService();
            _userService = new UserService();
			_queueService = new QueueService();
            _printerService = new PrinterService();
            _apiServerService = new ApiServerService();
            _webApiServiceFactory = new WebApiServiceFactory(_settingsService);
        }

        /// <summary>
        /// Used to syncronize the user list between the cloud and the on premise directory
        /// </summary>
        public async Task<ApiResponse<UserSynchronizationResponseModel>> Synchronize()
        {
            // The "Undefined" status with code 0 is what the caller gets if no later step replaces
            // it.
            ApiResponse<UserSynchronizationResponseModel> response = new ApiResponse<UserSynchronizationResponseModel>()
            {
                StatusCode = 0,
                StatusMessage = "Undefined"
            };

            // User and metadata synchronization runs before the queue access update, and both
            // partition the same cached queue users. If the first step throws, the second is
            // skipped.
            try
            {
                response = await this.PerformUserSynchronization();
                // The queue update result is not kept, so the returned response comes from
                // PerformUserSynchronization unless a catch below changes its status.
                await this.UpdateCloudQueuesFromCachedUserLists();
            }
            catch (ConfigurationErrorsException cee)
            {
                string errorMessage = "Error reading from the appSettings, ERROR: " + cee.Message;
                _logger.Error(errorMessage);
                response.StatusCode = (int)ErrorType.ConfigurationFileError;
                response.StatusMessage = errorMessage;
                // Configuration errors are written to the log and to the device error log, and are
                // reported with the ConfigurationFileError code instead of being rethrown.
                _apiServerService.DeviceErrorEntry(
                    nameof(MethodBase.GetCurrentMethod),
                    nameof(ErrorType.ConfigurationFileError),
                    errorMessage,
                    errorMessage);
            }
            catch (ApiClientException ace)
            {
                // API client failures are logged with their field, status and error details by
                // HandleApiClientException before the status is set here.
                this.HandleApiClientException(ace, nameof(MethodBase.GetCurrentMethod));
                response.StatusCode = (int)ErrorType.SynchronizationError;
                response.StatusMessage = ace.Message;
            }
            catch (Exception ex)
            {
                string errorMessage = "UNKNOWN: " + ex.Message;
                _logger.Error(errorMessage);
                response.StatusCode = (int)ErrorType.SynchronizationError;
                response.StatusMessage = errorMessage;
                _apiServerService.DeviceErrorEntry(
                    nameof(MethodBase.GetCurrentMethod),
                    nameof(ErrorType.SynchronizationError),
                    errorMessage,
                    errorMessage);
            }

            return response;
        }

        /// <summary>
        /// Used to pull the waiting jobs list from the cloud and process those jobs.
        /// </summary>
        public async Task<ApiResponse<JobSynchronizationResponseModel>> PullAndProcessJobs()
        {
            // The response keeps the "Undefined" status unless the spool run completes or a catch
            // sets an error.
            ApiResponse<JobSynchronizationResponseModel> response =
                new ApiResponse<JobSynchronizationResponseModel>()
            {
                StatusCode = 0,
                StatusMessage = "Undefined"
            };

            try
            {
                // ProcessedJobs counts successful secure submissions across every spool entry and
                // matching queue in this run.
                JobSynchronizationResponseModel data = new JobSynchronizationResponseModel();

                RemotePrintServiceSettings remotePrintSettings = _settingsService.RemotePrintServiceSettings;

                // The spool request carries the module and auth from settings. ClientSettings
                // collects a JobDetails record for each job that is submitted.
                SpoolRequest spoolRequest = new SpoolRequest()
                {
                    Module = remotePrintSettings.Module,
                    Auth = remotePrintSettings.Auth,
                    ClientSettings = new ClientSettings()
                };

                // Only the Ids of queues in the Launched state are serialized, and the result is
                // used for the debug log alone.
                string queueIdsJson = Newtonsoft.Json.JsonConvert.SerializeObject(
                    _queueService.Get().Where(q => q.State == PACaptureMode.Launched).Select(q => q.Id)
                );
                _logger.Debug($"Getting printer spool for queues: {queueIdsJson}");

                List<SpoolEntry> spoolEntries =
                    await _webApiServiceFactory.GetRemotePrintService().GetSpoolList(spoolRequest);

                // The queue list is read once after the spool list arrives and is reused for every
                // entry.
                List<Queue> queues = _queueService.Get().ToList();

                // Each entry has its own try block, so an exception on one spool entry is logged
                // and the loop moves on to the next.
                foreach (SpoolEntry entry in spoolEntries)
                {
                    // Holds the last validation or submission failure for this entry so that an
                    // exception thrown later can be reported together with it.
                    string validationStateMessage = string.Empty;
                    try
                    {
                        // A spool entry matches every queue in PrintAndStore mode whose PrintQueue
                        // equals the entry's printer UNC and that has a device. An entry matching
                        // two queues is submitted twice.
                        foreach (Queue q in queues.Where(qQueue =>
                                 qQueue.CaptureMode == PACaptureMode.PrintAndStore &&
                                 qQueue.PrintQueue == entry.Printer.Unc && qQueue.Device != null))
                        {
                            // Returns true only when remote print is enabled, the entry has a
                            // printer and the queue has a device.
                            ValidateResult result = await this.ValidateSpoolEntryForQueue(remotePrintSettings, entry,
                                q, spoolRequest);
                            if (result.Data)
                            {
                                // The job takes site, user and driver token from the settings
                                // module, the queue name, and the spool entry name as its document
                                // name.
                                MobileJob mobileJob = this.CreateMobileJob(remotePrintSettings.Module.SiteId,
                                    remotePrintSettings.Module.UserId, remotePrintSettings.Module.DriverToken,
                                    q.Name, entry);

                                // The queue's printer supplies the server key, which selects the
                                // secure Web API client used for this submission.
                                Printer printer = _printerService.Get(q.PrinterId, true);
                                string serverKey = printer.PAPrinterServer.ServerKey;

                                ISecureWebApiService service = _webApiServiceFactory.GetSecureWebApiService(serverKey);
                                APIResult<SecureSubmitResult> apiResult = await service.SubmitJobAsync(mobileJob);
                                // Only a Complete response counts as processed. Any other response
                                // is logged as a secure submission failure with its message,
                                // document and joined errors.
                                if (apiResult.Data.Response.Complete)
                                {
                                    // The job detail records the returned data key and job id, the
                                    // queue's WebPrintJobDataSizeLimit as file size, and the full
                                    // serialized API result.
                                    data.ProcessedJobs++;
                                    spoolRequest.ClientSettings.JobDetails.Add(new JobDetails()
                                    {
                                        SpoolName = entry.Name,
                                        ReleaseStatus = true,
                                        ReleasedFrom = PATransactionFrom.Device,
                                        SecureJobData = new SecureJobData()
                                        {
                                            DataKey = apiResult.Data.Response.Data.DataKey,
                                            DataType = PASecureJobDataType.Legacy,
                                            EndState = 3,
                                            FileSize = q.WebPrintJobDataSizeLimit
                                        },
                                        SecureSubmissionState = PASecureSubmissionState.COMPLETED,
                                        SecureSubmissionResponse = Newtonsoft.Json.JsonConvert.SerializeObject(apiResult.Data),
                                        Status = 1,
                                        JobNumber = apiResult.Data.Response.Data.JobId,
                                    });
                                }
                                else
                                {
                                    // The errors list is joined with newlines, so each error
                                    // appears on its own line of the message.
                                    validationStateMessage = string.Format(
                                        "Secure Web API Submit Failure: Spool Name={0} | Message={1} | Document={2} | Errors={3}",
                                        entry.Name,
                                        apiResult.Data.Response.Message,
                                        apiResult.Data.Response.Data.DocumentName,
                                        string.Join(Environment.NewLine, apiResult.Data.Response.Data.Errors));

                                    _apiServerService.DeviceErrorEntry(
                                        $"{nameof(RemotePrintService)}::{nameof(RemotePrintService.PullAndProcessJobs)}",
                                        "SECURE SUBMISSION FAILURE",
                                        entry.Name,
                                        "SECURE-SUBMISSION-FAILURE");
                                }
                            }
                            else
                            {
                                // A failed validation skips submission for this queue only. The
                                // loop goes on to the next matching queue.
                                validationStateMessage = $"Validate Failure: Spool Name={entry.Name}";
                                _apiServerService.DeviceErrorEntry(
                                    $"{nameof(RemotePrintService)}::{nameof(RemotePrintService.PullAndProcessJobs)}",
                                    "VALIDATE FAILURE",
                                    entry.Name,
                                    "VALIDATE-FAILURE");
                            }
                        }
                    }
                    catch (ApiClientException ace)
                    {
                        // API client exceptions for one entry are logged but do not change the
                        // response status.
                        this.HandleApiClientException(ace,
                            $"{nameof(RemotePrintService)}::{nameof(RemotePrintService.PullAndProcessJobs)}");
                    }
                    catch (Exception aex)
                    {
                        // Walks the whole InnerException chain. For example, an outer exception
                        // wrapping one inner exception gives an "UNKNOWN:" line followed by one
                        // "INNER-EXCEPTION:" line.
                        StringBuilder aexSb = new StringBuilder();
                        Exception locex = aex;
                        aexSb.AppendLine($"UNKNOWN: {locex.Message}");
                        while (locex.InnerException != null)
                        {
                            aexSb.AppendLine($"INNER-EXCEPTION: {locex.InnerException.Message}");
                            locex = locex.InnerException;
                        }

                        string errorMessage = aexSb.ToString();

                        // A failure recorded earlier for this entry is put in front of the
                        // exception text so both appear in one log entry.
                        if (validationStateMessage != string.Empty)
                        {
                            errorMessage = $"{validationStateMessage}{Environment.NewLine}{errorMessage}";
                        }

                        _logger.Error(errorMessage);
                        // An entry failure sets an error status here, but the loop continues and
                        // later entries can still be processed.
                        response.StatusCode = (int)ErrorType.ApiClientError;
                        response.StatusMessage = errorMessage;
                        _apiServerService.DeviceErrorEntry(
                            nameof(MethodBase.GetCurrentMethod),
                            nameof(ErrorType.ApiClientError),
                            errorMessage,
                            errorMessage);
                    }
                }

                // IsSuccessStatusCode and Message are set once the loop ends, even if a per-entry
                // catch has set an error StatusCode, so both fields are needed to see the full
                // result.
                response.Data = data;
                response.IsSuccessStatusCode = true;
                response.Message = "Spool list items were process successfully.";
                // A device log entry is written only when at least one job was submitted.
                if (((JobSynchronizationResponseModel)response.Data).ProcessedJobs > 0)
                    _apiServerService.DeviceEntry(
                        $"{nameof(RemotePrintService)}::{nameof(RemotePrintService.PullAndProcessJobs)}",
                        "SYNC SPOOLS",
                        $"<b>PROCESSED JOBS:</b> {((JobSynchronizationResponseModel)response.Data).ProcessedJobs}");
            }
            catch (ConfigurationErrorsException cee)
            {
                // Configuration failures in the outer block are reported with the ApiClientError
                // code, unlike Synchronize, which uses ConfigurationFileError.
                response.Message = "Error reading from the appSettings, make sure that the applicaiton has been registered to correctly repopulate the settings. ERROR: " + cee.Message;
                _logger.Error(response.Message);
                response.StatusMessage = response.Message;
                response.StatusCode = (int)ErrorType.ApiClientError;
                _apiServerService.DeviceErrorEntry(nameof(MethodBase.GetCurrentMethod), nameof(ErrorType.ApiClientError), response.Message, response.Message);
            }
            catch (Exception ex)
            {
                string errorMessage = "EX: " + ex.Message;
                _logger.Error(errorMessage);
                response.StatusCode = (int)ErrorType.ApiClientError;
                response.StatusMessage = errorMessage;
                _apiServerService.DeviceErrorEntry(nameof(MethodBase.GetCurrentMethod), nameof(ErrorType.ApiClientError), errorMessage, errorMessage);
            }

            return response;
        }

        /// <summary>
        /// Sends the device list from the printer service to the cloud when remote print is
        /// enabled. When it is disabled, the "Undefined" response is returned unchanged.
        /// </summary>
        public async Task<ApiResponse<DeviceSynchronizationResponseModel>> SynchronizeModifiedDevices()
        {
            ApiResponse<DeviceSynchronizationResponseModel> response =
                new ApiResponse<DeviceSynchronizationResponseModel>()
            {
                StatusCode = 0,
                StatusMessage = "Undefined"
            };

            try
            {
                if (IsEnabled())
                {
                    DeviceSynchronizationResponseModel data = new DeviceSynchronizationResponseModel();

                    RemotePrintServiceSettings remotePrintSettings = _settingsService.RemotePrintServiceSettings;

                    DeviceRequest deviceRequest = new DeviceRequest
                    {
                        Module = remotePrintSettings.Module,
                        Auth = remotePrintSettings.Auth,
                        Devices = this.GetDevices()
                    };

                    // The response status is copied from the cloud result, and the result also
                    // decides between a device log entry and a device error entry.
                    ApiResponse<bool> result =
                        await _webApiServiceFactory.GetRemotePrintService().SynchronizeDeviceListModifications(deviceRequest);
                    if (result.IsSuccessStatusCode)
                        _apiServerService.DeviceEntry($"{nameof(RemotePrintService)}::{nameof(RemotePrintService.SynchronizeModifiedDevices)}", "SYNC DEVICES", $"<b>MODIFIED DEVICES:</b> {deviceRequest.Devices.Count}");
                    else
                        _apiServerService.DeviceErrorEntry($"{nameof(RemotePrintService)}::{nameof(RemotePrintService.SynchronizeModifiedDevices)}", "SYNC DEVICES", result.StatusMessage, "E-SYNC-DEVICES");

                    response.IsSuccessStatusCode = result.IsSuccessStatusCode;
                    response.StatusCode = result.StatusCode;
                    response.StatusMessage = result.StatusMessage;
                    response.Message = result.Message;
                }
            }
            catch (ApiClientException ace)
            {
                this.HandleApiClientException(ace,
                    $"{nameof(RemotePrintService)}::{nameof(RemotePrintService.SynchronizeModifiedDevices)}");
                response.StatusCode = (int)ErrorType.ApiClientError;
                response.StatusMessage = ace.Message;
            }
            catch (Exception ex)
            {
                // This catch replaces only StatusMessage, so StatusCode keeps its current value.
                string errorMessage = "EX: " + ex.Message;
                _logger.Error(errorMessage);
                response.StatusMessage = errorMessage;
                _apiServerService.DeviceErrorEntry(nameof(MethodBase.GetCurrentMethod), nameof(ErrorType.ApiClientError), errorMessage, errorMessage);
            }

            return response;
        }

        /// <summary>
        /// Pushes pending per-queue user additions and removals from the queue service to the cloud
        /// in a single request.
        /// </summary>
        public async Task SynchronizeDeviceAccess()
        {
            try
            {
                if (IsEnabled())
                {
                    RemotePrintServiceSettings remotePrintSettings = _settingsService.RemotePrintServiceSettings;

                    DeviceAccessRequest deviceAccessRequest = new DeviceAccessRequest
                    {
                        Module = remotePrintSettings.Module,
                        Auth = remotePrintSettings.Auth,
                        DeviceAccessData = new List<DeviceAccessData>()
                    };

                    // Keys are queue Ids turned into strings for PrinterName, and the values are
                    // the email lists for that queue.
                    foreach (KeyValuePair<int, List<string>> kvpAdd in _queueService.GetDeviceSynchronizationData(QueueSynchronizationUpdateType.Add))
                    {
                        deviceAccessRequest.DeviceAccessData.Add(new DeviceAccessData
                        {
                            PrinterName =  kvpAdd.Key.ToString(),
                            CloudUserEmailAddress = kvpAdd.Value,
                            UpdateType = QueueSynchronizationUpdateType.Add
                        });
                    }

                    // Removals are appended after additions, so one request can hold both kinds
                    // for the same queue.
                    foreach (KeyValuePair<int, List<string>> kvpDelete in _queueService.GetDeviceSynchronizationData(QueueSynchronizationUpdateType.Remove))
                    {
                        deviceAccessRequest.DeviceAccessData.Add(new DeviceAccessData
                        {
                            PrinterName = kvpDelete.Key.ToString(),
                            CloudUserEmailAddress = kvpDelete.Value,
                            UpdateType = QueueSynchronizationUpdateType.Remove
                        });
                    }

                    // The cloud call is skipped when there is nothing to add or remove.
                    if (deviceAccessRequest.DeviceAccessData.Count > 0)
                    {
                        ApiResponse<string[]> response = await _webApiServiceFactory.GetRemotePrintService().SynchronizeDeviceAccessUserLists(deviceAccessRequest);
                        // A non-successful response is only recorded as a device error. The
                        // pending data is still cleared below.
                        if (!response.IsSuccessStatusCode)
                            _apiServerService.DeviceErrorEntry(
                                $"{nameof(RemotePrintService)}::{nameof(RemotePrintService.SynchronizeDeviceAccess)}",
                                "SYNC DEVICE ACCESS",
                                $"Non-Successful response returned from SynchronizeDeviceAccess cloud method.",
                                "E-DEVICE-ACCESS");
                    }
                }

                //  Need to clear in memory cache of changed device user lists....
                _queueService.ClearDeviceSynchronizationData();
            }
            catch (ApiClientException ace)
            {
                // If anything in the try block throws, the clear of the device synchronization
                // data is not reached, so that data stays in the queue service.
                this.HandleApiClientException(ace,
                    $"{nameof(RemotePrintService)}::{nameof(RemotePrintService.SynchronizeDeviceAccess)}");
            }
            catch (Exception ex)
            {
                string errorMessage = "EX: " + ex.Message;
                _logger.Error(errorMessage);
                _apiServerService.DeviceErrorEntry(nameof(MethodBase.GetCurrentMethod),
                    nameof(ErrorType.ApiClientError), errorMessage, errorMessage);
            }
        }

        /// <summary>
        /// Reads the Enabled flag, which also gates device and access synchronization and job
        /// validation.
        /// </summary>
        public bool IsEnabled()
        {
            return _settingsService.RemotePrintServiceSettings.Enabled;
        }

        /// <summary>
        /// Registration is judged by the CloudAccountActivated setting.
        /// </summary>
        public bool IsRegistered()
        {
            return _settingsService.RemotePrintServiceSettings.CloudAccountActivated;
        }

        public void SetLastSyncDateTime(DateTime? newSyncTime = null)
        {
            // With no argument, the local DateTime.Now is used.
            if (newSyncTime != null)
                _settingsService.RemotePrintServiceSettings.LastSyncDate = newSyncTime.Value;
            else
                _settingsService.RemotePrintServiceSettings.LastSyncDate = DateTime.Now;

            // The date is saved in the app settings as its ToString text, so the saved format
            // follows the current culture.
            _settingsService.UpdateAppSetting("LastSyncDate", _settingsService.RemotePrintServiceSettings.LastSyncDate.ToString());
        }

        /// <summary>
        /// This is used when we are in the middle of attempting to process jobs from the cloud.
        /// </summary>
        public void SetProcessingTime(DateTime processingTime)
        {
            // Both the in-memory settings value and the app setting are updated, so
            // LastProcessingIntervalInMinutes sees the new time at once.
            _settingsService.RemotePrintServiceSettings.LastProcessingTime = processingTime;

            _settingsService.UpdateAppSetting("LastProcessingTime", _settingsService.RemotePrintServiceSettings.LastProcessingTime.ToString());
        }

        public double LastProcessingIntervalInMinutes()
        {
            // Measured in local time. For example, a processing time of 10:00 read at 10:15:30
            // gives 15.5 minutes.
            return (DateTime.Now - _settingsService.RemotePrintServiceSettings.LastProcessingTime).TotalMinutes;
        }

        public PARemotePrintSyncStatus GetRemotePrintSyncStatus()
        {
            return _settingsService.RemotePrintServiceSettings.SyncStatus;
        }

        public void SetRemotePrintSyncStatus(PARemotePrintSyncStatus newStatus)
        {
            _settingsService.RemotePrintServiceSettings.SyncStatus = newStatus;

            // The status is saved by its enum name text.
            _settingsService.UpdateAppSetting("RemotePrintSyncStatus", _settingsService.RemotePrintServiceSettings.SyncStatus.ToString());
        }

        public bool IsSyncIdle()
        {
            // True only for the Idle status. Any other status means a sync is marked as in
            // progress or not idle.
            return this.GetRemotePrintSyncStatus() == PARemotePrintSyncStatus.Idle;
        }

        #region Helpers
        /// <summary>
        /// Uploads modified and new users in chunks of 500, then sends device and queue-user
        /// metadata. Each part runs only if its setting is enabled, and the response reflects the
        /// last cloud call made.
        /// </summary>
        private async Task<ApiResponse<UserSynchronizationResponseModel>> PerformUserSynchronization()
        {
            ApiResponse<UserSynchronizationResponseModel> response = new ApiResponse<UserSynchronizationResponseModel>()
            {
                StatusCode = 0,
                StatusMessage = "Undefined"
            };

            UserSynchronizationResponseModel data = new UserSynchronizationResponseModel();

            RemotePrintServiceSettings remotePrintSettings = _settingsService.RemotePrintServiceSettings;

            // With both user list and printer list sync disabled, the "Undefined" response goes
            // back with no cloud call.
            if (remotePrintSettings.UserListSyncEnabled)
            {
                List<User> users = this.GetUserDirectory();
                List<List<User>> usersList = new List<List<User>>();
                // Splits the users into chunks of at most 500. For example, 1234 users give chunks
                // of 500, 500 and 234.
                for (int index = 0; index < users.Count; index += 500)
                    usersList.Add(users.GetRange(index, Math.Min(500, users.Count - index)));

                foreach (List<User> oneHundredUsers in usersList)
                {
                    UserRequest request = new UserRequest
                    {
                        Module = remotePrintSettings.Module,
                        Auth = remotePrintSettings.Auth,
                        Users = oneHundredUsers,
                        IsAUpload = oneHundredUsers.Count == 500
                    };

                    ApiResponse<string[]> innerResponse =
                        await _webApiServiceFactory.GetRemotePrintService().SynchronizeUserList(request);

                    // Modified users are logged to the device log only for non-upload chunks that
                    // report changes.
                    if (!request.IsAUpload && innerResponse.TotalModifiedCount > 0)
                        _apiServerService.DeviceEntry($"{nameof(RemotePrintService)}::{nameof(RemotePrintService.PerformUserSynchronization)}", "SYNC USERS", $"<b>MODIFIED USERS:</b> {innerResponse.TotalModifiedCount}");

                    // Status fields are overwritten by each chunk, so only the last chunk's status
                    // is returned, while TotalModifiedCount adds up over all chunks.
                    response.IsSuccessStatusCode = innerResponse.IsSuccessStatusCode;
                    response.StatusCode = innerResponse.StatusCode;
                    response.StatusMessage = innerResponse.StatusMessage;
                    response.Message = innerResponse.Message;
                    response.TotalModifiedCount += innerResponse.TotalModifiedCount;
                }                
            }

            if (remotePrintSettings.PrinterListSyncEnabled)
            {
                Dictionary<int, List<string>> addToCloud;
                Dictionary<int, List<string>> removeFromCloud;
                // Splits the cached queue users into emails to add and to remove per queue Id.
                // UpdateCloudQueuesFromCachedUserLists repeats the same split afterwards.
                this.PartitionCachedUsers(_queueService.GetAllQueueUsersFromCache(), out addToCloud, out removeFromCloud);

                remotePrintSettings = _settingsService.RemotePrintServiceSettings; 

                List<Device> devices = this.GetDevices();
                // The metadata call is made when the printer service reports devices to sync, when
                // either email dictionary has entries, or when there are modified devices.
                if (_printerService.HasDevicesToSynch() ||
                    addToCloud.Count > 0 || removeFromCloud.Count > 0 || devices.Count > 0)
                {
                    // Debug logging only: queue Ids and emails to add, then queue Ids and emails
                    // to remove.
                    _logger.Debug("PrintQueue Name to Add to Synchronize to Cloud:");
                    foreach (int key in addToCloud.Keys) _logger.Debug("\t{0}", key.ToString());
                    _logger.Debug("Email Addresses to Add to Queue UNC in Cloud:"); 

                    foreach (List<string> addCloudUserEmails in addToCloud.Values)
                    {
                        foreach (string emailAddress in addCloudUserEmails) _logger.Debug("\t{0}", emailAddress);
                    }
                    _logger.Debug("PrintQueue Name to Remove to Synchronize to Cloud:"); 
                
                    foreach (int key in removeFromCloud.Keys) _logger.Debug("\t{0}", key.ToString());
                    _logger.Debug("Email Addresses to Remove to Queue UNC in Cloud:"); 

                    foreach (List<string> deleteCloudUserEmails in removeFromCloud.Values)
                    {
                        foreach (string emailAddress in deleteCloudUserEmails) _logger.Debug("\t{0}", emailAddress);
                    }

                    // The request counts as an upload when LastSentUserRecords is 0.
                    DeviceRequest deviceRequest = new DeviceRequest
                    {
                        Module = remotePrintSettings.Module,
                        Auth = remotePrintSettings.Auth,
                        Devices = devices,
                        IsAUpload = _settingsService.RemotePrintServiceSettings.LastSentUserRecords == 0
                    };

                    ApiResponse<string[]> innerResponse =
                        await _webApiServiceFactory.GetRemotePrintService().SynchronizeMetaData(deviceRequest,
                            addToCloud, removeFromCloud, remotePrintSettings.AutoAdjustMessageQueueRights);

                    // Modified devices are logged only for a non-upload request.
                    if (!deviceRequest.IsAUpload && devices.Count > 0)
                        _apiServerService.DeviceEntry($"{nameof(RemotePrintService)}::{nameof(RemotePrintService.PerformUserSynchronization)}", "SYNC METADATA", $"<b>MODIFIED DEVICES:</b> {devices.Count}");

                    if (innerResponse.TotalModifiedCount > 0)
                        _apiServerService.DeviceEntry($"{nameof(RemotePrintService)}::{nameof(RemotePrintService.PerformUserSynchronization)}", "SYNC METADATA", $"<b>MODIFIED USERS:</b> {innerResponse.TotalModifiedCount}");

                    response.IsSuccessStatusCode = innerResponse.IsSuccessStatusCode;
                    response.StatusCode = innerResponse.StatusCode;
                    response.StatusMessage = innerResponse.StatusMessage;
                    response.Message = innerResponse.Message;
                    response.TotalModifiedCount += innerResponse.TotalModifiedCount;

                    // Device and sync data are cleared after any completed call, successful or
                    // not. If the call throws, they are not cleared.
                    _printerService.ClearDevices();
                    _printerService.ClearSynchData();
                }
            }

            return response;
        }

        private List<User> GetUserDirectory()
        {
            return _userService.GetModifiedAndNewUsers();
        }

        /// <summary>
        /// Sends one access list update per queue that has cached emails to add or remove, one
        /// after another. The per-queue results are not checked, so the method reports success
        /// unless a call throws.
        /// </summary>
        private async Task<ApiResponse> UpdateCloudQueuesFromCachedUserLists()
        {
            ApiResponse response = new ApiResponse();
            RemotePrintServiceSettings remotePrintSettings = _settingsService.RemotePrintServiceSettings;
            Dictionary<int, List<string>> addToCloud = new Dictionary<int, List<string>>();
            Dictionary<int, List<string>> removeFromCloud = new Dictionary<int, List<string>>();
			
            this.PartitionCachedUsers(_queueService.GetAllQueueUsersFromCache(), out addToCloud, out removeFromCloud);

            // The union gives each queue Id once, even when it has both additions and removals.
            foreach (int queueId in addToCloud.Keys.Union(removeFromCloud.Keys))
            {
                List<string> addCloudUserEmails;
                List<string> deleteCloudUserEmails;
                // A queue that is missing from one dictionary leaves that list null, and
                // SynchronizeQueueUserList skips null lists.
                addToCloud.TryGetValue(queueId, out addCloudUserEmails);
                removeFromCloud.TryGetValue(queueId, out deleteCloudUserEmails);

                await this.SynchronizeQueueUserList(remotePrintSettings, queueId.ToString(), addCloudUserEmails, deleteCloudUserEmails);
            }

            response.StatusCode = 0;
            response.StatusMessage = "Successfully performed cache update to cloud queues.";
            response.IsSuccessStatusCode = true;

            return response;
        }

        /// <summary>
        /// Builds per-queue email lists from cached queue users whose users are deleted or were
        /// updated after LastSentUserRecords. Each selected entry ends up in the add list or the
        /// remove list for its queue.
        /// </summary>
        private void PartitionCachedUsers(List<QueueRemotePrintServiceUsers> cachedUsers, out Dictionary<int, List<string>> addToCloud, out Dictionary<int, List<string>> removeFromCloud)
        {
            int userId;
            int queueId;
            User user;
            List<UserListItem> userList  = new List<UserListItem>();

            addToCloud = new Dictionary<int, List<string>>();
            removeFromCloud = new Dictionary<int, List<string>>();

            // Only entries of the User type are considered, both for selection here and for the
            // membership lookup below.
            foreach (QueueRemotePrintServiceUsers item in cachedUsers.Where(i => i.Type == PaQueueRemotePrintServiceUsersType.User))
            {
                UserListItem cachedUserListItem = new UserListItem();
                // Each cached entry loads its user by UserId, so a user listed in several queues
                // is loaded once per entry.
                User cachedUser = _userService.Get(item.UserId, true);
                cachedUserListItem.Queue = item.Queue;

                // A deleted user is kept so that its email can go into the remove list for this
                // entry's queue.
                if (cachedUser.IsDeleted)
                {
                    cachedUserListItem.IsDeleted = true;
                    cachedUserListItem.User = cachedUser;

                    userList.Add(cachedUserListItem);
                }

                // An updated user is kept too. If the user is also deleted, the same item is added
                // a second time with IsDeleted reset to false.
                if (cachedUser.LastUpdateFromAd > _settingsService.RemotePrintServiceSettings.LastSentUserRecords)
                {
                    cachedUserListItem.IsDeleted = false;
                    cachedUserListItem.User = cachedUser;

                    userList.Add(cachedUserListItem);
                }
            }

            // No duplicate check is made, so an email can appear more than once in a queue's list.
            foreach (UserListItem userListItem in userList)
            {
                userId = userListItem.User.EntityId;
                queueId = userListItem.Queue.EntityId;

                user = userListItem.User;

                // Deleted users skip the membership check and always go to the remove list.
                {
                    // Collects every User-type cache entry for this user across all queues.
                    List<QueueRemotePrintServiceUsers> userMemberships = cachedUsers.Where(u => u.UserId == userId && u.Type == PaQueueRemotePrintServiceUsersType.User).ToList();

                    // we need to check if user is in cache or not
                    // if not, then add to all lists, if so remove user id from all lists
                    int queueCount = 0;
                    // The membership count runs only for users that are not deleted and have at
                    // least one membership whose queue StateCode is not 2.
                    if (!user.IsDeleted && userMemberships.Count() > 0 && userMemberships.Any(setting => setting.Queue.StateCode != 2))
                    {
                        // A membership whose queue has no device stops the whole partition with an
                        // exception, which reaches the caller.
                        if (userMemberships.Any(m => m.Queue.Device == null))
                            throw new Exception("Unexpected User Entity was found.");

                        // Counts the memberships whose queue StateCode is 1. For example,
                        // memberships in queues with StateCodes 1, 2 and 1 give queueCount 2.
                        foreach (QueueRemotePrintServiceUsers userMembership in userMemberships)
                        {
                            if (userMembership.Queue.StateCode == 1)
                              queueCount++;
                        }
                    }

                    // The email is added for this entry's queue only when queueCount is 0 and the
                    // user is not deleted. When queueCount is at least 1, or the user is deleted,
                    // it goes to the remove list instead.
                    if (!(queueCount > 0) && !user.IsDeleted)
                    {
                        if (addToCloud.ContainsKey(queueId))
                        {
                            // Add the cloud email address
                            addToCloud[queueId].Add(user.Email);
                        }
                        else
                        {
                            addToCloud[queueId] = new List<string> { user.Email };
                        }
                    }
                    else
                    {
                        if (removeFromCloud.ContainsKey(queueId))
                        {
                            // Add the cloud email address
                            removeFromCloud[queueId].Add(user.Email);
                        }
                        else
                        {
                            removeFromCloud[queueId] = new List<string> { user.Email };
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sends one access request for a single queue that can carry both an add and a remove
        /// block. The queue Id is passed as a string in printerSpoolName.
        /// </summary>
        private async Task<ApiResponse> SynchronizeQueueUserList(RemotePrintServiceSettings remotePrintSettings, string printerSpoolName, List<string> addCloudUserEmails, List<string> deleteCloudUserEmails)
        {
            ApiResponse response = new ApiResponse();

            DeviceAccessRequest request = new DeviceAccessRequest
            {
                Module = remotePrintSettings.Module,
                Auth = remotePrintSettings.Auth,
                DeviceAccessData = new List<DeviceAccessData>()
            };

            // Null or empty lists are left out. From UpdateCloudQueuesFromCachedUserLists at least
            // one list has an email, because each dictionary entry is created holding one.
            if (addCloudUserEmails != null && addCloudUserEmails.Count > 0)
            {
                request.DeviceAccessData.Add(new DeviceAccessData
                {
                    PrinterName = printerSpoolName,
                    CloudUserEmailAddress = addCloudUserEmails,
                    UpdateType = QueueSynchronizationUpdateType.Add
                });
            }

            if (deleteCloudUserEmails != null && deleteCloudUserEmails.Count > 0)
            {
                request.DeviceAccessData.Add(new DeviceAccessData
                {
                    PrinterName = printerSpoolName,
                    CloudUserEmailAddress = deleteCloudUserEmails,
                    UpdateType = QueueSynchronizationUpdateType.Remove
                });
            }

            // The cloud call is made even when both blocks are left out.
            ApiResponse<string[]> innerResponse =
                await _webApiServiceFactory.GetRemotePrintService().SynchronizeDeviceAccessUserLists(request);

            // Only the status fields are copied. The returned string array and Message are not
            // kept.
            response.IsSuccessStatusCode = innerResponse.IsSuccessStatusCode;
            response.StatusCode = innerResponse.StatusCode;
            response.StatusMessage = innerResponse.StatusMessage;

            return response;
        }

        /// <summary>
        /// Checks synchronously and wraps the result in a completed task to fit the awaited call in
        /// PullAndProcessJobs.
        /// </summary>
        private Task<ValidateResult> ValidateSpoolEntryForQueue(RemotePrintServiceSettings remotePrintSettings, SpoolEntry job, Queue queue, SpoolRequest spoolRequest)
        {
            // Passes only when remote print is enabled, the spool entry has a printer and the
            // queue has a device.
            ValidateResult result = new ValidateResult
            {
                Data = remotePrintSettings.Enabled && job.Printer != null && queue.Device != null
            };

            return Task.FromResult(result);
        }

        /// <summary>
        /// Builds the job sent to the secure Web API. The document name is the spool entry name.
        /// </summary>
        private MobileJob CreateMobileJob(int siteId, int userId, Guid driverToken, string queueName, SpoolEntry entry)
        {
            return new MobileJob
            {
                SiteId = siteId,
                UserId = userId,
                DriverToken = driverToken,
                QueueName = queueName,
                DocumentName = entry.Name
            };
        }

        /// <summary>
        /// The same device list feeds both SynchronizeModifiedDevices and the metadata request.
        /// </summary>
        private List<Device> GetDevices()
        {
            return _printerService.GetDeviceSynchData();
        }
        #endregion Helpers      

        private void HandleApiClientException(ApiClientException ace, string exceptionOriginMethodName)
        {
            // Missing values get fallbacks in the message: "n/a" when there is no inner exception
            // and 0 when StatusCode is null.
            string message = $"EX={ace.Message} | FIELD-NAME={ace.FieldName} | FIELD-VALUE={ace.FieldValue} | INNER-EX={ace.InnerException?.Message ?? "n/a"} | STATUS-CODE={ace.StatusCode ?? 0} | STATUS-MSG={ace.StatusMessage} | ERROR-CODE={ace.ErrorCode} | ERROR-MSG={ace.ErrorMessage} | TYPE={ace.ErrorType}";
            _logger.Error(message);
            // The exception's FieldName is passed as the error type of the device error entry, and
            // the full composed message as its detail.
            _apiServerService.DeviceErrorEntry(exceptionOriginMethodName, ace.FieldName, ace.Message, message);
        }
        #endregion Implementation
    }
}
