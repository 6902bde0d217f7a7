using NLog;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using BrareTra.RALNOTEC.ClientServices;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.RemotePrintIntegration.Models;
using BrareTra.RALNOTEC.RemotePrintIntegration.Requests;

namespace BrareTra.RALNOTEC.RemotePrintIntegration
{
    public class RemotePrintService : IRemotePrintService
    {
        #region [ Variables ]

        private readonly ISettingsService _settingsService;
        private readonly IUserService _userService;
        private readonly IQueueService _queueService;
        private readonly IPrinterService _printerService;
        private readonly IApiServerService _apiServerService;
        private readonly IWebApiServiceFactory _webApiServiceFactory;

        static private ILogger _logger = LogManager.GetLogger("RemotePrintService");

        /// <summary>
        /// Remote print users of each queue, as last sent to the tenant
        /// </summary>
        private Dictionary<int, List<QueueRemotePrintServiceUsers>> _userToken;

        private string _strFirstToken = null;

        private int _process;
        #endregion

        #region [ Constructors ]

        public RemotePrintService()
        {
            _settingsService = new SettingsService();
            _userService = new UserService();
            _queueService = new QueueService();
            _printerService = new PrinterService();
            _apiServerService = new ApiServerService();
            _webApiServiceFactory = new WebApiServiceFactory();
        }

        #endregion

        #region [ IRemotePrintService Implementation ]

        /// <summary>
        /// Synchronizes users between the local and remote systems.
        /// </summary>
        /// <returns>An ApiResponse containing the synchronization result.</returns>
        public async Task<ApiResponse<UserSynchronizationResponseModel>> Synchronize()
        {
            // Users are sent before queue access, so the tenant already knows the users whose
            // e-mails are then granted printer access. The access result is not merged into the
            // returned response.
            var result = await SynchronizeUsers();

            await SendQueueUserAccess();

            return result;
        }

        /// <summary>
        /// Asynchronously pulls print jobs and processes them (spools them to the printers).
        /// </summary>
        /// <returns>An ApiResponse containing job synchronization results.</returns>
        public async Task<ApiResponse<JobSynchronizationResponseModel>> PullAndProcessJobs()
        {
            var result = new ApiResponse<JobSynchronizationResponseModel>() { Data = new JobSynchronizationResponseModel() };
            var settings = _settingsService.GetSettings();

            // At most 100 jobs are requested per pull, limited to the window since the last
            // processing.
            JobRequest request = new()
            {
                ProcessingLimit = 100,
                TimeIntervalInMinutes = Store.LastProcessingIntervalInMinutes,
                UserToken = _strFirstToken
            };

            var response = await _webApiServiceFactory.CreateWebApiService(settings, _settingsService).Send<List<SpoolEntry>>(request);

            result.StatusCode = response.StatusCode;
            result.ErrorMessage = response.ErrorMessage;
            result.SetException(response.Exception);

            if (response.IsSuccessful)
            {
                result.IsSuccessful = true;
                result.Tag = response.Tag;

                if (response.Value != null)
                {
                    var spoolEntries = response.Value;

                    _logger.Debug($"Processing [{spoolEntries.Count}] jobs.");

                    var queues = _queueService.GetQueues();

                    foreach (var job in spoolEntries)
                    {
                        // Queues are matched to jobs by name, ignoring case; the first match wins
                        // if names repeat. A job with no match leaves the spool request without a
                        // printer and fails validation as an unconfigured queue.
                        var queue = queues.FirstOrDefault(q => string.Equals(q.QueueName, job.TargetName, StringComparison.OrdinalIgnoreCase));

                        SpoolRequest spoolRequest = new()
                        {
                            PrinterSpoolName = queue?.PrinterSpoolName,
                            ExternalName = queue?.QueueName,
                            DocumentName = job.Name
                        };

                        // Validation also makes the secure submission, so a valid job is submitted
                        // securely before it is spooled. A failed secure submission is only logged
                        // and the job is still spooled.
                        ValidateResult validateResult = await ValidateJob(settings, job, queue, spoolRequest);

                        // These stay null, so every affected job is reported without an error code
                        // or message.
                        string errorMessage = null;
                        string errorCode = null;

                        if (!validateResult.IsValid)
                        {
                            if (((BrareTra.RALNOTEC.Models.ValidationErrorType)validateResult.ConfigurationErrorType) == BrareTra.RALNOTEC.Models.ValidationErrorType.ErrorQueueIsNotConfigured)
                            {
                                LogApiConnectionError(null, $"Queue [{job.TargetName}] is not configured on FenvoVoWebapp and must be discarded!!");
                            }
                            else
                            {
                                _logger.ErrorException($"Job Validation {Newtonsoft.Json.JsonConvert.SerializeObject(validateResult)}", new RemotePrintServiceException());
                            }
                        }

                        if (validateResult.IsValid)
                        {
                            // A job whose spooling fails is not added to AffectedJobs and only
                            // adds text to the combined error message.
                            var sendJobResult = await _webApiServiceFactory.CreateWebApiService(settings, _settingsService).Send<string[]>(spoolRequest, job.Storage.URI.Content);

                            if (sendJobResult.IsSuccessful)
                            {
                                _logger.Debug($"Sending job to PaLocal was successful.");

                                result.Data.ProcessedPullJobs++;

                                result.AffectedJobs.Add(new(job, true, errorCode, errorMessage));
                            }
                            else
                            {
                                result.ErrorMessage += $"Sending job {job.IdStr} failed. Http status {sendJobResult.StatusCode} {sendJobResult.ErrorMessage} {sendJobResult.Exception}. ";
                            }
                        }
                        else
                        {
                            result.AffectedJobs.Add(new(job, false, errorCode, errorMessage));
                        }
                    }
                }
            }

            // This logs only when a first token is set.
            if (_strFirstToken != null)
            {
                _logger.Debug($"{(response.IsSuccessful ? "Successful response" : $"Error response: {response.StatusCode}, {response.ErrorMessage}")}");
            }

            return result;
        }

        /// <summary>
        /// Asynchronously synchronizes modified devices between the local and remote systems.
        /// </summary>
        /// <returns>An ApiResponse containing device synchronization results.</returns>
        public async Task<ApiResponse<DeviceSynchronizationResponseModel>> SynchronizeModifiedDevices()
        {
            var result = new ApiResponse<DeviceSynchronizationResponseModel>() { Data = new DeviceSynchronizationResponseModel() };
            var settings = _settingsService.GetSettings();

            var localDevices = ReadLocalDevices();

            foreach (var localDevice in localDevices)
            {
                var deviceRequest = new DeviceRequest
                {
                    Description = localDevice.Description,
                    DisplayImageURL = localDevice.DisplayImageURL,
                    GroupList = localDevice.GroupList,
                    Location = localDevice.Location,
                    State = localDevice.State
                };

                var updateResult = await _webApiServiceFactory.CreateWebApiService(settings, _settingsService).Send<bool>(deviceRequest);
                // Each failure overwrites ErrorMessage, so only the last failed device remains.
                // IsSuccessful is never set here.
                if (!updateResult.IsSuccessful)
                {
                    result.ErrorMessage = $"Error updating device: [{localDevice.DisplayName}] with Id:[{localDevice.RemoteDeviceId}]";
                    _logger.ErrorException(result.ErrorMessage, new RemotePrintServiceException());
                }
            }

            return result;
        }

        /// <summary>
        /// Asynchronously synchronizes device access between the local and remote systems.
        /// </summary>
        public async Task SynchronizeDeviceAccess()
        {
            var settings = _settingsService.GetSettings();

            var queues = _queueService.GetQueues();

            // Queue rows that share a QueueId are merged, so each group lists every printer spool
            // name of that queue.
            var groupedDevicesByQueueId = queues
                .GroupBy(queue => queue.QueueId)
                .ToDictionary(group => group.Key, group => group.Select(queue => queue.PrinterSpoolName).ToList());

            foreach (var deviceGroup in groupedDevicesByQueueId)
            {
                // Remove all spaces inside device group names
                string groupName = queues.First(queue => queue.QueueId == deviceGroup.Key).QueueName.Trim().Replace(" ", "").ToLower();

                var deviceAccessRequest = new DeviceAccessRequest()
                {
                    DisplayGroupName = groupName,

                    // Update remote group name with local one
                    NewGroupName = groupName
                };

                var result = await _webApiServiceFactory.CreateWebApiService(settings, _settingsService).Send<string[]>(deviceAccessRequest, deviceGroup.Value);

                // A failure for one group is logged and the remaining groups are still sent.
                if (!result.IsSuccessful)
                {
                    _logger.ErrorException(
                        $"On access synchronization job for Tenant {settings.TenantName} on {settings.ServerUrl}. Status code: {result.StatusCode}",
                        new RemotePrintServiceException());
                }
            }
        }

        /// <summary>
        /// Checks if the remote print service is enabled.
        /// </summary>
        /// <returns>True if the remote print service is enabled; otherwise, false.</returns>
        public bool IsEnabled()
        {
            var settings = _settingsService.GetSettings();

            if (!settings.TokenValidated)
            {
                // This blocks on the async call, which also sends the pending access changes and
                // updates the user snapshot. Those changes are then not sent again by the next
                // Synchronize.
                var result = SendQueueUserAccess().Result;
                // Only a 402 result disables the service. Any other failure still marks the token
                // as validated, so the check does not run again.
                if (result.StatusCode == 402 /* Payment Required */)
                {
                    return false;
                }

                // Set token validated as true in order to stop validating this token
                settings.TokenValidated = true;
                _settingsService.SetDataCaptureSettings(settings);
            }

            return true;
        }

        /// <summary>
        /// Checks if the remote print service is registered.
        /// </summary>
        /// <returns>True if the remote print service is registered; otherwise, false.</returns>
        public bool IsRegistered()
        {
            var settings = _settingsService.GetSettings();

            // A recorded last sync time also counts as registered, even when the Registered flag
            // is not set.
            return settings.Registered || (settings.LastSyncDateTime != null);

        }

        /// <summary>
        /// Sets the last synchronization date and time.
        /// </summary>
        /// <param name="newSyncTime">The new synchronization date and time (optional).</param>
        public void SetLastSyncDateTime(DateTime? newSyncTime = null)
        {
            // Without an argument, the current UTC time is used.
            Store.LastSyncDateTime = newSyncTime ?? DateTime.UtcNow;
        }

        /// <summary>
        /// Set job processing time
        /// </summary>
        /// <param name="processingTime"></param>
        public void SetProcessingTime(DateTime processingTime)
        {
            Store.LastProcessingDateTime = processingTime;
        }

        /// <summary>
        /// Gets the interval in minutes of the last processing.
        /// </summary>
        /// <returns>The last processing interval in minutes.</returns>
        public double LastProcessingIntervalInMinutes()
        {
            return Store.LastProcessingIntervalInMinutes;
        }

        /// <summary>
        /// Gets the current remote print synchronization status.
        /// </summary>
        /// <returns>The remote print sync status.</returns>
        public PARemotePrintSyncStatus GetRemotePrintSyncStatus()
        {
            return Store.RemotePrintSyncStatus;
        }

        /// <summary>
        /// Sets the remote print synchronization status.
        /// </summary>
        /// <param name="newStatus">The new remote print sync status.</param>
        public void SetRemotePrintSyncStatus(PARemotePrintSyncStatus newStatus)
        {
            Store.RemotePrintSyncStatus = newStatus;
        }

        /// <summary>
        /// Checks if the synchronization status is idle.
        /// </summary>
        /// <returns>True if the synchronization status is idle; otherwise, false.</returns>
        public bool IsSyncIdle()
        {
            return Store.RemotePrintSyncStatus == PARemotePrintSyncStatus.idle;
        }

        #endregion

        #region[ Private Methonds ]

        /// <summary>
        /// Sends the local users to the tenant in batches.
        /// </summary>
        /// <returns>An ApiResponse containing the synchronization result.</returns>
        private async Task<ApiResponse<UserSynchronizationResponseModel>> SynchronizeUsers()
        {
            var result = new ApiResponse<UserSynchronizationResponseModel>() { Data = new UserSynchronizationResponseModel() };
            var settings = _settingsService.GetSettings();

            List<User> localUsers = ReadLocalUsers();

            int batchSize = 100;
            var batches = new List<List<User>>();
            // Splits the users into consecutive slices of at most batchSize. For example, 250
            // users give slices of 100, 100 and 50. No users give no batches and no requests.
            for (int index = 0; index < localUsers.Count; index += batchSize)
            {
                batches.Add(localUsers.GetRange(index, Math.Min(batchSize, localUsers.Count - index)));
            }

            foreach (var batch in batches)
            {
                var userRequest = new UserRequest();

                var response = await _webApiServiceFactory.CreateWebApiService(settings, _settingsService).Send<string[]>(userRequest, batch);

                if (response.IsSuccessful)
                {
                    result.AffectedUsers.AddRange(batch);
                    result.Data.ProcessedPullUsers += batch.Count;
                }
                else
                {
                    // Each failed batch overwrites the message, so only the last failure remains.
                    // Users in successful batches are still counted.
                    result.ErrorMessage = $"Sending users to tenant {settings.TenantName} on {settings.ServerUrl}. Status code: {response.StatusCode}";

                    _logger.ErrorException(result.ErrorMessage, new RemotePrintServiceException());
                }
            }

            // The sync time moves forward if at least one batch succeeded, even when other batches
            // failed.
            if (result.AffectedUsers.Count > 0)
            {
                // Set last sync date time after synchronizing
                SetLastSyncDateTime(DateTime.UtcNow);
            }

            return result;
        }

        /// <summary>
        /// Reads local user data from the database and returns it as a list of User objects.
        /// </summary>
        /// <returns>A list of User objects representing local user data.</returns>
        private List<User> ReadLocalUsers()
        {
            var users = _userService.GetUsers();
            return users.Select(u => new User()
            {
                UserId = (u.UserId ?? 0),
                UserName = u.UserName,
                FirstName = u.FirstName,
                LastName = u.LastName,
                CardNumber = u.CardNumber,
                PrimaryEmail = u.PrimaryEmail,
                PersId = u.PersId,
                IsAdmin = u.IsAdmin ?? false,
                UserStatus = u.UserStatus,
                UserInternalName = u.UserInternalName,
                PReleaseState = u.PReleaseState,
                CreatedOnWeb = u.CreatedOnWeb,
                DeletedInLocal = u.DeletedInLocal,
            }).ToList();
        }

        /// <summary>
        /// Sends the changes of the queue users to the printers of each queue.
        /// </summary>
        /// <returns>The response of the last access update.</returns>
        private async Task<ApiResponse> SendQueueUserAccess()
        {
            var result = new ApiResponse();
            var settings = _settingsService.GetSettings();

            var queueUsers = _queueService.GetQueueRemotePrintServiceUsers();

            var previousSnapshot = _userToken;

            SplitQueueUserAccess(queueUsers, out var addUserEmails, out var deleteUserEmails);

            var printersByQueueId = _queueService.GetQueues()
                .GroupBy(queue => queue.QueueId)
                .ToDictionary(group => group.Key, group => group.Select(queue => queue.PrinterSpoolName).ToList());

            // Queues that have changes but no longer exist locally are skipped; their snapshot
            // entry is restored so the changes are sent again on a later round.
            foreach (var queueId in addUserEmails.Keys.Union(deleteUserEmails.Keys))
            {
                if (!printersByQueueId.TryGetValue(queueId, out var printerSpoolNames))
                {
                    RestoreQueueSnapshot(previousSnapshot, queueId);
                    continue;
                }

                var queueSent = true;

                addUserEmails.TryGetValue(queueId, out var addCloudUserEmails);
                deleteUserEmails.TryGetValue(queueId, out var deleteCloudUserEmails);

                foreach (var printerSpoolName in printerSpoolNames)
                {
                    // Only the response for the last printer is kept and returned; an earlier
                    // failure is logged inside UpdatePrinterAccess but is not visible to the
                    // caller. With no changes at all, the returned response is the default
                    // ApiResponse.
                    result = await UpdatePrinterAccess(settings, printerSpoolName,
                        addCloudUserEmails ?? new List<string>(),
                        deleteCloudUserEmails ?? new List<string>());

                    if (!result.IsSuccessful)
                    {
                        queueSent = false;
                    }
                }

                if (!queueSent)
                {
                    RestoreQueueSnapshot(previousSnapshot, queueId);
                }
            }

            return result;
        }

        /// <summary>
        /// Puts back the previous snapshot entry of a queue so its changes are sent again.
        /// </summary>
        /// <param name="previousSnapshot">The snapshot before the current round.</param>
        /// <param name="queueId">The ID of the queue.</param>
        private void RestoreQueueSnapshot(Dictionary<int, List<QueueRemotePrintServiceUsers>> previousSnapshot, int queueId)
        {
            if (previousSnapshot != null && previousSnapshot.TryGetValue(queueId, out var previous))
            {
                _userToken[queueId] = previous;
            }
            else
            {
                _userToken.Remove(queueId);
            }
        }

        /// <summary>
        /// Compares the current queue users with the ones last sent and splits the changes by queue.
        /// </summary>
        /// <param name="queueUsers">The current remote print users of all queues.</param>
        /// <param name="addUserEmails">The e-mails to grant access to, by queue.</param>
        /// <param name="deleteUserEmails">The e-mails to remove access from, by queue.</param>
        private void SplitQueueUserAccess(List<QueueRemotePrintServiceUsers> queueUsers, out Dictionary<int, List<string>> addUserEmails, out Dictionary<int, List<string>> deleteUserEmails)
        {
            addUserEmails = new Dictionary<int, List<string>>();
            deleteUserEmails = new Dictionary<int, List<string>>();

            var currentUsers = queueUsers
                .GroupBy(u => u.QueueId)
                .ToDictionary(group => group.Key, group => group.ToList());

            // Before the first call the snapshot is null and treated as empty, so the first run
            // grants access to every current queue user.
            var previousUsers = _userToken ?? new Dictionary<int, List<QueueRemotePrintServiceUsers>>();

            // A queue seen before but now with no users yields all its previous users as removed;
            // a queue new this round yields all its users as added. Users are matched by UserId,
            // so an e-mail change alone for the same user produces no change.
            foreach (var queueId in currentUsers.Keys.Union(previousUsers.Keys))
            {
                currentUsers.TryGetValue(queueId, out var current);
                previousUsers.TryGetValue(queueId, out var previous);

                current = current ?? new List<QueueRemotePrintServiceUsers>();
                previous = previous ?? new List<QueueRemotePrintServiceUsers>();

                var added = current.Where(u => !previous.Any(p => p.UserId == u.UserId)).Select(u => u.Email).ToList();
                var removed = previous.Where(p => !current.Any(u => u.UserId == p.UserId)).Select(p => p.Email).ToList();

                if (added.Count > 0)
                {
                    addUserEmails[queueId] = added;
                }
                if (removed.Count > 0)
                {
                    deleteUserEmails[queueId] = removed;
                }
            }

            // The snapshot is replaced before any access request is sent; the caller restores the
            // entries of queues whose requests fail, so those changes are sent again. On the first call the
            // previous snapshot is empty, so every current queue user is sent as an addition.
            _userToken = currentUsers;
        }

        /// <summary>
        /// Grants and removes printer access for the given cloud users.
        /// </summary>
        /// <param name="remotePrintSettings">The remote print service settings.</param>
        /// <param name="printerSpoolName">The printer to update.</param>
        /// <param name="addCloudUserEmails">The e-mails of the users that get access.</param>
        /// <param name="deleteCloudUserEmails">The e-mails of the users that lose access.</param>
        /// <returns>The response of the access update.</returns>
        private async Task<ApiResponse> UpdatePrinterAccess(
            BrareTra.RALNOTEC.Models.RemotePrintServiceSettings remotePrintSettings,
            string printerSpoolName,
            List<string> addCloudUserEmails,
            List<string> deleteCloudUserEmails)
        {
            var result = new ApiResponse();

            var deviceAccessRequest = new DeviceAccessRequest()
            {
                PrinterSpoolName = printerSpoolName,
                AddUserEmails = addCloudUserEmails,
                DeleteUserEmails = deleteCloudUserEmails
            };

            var response = await _webApiServiceFactory.CreateWebApiService(remotePrintSettings, _settingsService).Send<string[]>(deviceAccessRequest, addCloudUserEmails.Concat(deleteCloudUserEmails).ToList());

            result.StatusCode = response.StatusCode;
            result.IsSuccessful = response.IsSuccessful;
            result.ErrorMessage = response.ErrorMessage;

            if (!response.IsSuccessful)
            {
                _logger.ErrorException(
                    $"Updating access of printer [{printerSpoolName}] for Tenant {remotePrintSettings.TenantName} on {remotePrintSettings.ServerUrl}. Status code: {response.StatusCode}",
                    new RemotePrintServiceException());
            }

            return result;
        }

        /// <summary>
        /// Validates access rules concerning DU/NDU and Abnormal behavior, configured on a Queue, so that we may restrict a given RQ.
        /// </summary>
        /// <param name="job">Current Job object</param>
        /// <param name="queue">Details of the queue that was used when submitting current RQ</param>
        /// <param name="remotePrintSettings"></param>
        /// <returns>A task that resolves to the access validation result.</returns>
        private async Task<ValidateResult> ValidateJob(BrareTra.RALNOTEC.Models.RemotePrintServiceSettings remotePrintSettings, SpoolEntry job, Queue queue, SpoolRequest spoolRequest)
        {
            ValidateResult validateResult = new();

            Guid jobId = Guid.Empty;

            string currentPrinterName = null;

            // If the job id is not a GUID, jobId stays Guid.Empty and that value becomes the
            // secure job's user token.
            Guid.TryParse(job.Id, out jobId);

            if (queue == null)
            {
                validateResult.SetConfigurationError(ValidationErrorType.ErrorQueueIsNotConfigured, "Queue is not defined on BrareTra system");
            }
            else
            {
                #region [ DU / Abnormal flags ]
                // The DU and abnormal-behaviour result replaces the default result, so its outcome
                // decides whether the job goes on to secure submission.
                validateResult = _queueService.ValidateAbnormalBehaviorSupport(remotePrintSettings, job, queue, spoolRequest,
                    queue.AuditMode, null, true);
                #endregion

                if (validateResult.IsValid)
                {
                    currentPrinterName = queue.PrinterSpoolName;

                    var secureJob = BuildSecureJob(queue.QueueId, queue.QueueType, jobId, currentPrinterName, job);

                    var secureWebApiService = _webApiServiceFactory.CreateSecureWebApiService(remotePrintSettings);

                    var sendSecureSubmitResponse = await secureWebApiService.SendSecureSubmit(secureJob).ConfigureAwait(false);

                    if (!sendSecureSubmitResponse.IsSuccessful)
                    {
                        LogApiConnectionError(null, $"Secure submission of job [{job.Id}] failed.");
                    }
                }
            }
            return validateResult;
        }

        /// <summary>
        /// Builds a MobileJob object representing a secure job to be submitted.
        /// </summary>
        /// <param name="queueId">The ID of the queue for the job.</param>
        /// <param name="queueType">The type of the queue for the job.</param>
        /// <param name="userToken">The user token for authentication.</param>
        /// <param name="printerNameLocaldevice">The name of the local printer.</param>
        /// <param name="job">The SpoolEntry object representing the job.</param>
        /// <returns>A MobileJob object representing the secure job.</returns>
        private MobileJob BuildSecureJob(int queueId, int queueType, Guid userToken, string printerNameLocaldevice, SpoolEntry job)
        {
            MobileJob mobileJob = new()
            {
                Name = job.Name,
                UserToken = userToken,
                MobileJobDataType = PASecureJobDataType.DataFromCloudStorage,
                MobileSubmissionState = PASecureSubmissionState.SecureSubmission,
                OwnerId = job.Owner.id.Value,
                OwnerName = job.Owner.DisplayName,
                Priority = job.Priority,
                QueueId = queueId,
                Payload = job.Storage.URI.Content,
                SpoolFileSize = job.Size,
                TenantId = job.TenantId,
                TransactionFrom = PATransactionFrom.CloudItemName,
                TransactionTypeId = job.TransactionType.id.Value,
                Host = job.Submission.ClientHost,
                MobileDeviceName = job.Name,
                PrinterDeviceName = printerNameLocaldevice,
            };

            // Secured, SecuredAuto and ClientCustom queues hold the job for release at a release
            // station. All other queue types keep plain secure submission.
            if (queueType == (int)QueueType.Secured || queueType == (int)QueueType.SecuredAuto || queueType == (int)QueueType.ClientCustom)
            {
                mobileJob.MobileSubmissionState = PASecureSubmissionState.SecureJobWithReleaseStation;
            }
            return mobileJob;
        }

        /// <summary>
        /// Checks whether the given queue is one of the configured local queues.
        /// </summary>
        /// <param name="queueId">The ID of the queue.</param>
        /// <param name="queue">The queue found for the job.</param>
        /// <returns>True if the queue is configured; otherwise, false.</returns>
        private bool IsQueueConfigured(int queueId, Queue queue)
        {
            if (queue != null)
            {
                return true;
            }

            // This is reached only when no queue object was found, and it reloads the queues to
            // check by id.
            return _queueService.GetQueues().Any(q => q.QueueId == queueId);
        }

        /// <summary>
        /// Reads local device data from the database and returns it as a list of Device objects.
        /// </summary>
        /// <returns>A list of Device objects representing local device data.</returns>
        private List<Device> ReadLocalDevices()
        {
            var devices = _printerService.GetDevices();
            return devices.Select(d => new Device()
            {
                RemoteDeviceId = d.DeviceId,
                DisplayName = d.DsqueueName,
                Description = d.SzDescription,
                DisplayImageURL = d.SzDisplayImageurl,
                GroupList = d.SzGroupList,
                Location = d.SzLocation,
                State = d.Status,
            }).ToList();
        }

        /// <summary>
        /// Logs an API connection error.
        /// </summary>
        /// <param name="ex">The exception that caused the error.</param>
        /// <param name="message">An optional message to include in the log.</param>
        private void LogApiConnectionError(Exception ex, string message)
        {
            if (ex != null)
            {
                // HTTP and aggregate exceptions are not logged here at all, even when a message is
                // given.
                if (ex is HttpRequestException || ex is AggregateException)
                {
                    return;
                }
            }
            if (message != null)
            {
                _logger.ErrorException(message, new RemotePrintServiceException());
            }
            else
            {
                // This path needs a non-null exception; with both arguments null, ex.Message
                // throws.
                _logger.ErrorException($"cannot connect to the API server! : {ex.Message}", new RemotePrintServiceException());
            }
        }

        #endregion
    }
}
