/*
 * Connects local print queues to a cloud print service through GoogleApiWrapper, keeping the
 * stored settings, tokens and queue records in step with the cloud. Almost every cloud call first
 * reads the stored access token from the settings service and records
 * "cloud_access_token_not_found" when it is missing or blank; only then does it create a fresh
 * wrapper and call the cloud. Outcomes come back as ValidateResult objects holding error keys, not
 * as exceptions. Registering saves a queue record built from the cloud's printer description, and
 * unregistering clears the cloud fields on queue records once deletes succeed. ProcessJobsAsync
 * pulls a queue's pending cloud jobs, turns each into a MobileJob, uploads it to the queue's
 * server and deletes the cloud job only after a successful upload.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using System.Web.Script.Serialization;

using DataLayer = BrareTra.RALNOTEC.DataLayer;
using ClientServices = BrareTra.RALNOTEC.ClientServices;
using Models = BrareTra.RALNOTEC.Models;
using Newtonsoft.Json;
using NLog;
using Newtonsoft.Json.Serialization;

namespace BrareTra.RALNOTEC.GoogleIntegration
{
    /// <summary>
    /// Holds no per-call state beyond its injected services; every operation builds its own
    /// GoogleApiWrapper and reads settings and tokens from storage, so one instance can serve
    /// repeated calls.
    /// </summary>
    public class GoogleAPIService : IGoogleAPIService
    {
        /// <summary>
        /// Source of the cloud settings and of the stored access and refresh tokens; read at the
        /// start of nearly every operation.
        /// </summary>
        DataLayer.ISettingsService _settingsService;
        /// <summary>
        /// Reads and saves queue records; the cloud fields on these records are set or cleared
        /// after registration and deletion calls.
        /// </summary>
        DataLayer.IQueueService _queueService;
        /// <summary>
        /// Used only to look up the anonymous user id when a queue hides user data during job
        /// processing.
        /// </summary>
        DataLayer.IUserService _uservice;

        /// <summary>
        /// Creates the secure upload service that submits each converted cloud job to a server's
        /// services url.
        /// </summary>
        ClientServices.IWebApiServiceFactory _webApiFactory;      

        /// <summary>
        /// Shared by all instances, since it is static.
        /// </summary>
        static NLog.ILogger _logger = NLog.LogManager.GetCurrentClassLogger();

        /// <summary>
        /// GoogleAPIService constructor.
        /// </summary>
        public GoogleAPIService() : this(
            new DataLayer.SettingsService(),
            new DataLayer.QueueService(),
            new DataLayer.UserService(),
            new ClientServices.WebApiServiceFactory())
        {
        }

        /// <summary>
        /// GoogleAPIService constructor.
        /// </summary>
        /// <param name="settingsService">Settings Service</param>
        /// <param name="queueService">Queue Service</param>
        /// <param name="userService">User Service</param>
        /// <param name="webApiFactory">Web api service factory</param>
        public GoogleAPIService(
            DataLayer.ISettingsService settingsService,
            DataLayer.IQueueService queueService,
            DataLayer.IUserService userService,
            ClientServices.IWebApiServiceFactory webApiFactory)
        {
            // The dependencies are stored exactly as given, with no null check, so a null service
            // surfaces only when an operation first uses it.
            _settingsService = settingsService;
            _queueService = queueService;
            _uservice = userService;

            _webApiFactory = webApiFactory;            
        }

        /// <summary>
        /// Returns authorization url to be used as an inline link on apple devices.
        /// </summary>
        public string GetAuthorizationUrl()
        {
            // A new wrapper is made for each call, and no settings or token are read, so the URL
            // comes from the wrapper alone.
            GoogleApiWrapper api = null;
            {
                api = new GoogleApiWrapper();                
            }

            // Hands back the wrapper's URL unchanged.
            return api.GetAuthorizationUrl();
        }

        public Task<bool> TestAsync()
        {
            // Passes no settings, so TestIntegrationAsync loads them from storage.
            return TestIntegrationAsync();
        }

        public Task<Models.ValidateResult> UpdateAsync(Models.GoogleSettings settings)
        {
            // The settings service saves synchronously; its result is wrapped in an already
            // completed task to fit the async interface.
            return Task.FromResult(_settingsService.UpdateGoogleSettings(settings));
        }

        /// <summary>
        /// TestIntegrationAsync returns true if integration is enabled and an access token is stored.
        /// </summary>
        /// <param name="settings">GoogleSettings</param>
        /// <returns>Task bool</returns>
        public async Task<bool> TestIntegrationAsync(Models.GoogleSettings settings = null)
        {
            // With no settings supplied, the stored ones are used, so a caller can test either
            // unsaved or saved settings.
            if (settings == null)
                settings = _settingsService.GetGoogleSettings();

            // Null settings count as disabled rather than throwing.
            bool enabled = settings != null && settings.Enabled;

            // The token is read whether or not the integration is enabled; the answer needs both
            // to hold.
            var authToken = await _settingsService.GetGoogleSettingsTokenAsync(Models.PAGoogleTokenType.AccessToken)
                .ConfigureAwait(false);
            {                        
                // Either a disabled integration or no stored token gives false.
                if (!enabled || authToken == null)
                    return false;
                else
                {
                    // A token record whose value is null, empty or only spaces (for example "   ")
                    // also counts as not authorized.
                    return !string.IsNullOrWhiteSpace(authToken.Token);
                }
            }
        }

        /// <summary>
        /// ValidateAsync fails without a client id and secret or a stored access token, and when
        /// the cloud gives no account for the token.
        /// </summary>
        public async Task<Models.ValidateResult> ValidateAsync(Models.GoogleSettings settings)
        {
            // The result starts valid; each failed check below adds an error and returns at once.
            var result = new Models.ValidateResult();
            // Credentials are checked before any token lookup or cloud call, so incomplete
            // settings never reach the cloud.
            if (settings == null || string.IsNullOrWhiteSpace(settings.ClientId) || string.IsNullOrWhiteSpace(settings.ClientSecret))
            {
                result.AddError("save_cloud_integration_incomplete");
                return result;
            }

            // The stored access token is read only after the credentials pass.
            var token = await _settingsService.GetGoogleSettingsTokenAsync(Models.PAGoogleTokenType.AccessToken)
                .ConfigureAwait(false);
            if (token == null || string.IsNullOrWhiteSpace(token.Token))
            {
                // Marked as a communication error, unlike the incomplete-settings error above,
                // which uses the default type.
                result.AddError("cloud_access_token_not_found", Models.ValidationErrorType.ServiceCommunicationError);
                return result;
            }

            // The account lookup is the only cloud call here; it proves the token is still
            // accepted.
            var api = new GoogleApiWrapper();
            // A null email is treated as failure; the wrapper's LastError, when set, explains why.
            var email = await api.GetUserEmailAsync(token.Token).ConfigureAwait(false);
            // On success the email is written into the caller's settings object only; nothing is
            // saved here, so the caller must save it.
            if (email == null)
                result.AddError(api.LastError ?? "cloud_user_not_found", Models.ValidationErrorType.ServiceCommunicationError);
            else
                settings.AuthUserEmail = email;
            // Valid only when credentials, token and account lookup all succeeded.
            return result;
        }

        /// <summary>
        /// EnableAsync stores the settings with the integration on.
        /// </summary>
        public Task<Models.ValidateResult> EnableAsync(Models.GoogleSettings settings)
        {
            // The caller's object is changed before saving, so it reflects the enabled state even
            // if the save reports errors.
            settings.IntegrationEnabled = true;
            // The returned result is the save result; no token or cloud check happens on enabling.
            return Task.FromResult(_settingsService.UpdateGoogleSettings(settings));
        }

        /// <summary>
        /// DisableAsync removes the cloud printers first; the integration is switched off whether
        /// or not they could all be removed.
        /// </summary>
        public async Task<Models.ValidateResult> DisableAsync(Models.GoogleSettings settings)
        {
            // Cloud printers are removed while the integration and token are still in place;
            // turning the flag off first would not stop this call, but the order keeps the cloud
            // cleanup ahead of the local switch.
            var result = await UnregisterAllQueuesAsync(settings).ConfigureAwait(false);
            // Set regardless of the unregister result, so a partial cleanup still ends with the
            // integration off.
            settings.IntegrationEnabled = false;
            // The save result is not merged in; only the unregister result goes back to the
            // caller.
            _settingsService.UpdateGoogleSettings(settings);
            // For example, if one of three cloud deletes fails, the caller sees delete_error while
            // the settings are saved as disabled.
            return result;
        }

        /// <summary>
        /// RegisterQueueAsync registeres queue in cloud, in case of success local storage is updated.
        /// </summary>
        /// <param name="mobileQueue">MobileQueue</param>
        /// <returns>ValidateResult of the operation</returns>
        public async Task<Models.ValidateResult> RegisterQueueAsync(Models.MobileQueue mobileQueue)
        {
            // All locals start at their defaults; registeredQueue stays null unless a token exists
            // and the cloud call returns a response.
            Models.ValidateResult result = default(Models.ValidateResult);
            Models.GoogleSettings settings = default(Models.GoogleSettings);
            Models.GoogleSettingsToken token = default(Models.GoogleSettingsToken);
            GoogleApiWrapper api = default(GoogleApiWrapper);

            GoogleCloudPrintRegisterResponse registeredQueue = default(GoogleCloudPrintRegisterResponse);

            // validate
            {
                // The result is created with this service as its argument.
                result = new Models.ValidateResult(this);
                // The stored settings are read here only to pass on to bzap; they are not checked
                // for being enabled.
                settings = _settingsService.GetGoogleSettings();

                token = await _settingsService.GetGoogleSettingsTokenAsync(Models.PAGoogleTokenType.AccessToken)
                    .ConfigureAwait(false);
                {                    
                    // A missing token skips the cloud call entirely, leaving registeredQueue null.
                    if (token == null || string.IsNullOrWhiteSpace(token.Token))                       
                        result.AddError("cloud_access_token_not_found", Models.ValidationErrorType.ServiceCommunicationError);
                    else
                    {
                        api = new GoogleApiWrapper();

                        // The wrapper sends the whole mobileQueue; only the cloud's response is
                        // used afterwards.
                        registeredQueue = await api.RegisterQueueAsync(token.Token, mobileQueue).ConfigureAwait(false);
                    }
                }
            }

            // apply
            {
                // With a missing token both errors end up in the result:
                // "cloud_access_token_not_found" and then "cloud_register_result_not_found".
                if (registeredQueue != null)
                    result = await bzap(settings, registeredQueue).ConfigureAwait(false);
                else
                {
                    // Reached both when no token was found and when the cloud call returned
                    // nothing.
                    result.AddError("cloud_register_result_not_found", Models.ValidationErrorType.ServiceCommunicationError);
                }
            }

            // The local record exists only if bzap's result is valid.
            return result;
        }

        /// <summary>
        /// UnregisterAllQueuesAsync removes all queues from cloud, in case of success local storage is updated.
        /// </summary>
        /// <param name="settings">Google cloud Print settings.</param>
        /// <returns>ValidateResult of the operation.</returns>
        public async Task<Models.ValidateResult> UnregisterAllQueuesAsync(Models.GoogleSettings settings = null)
        {
            // The result collects one delete_error per failed cloud delete; the local reset
            // further down depends on it staying valid.
            Models.ValidateResult result = default(Models.ValidateResult);
            GoogleApiWrapper api = default(GoogleApiWrapper);
            Models.GoogleSettingsToken token = default(Models.GoogleSettingsToken);

            Models.GoogleSettings local = default(Models.GoogleSettings);
            GoogleCloudPrintListResponse printerList = default(GoogleCloudPrintListResponse);

            // validate
            {
                // A new result is valid until an error is added.
                result = new Models.ValidateResult(this);
                api = new GoogleApiWrapper();

                if (settings == null)
                    local = _settingsService.GetGoogleSettings();
                else
                {                    
                    local = settings;
                }

                // Without a token nothing is listed, deleted or reset, and only the token error is
                // returned.
                token = await _settingsService.GetGoogleSettingsTokenAsync(Models.PAGoogleTokenType.AccessToken)
                    .ConfigureAwait(false);
                {                    
                    if (token == null || string.IsNullOrWhiteSpace(token.Token))
                    {                        
                        result.AddError("cloud_access_token_not_found", Models.ValidationErrorType.ServiceCommunicationError);
                    }
                    else
                    {
                        // Lists every printer the token can see in the cloud, not only those tied
                        // to local queues.
                        printerList = await api.ListPrintersAsync(token.Token).ConfigureAwait(false);
                        {
                            // A null listing deletes nothing and makes the result invalid, so the
                            // local reset below is skipped.
                            if (printerList == null)
                            {
                                result.IsValid = false;
                                result.AddError("delete_error");
                            }
                            else if (printerList.printers != null)
                            {
                                // A failed delete does not stop the loop; the remaining printers
                                // are still deleted.
                                foreach (var cloudPrinter in printerList.printers)
                                {
                                    // Printers are deleted one after another, each awaited before
                                    // the next.
                                    var deleteResponse = await api.DeletePrinterAsync(cloudPrinter.id, token.Token)
                                        .ConfigureAwait(false);
                                    {
                                        // A missing response counts as a failed delete, just like
                                        // one reporting success = false.
                                        if (deleteResponse == null || !deleteResponse.success)
                                        {
                                            // IsValid is cleared explicitly as well as by adding
                                            // the error, so the local reset below is skipped after
                                            // any failure.
                                            result.IsValid = false;
                                            result.AddError("delete_error");
                                            {
                                                // The cloud's own message, when present, follows the
                                                // generic delete_error key.
                                                if (deleteResponse != null && deleteResponse.message != null)
                                                    result.AddError(deleteResponse.message);
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        // gather all supported printers and set NULL information
                        if (result.IsValid)
                        {
                            // Runs only when every listed delete succeeded, or when the listing
                            // came back with no printer array; in that case nothing was deleted
                            // but the local records are still cleared.
                            var queues = _queueService.GetGoogleQueues();
                            {
                                // Every queue the queue service returns for cloud print is reset,
                                // whichever printers the listing held.
                                foreach (var q in queues)
                                {
                                    // These five fields return each queue to its unregistered
                                    // state, including the stored EULA.
                                    q.SupportsGoogleCloudPrint = false;
                                    q.GoogleCloudPrinterId = null;
                                    q.GoogleCloudAutoCreated = false;
                                    q.GoogleCloudDeleteInProgress = false;
                                    q.GoogleCloudEula = null;

                                    // Each queue is saved on its own; a failure partway through
                                    // leaves earlier queues already saved.
                                    _queueService.SaveQueue(q);
                                }
                            }
                        }
                    }

                    // Returned from inside the token block, which covers both the token-missing
                    // path and the delete path.
                    return result;
                }
            }
        }

        /// <summary>
        /// UnregisterAllQueuesAsync removes all queues for specified server from cloud, in case of success
        /// local storage is updated.
        /// </summary>
        /// <param name="forServerId">Id of the server for which to remove Queues</param>
        /// <param name="settings">Google cloud Print settings.</param>
        /// <returns>ValidateResult of the operation.</returns>
        public async Task<Models.ValidateResult> UnregisterAllQueuesAsync(int forServerId, Models.GoogleSettings settings = null)
        {
            // Works from the local queue records of one server rather than from a cloud listing.
            Models.ValidateResult result = default(Models.ValidateResult);
            GoogleApiWrapper api = default(GoogleApiWrapper);
            Models.GoogleSettingsToken token = default(Models.GoogleSettingsToken);

            Models.GoogleSettings local = default(Models.GoogleSettings);
            // Filled only when a token exists; the loop below never runs otherwise.
            List<Models.MobileQueue> queues = default(List<Models.MobileQueue>);

            // validate
            {
                // A new result is valid until an error is added.
                result = new Models.ValidateResult(this);
                api = new GoogleApiWrapper();

                if (settings == null)
                    local = _settingsService.GetGoogleSettings();
                else
                {                    
                    local = settings;
                }

                // Without a token no queue is touched and only the token error is returned.
                token = await _settingsService.GetGoogleSettingsTokenAsync(Models.PAGoogleTokenType.AccessToken)
                    .ConfigureAwait(false);
                {                                        
                    if (token == null || string.IsNullOrWhiteSpace(token.Token))
                    {                        
                        result.AddError("cloud_access_token_not_found", Models.ValidationErrorType.ServiceCommunicationError);
                    }
                    else
                    {
                        // Only queues the queue service ties to this server are deleted in the
                        // cloud.
                        queues = _queueService.GetGoogleQueuesForServer(forServerId);
                        {
                            // Each queue is handled on its own: a success clears and saves that
                            // queue at once, and a failure does not stop the rest.
                            foreach (var queue in queues)
                            {
                                // Deletes by the printer id stored on the local queue record.
                                var deleteResponse = await api.DeletePrinterAsync(queue.GoogleCloudPrinterId, token.Token)
                                    .ConfigureAwait(false);
                                {
                                    // Unlike the method above, the reset here is per queue, so
                                    // successful deletes are saved even when others fail.
                                    if (deleteResponse != null && deleteResponse.success)
                                    {                                        
                                        // Four cloud fields are cleared; GoogleCloudEula is left
                                        // as it is in this method.
                                        queue.SupportsGoogleCloudPrint = false;
                                        queue.GoogleCloudPrinterId = null;
                                        queue.GoogleCloudAutoCreated = false;
                                        queue.GoogleCloudDeleteInProgress = false;

                                        // Saved immediately, before the next cloud delete.
                                        _queueService.SaveQueue(queue);
                                    }
                                    else
                                    {
                                        // For example, with three queues where only the second
                                        // delete fails, the first and third are cleared and saved,
                                        // and the result is invalid with delete_error plus any
                                        // cloud message.
                                        result.IsValid = false;
                                        result.AddError("delete_error");
                                        {                                            
                                            // The cloud's message is added after the generic key
                                            // only when the response carried one.
                                            if (deleteResponse != null && deleteResponse.message != null)
                                                result.AddError(deleteResponse.message);
                                        }                                        
                                    }
                                }
                            }
                        }
                    }
                }

                // The result lists one delete_error for each queue that could not be removed.
                return result;
            }            
        }

        /// <summary>
        /// UnregisterQueueAsync removes queue from cloud, in case of success updates local storage.
        /// </summary>
        /// <param name="mobileQueue">MobileQueue to remove from cloud</param>
        /// <param name="settings">Google cloud Print settings.</param>
        /// <returns>ValidateResult of the operation.</returns>
        public async Task<Models.ValidateResult> UnregisterQueueAsync(
            Models.MobileQueue mobileQueue, Models.GoogleSettings settings = null)
        {
            // response stays null unless a token exists and the delete call returns something.
            Models.ValidateResult result = default(Models.ValidateResult);
            GoogleApiWrapper api = default(GoogleApiWrapper);
            Models.GoogleSettingsToken token = default(Models.GoogleSettingsToken);

            Models.GoogleSettings local = default(Models.GoogleSettings);

            GoogleCloudPrintSimpleResponse response = default(GoogleCloudPrintSimpleResponse);

            // validate
            {
                // A new result is valid until an error is added.
                result = new Models.ValidateResult(this);
                api = new GoogleApiWrapper();

                if (settings == null)
                    local = _settingsService.GetGoogleSettings();
                else
                {                    
                    local = settings;
                }

                // The token gates the only cloud call here.
                token = await _settingsService.GetGoogleSettingsTokenAsync(Models.PAGoogleTokenType.AccessToken)
                    .ConfigureAwait(false);
                {                    
                    // With no token the delete is skipped, so response is null and the end step
                    // adds delete_error after the token error.
                    if (token == null || string.IsNullOrWhiteSpace(token.Token))
                        result.AddError("cloud_access_token_not_found", Models.ValidationErrorType.ServiceCommunicationError);
                    else
                    {
                        // Uses the printer id already stored on the queue object passed in.
                        response = await api.DeletePrinterAsync(mobileQueue.GoogleCloudPrinterId, token.Token)
                            .ConfigureAwait(false);                        
                    }        
                }
            }

            // end
            {
                // Only a response reporting success changes the local record; a missing response
                // counts as failure.
                if (response != null && response.success)
                {
                    // The caller's object is changed in place, so the caller sees the cleared
                    // fields without reloading.
                    mobileQueue.SupportsGoogleCloudPrint = false;
                    mobileQueue.GoogleCloudPrinterId = null;
                    mobileQueue.GoogleCloudAutoCreated = false;
                    mobileQueue.GoogleCloudDeleteInProgress = false;
                    mobileQueue.GoogleCloudEula = null;

                    // The same object is saved, so local storage matches what the caller now
                    // holds.
                    _queueService.SaveQueue(mobileQueue);
                }
                else
                {                    
                    // Added whether the failure came from the cloud or from a missing token.
                    result.AddError("delete_error");
                    {                            
                        // The cloud message follows the generic key when the response had one.
                        if (response?.message != null)
                            result.AddError(response.message);
                    }
                }
            }
            // Valid only after a successful cloud delete and local save.
            return result;
        }

        /// <summary>
        /// UpdateQueueRegistrationAsync updates queue in cloud.
        /// </summary>
        /// <param name="mobileQueue">MobileQueue to update.</param>
        /// <returns>ValidateResult of the operation.</returns>
        public async Task<Models.ValidateResult> UpdateQueueRegistrationAsync(Models.MobileQueue mobileQueue)
        {
            // Updates the cloud side only; no local queue record is saved by this method.
            Models.ValidateResult result = default(Models.ValidateResult);
            GoogleApiWrapper api = default(GoogleApiWrapper);
            Models.GoogleSettings settings = default(Models.GoogleSettings);

            Models.GoogleSettingsToken token = default(Models.GoogleSettingsToken);

            GoogleCloudPrintSimpleResponse response = default(GoogleCloudPrintSimpleResponse);

            // validate
            {
                // A new result is valid until an error is added.
                result = new Models.ValidateResult(this);
                api = new GoogleApiWrapper();
                // Stricter than unregistering: the stored settings must be enabled and carry both
                // client id and secret.
                settings = _settingsService.GetGoogleSettings();
                {
                    // Incomplete settings stop the method before the token lookup or any cloud
                    // call.
                    if (settings == null || !settings.Enabled || string.IsNullOrWhiteSpace(settings.ClientId)
                        || string.IsNullOrWhiteSpace(settings.ClientSecret))
                        result.AddError("save_cloud_integration_incomplete");
                    else
                    {
                        // Read only once the settings pass.
                        token = await _settingsService.GetGoogleSettingsTokenAsync(Models.PAGoogleTokenType.AccessToken)
                            .ConfigureAwait(false);
                        {
                            // A missing token ends the method with only the token error.
                            if (token == null || string.IsNullOrWhiteSpace(token.Token))
                                result.AddError("cloud_access_token_not_found", Models.ValidationErrorType.ServiceCommunicationError);
                            else
                            {
                                // Sends the caller's queue object as it stands.
                                response = await api.UpdateQueueRegistrationAsync(mobileQueue, token.Token)
                                    .ConfigureAwait(false);
                                // A null response or one with success = false gives
                                // "register_queue_error", plus the cloud message when there is
                                // one.
                                if (response == null || !response.success)
                                {
                                    result.AddError("register_queue_error");
                                    if (response?.message != null)
                                        result.AddError(response.message);
                                }
                            }
                        }
                    }
                }
            }

            // Valid only when settings, token and cloud update all succeeded.
            return result;
        }

        /// <summary>
        /// AuthorizeAsync returns validation result. In case of success request obtainment persits tokens.
        /// </summary>
        /// <param name="authCode">Authentication code</param>
        /// <param name="tokenType">Pa Google Token type</param>
        /// <param name="settings">Google cloud Print settings.</param>
        /// <returns>Task ValidationResult of the operation.</returns>
        public async Task<Models.ValidateResult> AuthorizeAsync(
            string authCode, Models.PAGoogleTokenType tokenType, Models.GoogleSettings settings = null)
        {
            // response stays null unless the token exchange below runs and returns.
            Models.ValidateResult result = default(Models.ValidateResult);
            GoogleApiWrapper api = default(GoogleApiWrapper);
            GoogleTokenResponse response = default(GoogleTokenResponse);

            Models.GoogleSettings gsettings = default(Models.GoogleSettings);

            // validate
            {
                // Caller-supplied settings take priority over the stored ones, so new credentials
                // can be tried before they are saved.
                if (settings == null)
                    gsettings = _settingsService.GetGoogleSettings();
                else
                {                    
                    gsettings = settings;
                }

                // A new result is valid until an error is added.
                result = new Models.ValidateResult(this);                
            }
            
            // process
            {
                // A new wrapper is made for the exchange.
                api = new GoogleApiWrapper();
                // Only the AccessToken type triggers an exchange; any other type leaves response
                // null and so ends with the token-not-found error.
                if (tokenType == Models.PAGoogleTokenType.AccessToken)
                    response = await api.ExchangeKeyOrRefreshTokenAsync(gsettings, authCode).ConfigureAwait(false);
            }

            // end
            {
                // Tokens are saved only when the exchange reports success.
                if (response != null && response.Success)
                {
                    // The access token is always saved on success, as its own record of type
                    // AccessToken.
                    _settingsService.SaveGoogleSettingsToken(
                        new Models.GoogleSettingsToken()
                        {
                            Token = response.AccessToken,
                            TokenType = Models.PAGoogleTokenType.AccessToken
                        });
                    {                        
                        // A refresh token is saved only when the response carries a non-blank one,
                        // so a response without one does not save a refresh token in this call.
                        if (!string.IsNullOrWhiteSpace(response.RefreshToken))
                        {                            
                            _settingsService.SaveGoogleSettingsToken(
                                new Models.GoogleSettingsToken()
                                {
                                    Token = response.RefreshToken,
                                    TokenType = Models.PAGoogleTokenType.RefreshToken
                                });
                        }
                    }                    
                }
                else
                {                    
                    // Covers a failed exchange, a missing response and an unsupported token type
                    // alike.
                    result.AddError("cloud_access_token_not_found", Models.ValidationErrorType.ServiceCommunicationError);
                }
            }
            // Valid only when tokens were saved.
            return result;
        }

        /// <summary>
        /// ProcessJobsAsync loads job list from cloud, storets it to database and removes from cloud queue.
        /// </summary>
        /// <param name="mobile">Queue of the printer being monitored.</param>
        /// <param name="server">Server that receives the uploaded jobs.</param>
        /// <returns>Validation result of the operation.</returns>
        public async Task<Models.ValidateResult> ProcessJobsAsync(
            Models.MobileQueue mobile, Models.ApiServer server)
        {
            // given a queue, this method will:
            // - check for pending jobs in GCP
            // - insert jobs into an existing table (as though they were imported via PA)
            // - tell GCP to delete all jobs
            // this class acts as a PA Service within PA, as though the GCP server is a queue and the main
            // PA server has the queue installed
            // once PA executes the job against the queue, feedback is processed when the printer returns it
            // success or failure, then GCP must remove the job
            Models.ValidateResult result = default(Models.ValidateResult);
            // token and api are set only when validation passes; the processing step relies on
            // result.IsValid to know both are present.
            Models.GoogleSettingsToken token = default(Models.GoogleSettingsToken);
            GoogleApiWrapper api = null;
            Models.GoogleSettings settings = null;

            // validate
            result = new Models.ValidateResult(this);
            // The stored settings are used, and they are passed on to bzaq for the job ticket
            // lookup.
            settings = _settingsService.GetGoogleSettings();
            {
                // A queue without a cloud printer id, or a disabled or missing configuration,
                // stops processing as a configuration error.
                if (settings == null || !settings.Enabled || string.IsNullOrWhiteSpace(mobile.GoogleCloudPrinterId))
                    result.AddError("cloud_integration_incomplete", Models.ValidationErrorType.AppConfigurationError);
                else
                {
                    // The token is read only once the settings and printer id pass.
                    token = await _settingsService.GetGoogleSettingsTokenAsync(Models.PAGoogleTokenType.AccessToken)
                        .ConfigureAwait(false);
                    {
                        // A missing token is classed here as a configuration error, not a
                        // communication error.
                        if (token == null || string.IsNullOrWhiteSpace(token.Token))
                            result.AddError("cloud_access_token_not_found", Models.ValidationErrorType.AppConfigurationError);
                        else
                        {
                            // The wrapper exists only on the valid path, matching the IsValid
                            // check below.
                            api = new GoogleApiWrapper();
                        }
                    }
                }
            }


            // process
            if (result.IsValid)
            {
                // Fetches the pending jobs for this queue's cloud printer id.
                var jobs = await api.GetPrintJobsAsync(mobile.GoogleCloudPrinterId, token.Token).ConfigureAwait(false);
                // A null or empty job list leaves the result valid and does nothing else.
                if (jobs != null && jobs.Count > 0)
                {                    
                    foreach (var job in jobs)
                    {                        
                        // The anonymous user id is used only for queues that hide users; if none
                        // exists, or the queue does not hide users, 0 is passed, which bzaq treats
                        // as keeping the job's own user.
                        var jobResult = await bzaq(
                            server, settings, mobile.QueueId, job, token, (mobile.NoUserAnonymous)
                                ? (_uservice.GetAnonymousUserId() ?? 0)
                                : 0).ConfigureAwait(false);
                        {                            
                            // A failed job stays in the cloud and adds only its first error to the
                            // overall result; a successful one is deleted, and any exception from
                            // that delete is caught and ignored so the remaining jobs are still
                            // processed.
                            if (jobResult == null || !jobResult.IsValid)
                            {
                                // A failed job with no errors adds nothing, so the overall result
                                // can stay valid even though that job was not imported.
                                if (jobResult != null && jobResult.Errors != null && jobResult.Errors.Count > 0)
                                    result.AddError(jobResult.Errors.FirstOrDefault());
                            }
                            else try
                            {
                                // If the delete fails, the job would be imported again on the next pass.
                                await api.DeletePrintJobAsync(job.id, token.Token).ConfigureAwait(false);
                            }
                            catch (Exception)
                            {

                            }
                        }
                    }
                }
            }            
            // Valid when every job was uploaded or none were pending; cloud delete outcomes do not
            // affect it.
            return result;            
        }

        /// <summary>
        /// ProcessJobsAsync loads job list from cloud, storets it to database and removes from cloud queue.
        /// </summary>
        /// <param name="queueId">QueueId of the printer being monitored.</param>
        /// <param name="baseRegUrl">Url to secure job upload endpoint.</param>
        /// <returns>Validation result of the operation.</returns>
        public async Task<Models.ValidateResult> ProcessJobsAsync(int queueId, string baseRegUrl)
        {
            // Takes the first record the queue service returns for this id; a null or empty list
            // yields null.
            Models.MobileQueue mobile = _queueService.GetGoogleQueues(queueId)?.FirstOrDefault();
            {
                // A missing queue, or one without a cloud printer id, returns "not_found" without
                // touching the cloud.
                if (mobile == null || string.IsNullOrWhiteSpace(mobile.GoogleCloudPrinterId))
                {
                    // A fresh result is built only for this error path.
                    var result = new Models.ValidateResult(this);
                    result.AddError("not_found", Models.ValidationErrorType.AppConfigurationError);
                    return result;
                }
            }

            // The server that receives the uploads is the one the queue service ties to this
            // queue.
            return await ProcessJobsAsync(mobile, _queueService.GetQueueServerForQueue(queueId)).ConfigureAwait(false);
        }

        /// <summary>
        /// The queue screen's registration calls: the queue of that id registered, its registration
        /// updated, or unregistered.
        /// </summary>
        public Task<Models.ValidateResult> RegisterPrinterAsync(int queueId)
        {
            // ForQueue looks the queue up and runs the registration only when it exists.
            return ForQueue(queueId, RegisterQueueAsync);
        }

        public Task<Models.ValidateResult> UpdatePrinterAsync(int queueId)
        {
            // Same lookup as above, then the cloud update.
            return ForQueue(queueId, UpdateQueueRegistrationAsync);
        }

        public Task<Models.ValidateResult> DeregisterPrinterAsync(int queueId)
        {
            // A lambda is needed because UnregisterQueueAsync has an optional second parameter and
            // so does not match the one-argument delegate as a method group; settings are
            // therefore loaded from storage.
            return ForQueue(queueId, q => UnregisterQueueAsync(q));
        }

        /// <summary>
        /// The queues registered with Google Cloud Print that have a public link.
        /// </summary>
        public List<Models.MobileQueue> GetPublicQueues()
        {
            // Returned directly from the queue service.
            return _queueService.GetGoogleQueuesWithPublicLinks();
        }

        /// <summary>
        /// A queue that no longer exists (a deleted one) is refused.
        /// </summary>
        private Task<Models.ValidateResult> ForQueue(int queueId, Func<Models.MobileQueue, Task<Models.ValidateResult>> action)
        {
            // The queue is read as a MobileQueue, the form all three registration actions take.
            var queue = _queueService.GetQueueAsMobile(queueId);
            // When no queue is found the action is never called and an already completed invalid
            // result is returned.
            return queue != null ? action(queue) : Task.FromResult(new Models.ValidateResult(false, "The queue could not be found."));
        }

        /// <summary>
        /// A queue's registration can be updated (or removed) while the integration is on and
        /// authorized; the error is keyed GOOGLECONNECTFAILED.
        /// </summary>
        public async Task<Models.ValidateResult> ValidateQueueToUpdateAsync(DataLayer.Queue queue)
        {
            // The queue argument is not consulted; the answer depends only on the integration
            // test.
            var result = new Models.ValidateResult();
            // Fails when the integration is disabled, when no settings exist or when no non-blank
            // access token is stored.
            if (!await TestIntegrationAsync().ConfigureAwait(false))
                result.AddError("Google Cloud Print is not enabled or not authorized.", Models.Constant.MvcModelState.GOOGLECONNECTFAILED);
            // Empty of errors when the integration is on and authorized.
            return result;
        }

        /// <summary>
        /// A queue can be registered while the integration is on and authorized and the queue is
        /// not registered yet.
        /// </summary>
        public async Task<Models.ValidateResult> ValidateQueueToRegisterAsync(DataLayer.Queue queue)
        {
            // Registration needs everything an update needs, checked first.
            var result = await ValidateQueueToUpdateAsync(queue).ConfigureAwait(false);
            // The already-registered check runs only when the integration check passed, so at most
            // one of the two errors is reported.
            if (result.Success && queue.GoogleAdded)
                result.AddError("The queue is registered with Google Cloud Print already.", "GoogleAdded");
            // Errors are keyed by model-state names, so they can map to a form field.
            return result;
        }

        #region Private Helper Methods        

        /// <summary>
        /// Save registered queue in local storage.
        /// </summary>
        /// <param name="settings">Google settings.</param>
        /// <param name="registerResponse">Registered cloud print queue.</param>
        /// <returns>Validation result.</returns>
        private async Task<Models.ValidateResult> bzap(Models.GoogleSettings settings,
            GoogleCloudPrintRegisterResponse registerResponse)
        {
            // Turns the cloud's registration response into a local queue record, or into errors
            // when the cloud refused.
            Models.ValidateResult result = default(Models.ValidateResult);
            GoogleApiWrapper api = default(GoogleApiWrapper);

            // validate
            {
                // A new result is valid until an error is added.
                result = new Models.ValidateResult(this);
                // A new wrapper is made here as well.
                api = new GoogleApiWrapper();

                // A refusal adds the cloud's error code and message as two messages, each replaced
                // by an empty string when null.
                if (registerResponse != null && !registerResponse.success)
                {                    
                    result.AddErrorMessage(registerResponse.errorCode ?? "");
                    result.AddErrorMessage(registerResponse.message ?? "");
                }    
            }

            // apply
            {
                // A queue is saved only when the response reports success and carries the nested
                // printer description.
                if (registerResponse != null && registerResponse.success && registerResponse.printer != null
                    && registerResponse.printer.printer != null)
                {
                    Models.MobileQueue queue = default(Models.MobileQueue);

                    // The paper options come from the response's own helper.
                    var options = registerResponse.printer.getOptions();
                    {
                        // A new MobileQueue is built from the cloud description alone; nothing
                        // from the queue passed to RegisterQueueAsync is copied in.
                        queue = new Models.MobileQueue();

                        // The cloud's printer id is stored so later updates, deletes and job pulls
                        // can address this printer.
                        queue.GoogleCloudPrinterId = registerResponse.printer.printer.id;
                        queue.GoogleCloudAutoCreated = false;
                        queue.GoogleCloudDeleteInProgress = false;

                        // The cloud display name becomes the queue name.
                        queue.Name = registerResponse.printer.printer.displayName;
                        {
                            // Names longer than 255 characters are cut, for example a
                            // 300-character name keeps its first 255; null stays null.
                            if (queue.Name != null && queue.Name.Length > 255)
                                queue.Name = queue.Name.Substring(0, 255);
                        }
                                                
                        // OS is filled from the cloud's connection status, the same value as
                        // PrinterStatus below.
                        queue.OS = registerResponse.printer.printer.connectionStatus;

                        // Color is assumed unless some color option is STANDARD_MONOCHROME; a null
                        // option array counts as empty, so it gives color = true, while options
                        // STANDARD_COLOR and STANDARD_MONOCHROME give false.
                        queue.PrinterColor = !(registerResponse.printer.printer.capabilities.color.option ?? new GoogleCpColorOption[] { }).Any(
                            (o) => (o.@type == "STANDARD_MONOCHROME"));

                        // Duplex is set only when some option is LONG_EDGE; a null option array
                        // gives false.
                        queue.PrinterDuplex = (registerResponse.printer.printer.capabilities.duplex.option ?? new GoogleCpDuplexOption[] 
                                { }).Any((o) => (o.type == "LONG_EDGE"));

                        // Guest jobs are always allowed on a newly registered queue.
                        queue.AllowGuestJobs = true; 
                        
                        // Papers are set only when either list has entries; Paper wins over
                        // ReportableSizes, and with both empty the field is left unset.
                        if (options.Paper.Count > 0 || options.ReportableSizes.Count > 0)
                        {
                            queue.PrinterSupportedPapers = (options.Paper.Count > 0) 
                                ? options.Paper : options.ReportableSizes;
                        }                            

                        // The status reflects the connection state at registration time.
                        queue.PrinterStatus = registerResponse.printer.printer.connectionStatus;

                        // A tray is reported when any input tray entry is marked supported; a null
                        // tray list gives false.
                        queue.PrinterTray = (registerResponse.printer.printer.capabilities.unknown.input_tray != null)
                            ? registerResponse.printer.printer.capabilities.unknown.input_tray.Any(o => (o.supported == true)) : false;

                        // New cloud queues are marked ready and cloud-enabled straight away.
                        queue.Ready = true;
                        queue.SupportsGoogleCloudPrint = true; 

                        // Set only when defaultDisplayName is present, and then from displayName,
                        // with an empty string if that is null.
                        if (registerResponse.printer.printer.defaultDisplayName != null)
                        {
                            queue.GoogleCloudQueueName = registerResponse.printer.printer.displayName ?? "";
                        }
                            
                    }

                    // create/update queue record.
                    _queueService.SaveQueue(queue);
                }
                else
                {                    
                    // Reached for a refusal and for a response missing its printer description;
                    // for a refusal, the code and message added earlier stay in the result as
                    // well.
                    result.AddError("register_queue_error");
                    {                        
                        // The whole response is serialized as JSON into the result so its contents
                        // travel back with the error.
                        result.AddErrorMessage(
                            Newtonsoft.Json.JsonConvert.SerializeObject(registerResponse));
                    }
                    // no additional steps. No print data on hand.
                }
            }

            // Valid only when a queue record was saved.
            return result;
        }

        /// <summary>
        /// Saves job data from cloud print to database.
        /// </summary>
        /// <param name="queueServer">ApiServer</param>
        /// <param name="settings">GoogleSettings</param>
        /// <param name="queueId">Queue Id associated with a cloud print queue</param>
        /// <param name="job">Cloud print job</param>
        /// <param name="token">Google token of type access token</param>
        /// <param name="userId">User Id of anonymous; to be used with queues set to hide user data</param>
        /// <returns>Execution result.</returns>
        private async Task<Models.ValidateResult> bzaq(Models.ApiServer queueServer, 
            Models.GoogleSettings settings, int queueId, GoogleCloudPrintJob job,  
            Models.GoogleSettingsToken token, int userId)
        {
            // given a cloud print job, create an appropriate PA import job record
            Models.ValidateResult result = default(Models.ValidateResult);
            // Converts one cloud job into a MobileJob and uploads it to the queue's server;
            // nothing is written locally here.
            GoogleApiWrapper api = default(GoogleApiWrapper);

            GoogleCloudPrintJobTicket ticket = default(GoogleCloudPrintJobTicket);
            System.Guid newGuid = default(System.Guid);
            string message = default(string);            
            ClientServices.MobileJob poco = default(ClientServices.MobileJob);
            ClientServices.ISecureWebApiService uploadService = default(ClientServices.ISecureWebApiService);

            // Stays 0, so every uploaded job carries MobileId 0.
            int storedMobileJobId = 0;

            // validate
            result = new Models.ValidateResult(this);

            // A null job adds the "job" error and skips all cloud calls.
            if (job == null)
            {
                result.AddError("job");
            }
            else
            {
                // A new wrapper fetches the job ticket.
                api = new GoogleApiWrapper();

                // The ticket supplies color, duplex, paper size and media for the upload.
                ticket = await api.GetPrintJobTicketAsync(                    
                    settings, token.Token, job.id).ConfigureAwait(false);
                {                    
                    // Without a ticket no upload is made.
                    if (ticket == null)
                        result.AddError("job_ticket");
                    else
                    {
                        // A fresh GUID per job supplies the job code.
                        newGuid = Guid.NewGuid();

                        // The job's message is kept here so it can be appended to a failed result
                        // at the end.
                        message = job.message;
                        {                            
                            // Builds the upload record from the ticket and job; see bzas.
                            poco = bzas(
                                storedMobileJobId, queueId, newGuid, message, ticket, job);
                            {                                
                                // A fresh upload service is created for each job, bound to the
                                // server's services url.
                                uploadService = _webApiFactory.CreateSecureService(queueServer.ServicesUrl);
                            }

                            // The job tags travel with the upload as its queue identifier.
                            poco.QueueIdentifier = job.tags;

                            // The list holds the single job record after the user fields below are
                            // set.
                            List<ClientServices.MobileJob> jobs = new List<ClientServices.MobileJob>();
                            {                                        
                                // Only a positive id replaces the user: the id goes in as the user
                                // code and the user name is emptied; 0 keeps the job as built.
                                if (userId > 0)
                                {
                                    // user hiding; set poco username and user code to anonymous
                                    poco.UserCode = userId.ToString();
                                    poco.UserName = "";
                                }
                                jobs.AddRange(new List<ClientServices.MobileJob> { poco });
                            }

                            // Only this one job is submitted, awaited before the caller moves to
                            // the next job.
                            var uploadResult = await uploadService.SubmitMobileJobAsync(poco).ConfigureAwait(false);
                            {                                        
                                // A refused upload adds a text error, which reads "Upload result
                                // False ", followed by the service's own message.
                                if (!uploadResult.IsValid)
                                {                                            
                                    result.AddError(string.Format("Upload result {0} ", uploadResult.IsValid));
                                    {                                                
                                        result.AddErrorMessage(uploadResult.ErrorMessage);
                                    }                                            
                                }
                            }
                        }
                    }
                }
            }

            // end
            {
                // Any failure, from a missing job, ticket or upload, also carries the job's
                // message, or an empty string when it has none.
                if (!result.IsValid)
                    result.AddErrorMessage(message ?? "");
            }

            // The caller deletes the cloud job only when this result is valid.
            return result;
        }

        /// <summary>
        /// Generates MobileJob from CloudPrint Job (GCP)
        /// </summary>
        /// <param name="storedMobileJobId">Id of the mobile job</param>
        /// <param name="queueId">Queue Id</param>
        /// <param name="newGuid">Guid</param>
        /// <param name="message">Message</param>
        /// <param name="ticket">Google CloudPrint ticket</param>
        /// <param name="job">Google CloudPrint job</param>
        /// <returns>MobileJob</returns>
        private ClientServices.MobileJob bzas(
            int storedMobileJobId, int queueId, System.Guid newGuid, string message, 
            GoogleCloudPrintJobTicket ticket, GoogleCloudPrintJob job)
        {
            // Builds a new MobileJob with no cloud or storage calls.
            var poco = new ClientServices.MobileJob();
            {
                // The id passed in, which bzaq leaves at 0.
                poco.MobileId = storedMobileJobId;
                poco.MobileQueueId = queueId;
                // The start time is the local current time converted by the ToUnixTime extension.
                poco.StartTime = System.DateTime.Now.ToUnixTime();

                // The GUID loses its hyphens and is upper-cased, for example
                // 1b4e28ba-2fa1-11d2-883f-0016d3cca427 becomes 1B4E28BA2FA111D2883F0016D3CCA427.
                poco.JobCode = newGuid.ToString().Replace("-", "").ToUpper();
                // The job's message is carried in DenialReason.
                poco.DenialReason = message;
                // Color is assumed unless the ticket asks for STANDARD_MONOCHROME.
                poco.Color = !(ticket.print.color.type == "STANDARD_MONOCHROME");
                // Only LONG_EDGE counts as duplex; any other duplex type gives false.
                poco.Duplex = (ticket.print.duplex.type == "LONG_EDGE");                

                // A ticket media size gives "widthxheight" in microns, for example 210000 and
                // 297000 give "210000x297000".
                if (ticket.print.media_size != null)
                {
                    poco.PageSize = string.Concat(ticket.print.media_size.width_microns,
                        "x",
                        ticket.print.media_size.height_microns);
                }
                else
                {
                    // use tags, leave media undefined
                    poco.PageSize = job.tags;
                }

                // Media prefers the vendor id, then the custom display name; with neither, Media
                // is left unset.
                if (ticket.print.media_type != null && ticket.print.media_type.vendor_id != null)
                {
                    poco.Media = ticket.print.media_type.vendor_id;
                }
                else if (ticket.print.media_type != null && ticket.print.media_type.custom_display_name != null)
                {
                    poco.Media = ticket.print.media_type.custom_display_name;
                }

                // The cloud job title becomes the document name.
                poco.DocumentName = job.title;
                // Marks the job's source machine as the cloud.
                poco.MachineName = "Google Cloud";
                // The cloud page count is cast to int.
                poco.NumPages = (int)job.pageCount;
                // Jobs are uploaded with the no-error code.
                poco.PrintErrorCode = Models.PASmartDpaError.ERROR_NO_ERROR;
                // Impressions are copies times pages, for example 3 copies of a 4-page job give
                // 12; the product is a double.
                poco.TotalImpressions = (bzat(job.numberOfCopies) * poco.NumPages);
            }

            return poco;
        }

        /// <summary>
        /// Does a simple casting of total number of copies from ulong to double.
        /// </summary>
        /// <param name="value">ulong</param>
        /// <returns>Double</returns>
        private double bzat(ulong value)
        {
            // Converts the copy count so the product above is computed as a double.
            return Convert.ToDouble(value);
        }

        /// <summary>
        /// Composes unique queue code using tags.
        /// </summary>
        /// <param name="queue">MobileQueue</param>
        /// <returns>String</returns>
        private string bzau(Models.MobileQueue queue)
        {
            // Builds a space-separated tag string from the queue's flags.
            string tags = "";

            // The first tag assigns rather than appends, which works because the string is still
            // empty at this point.
            if (queue.NoUserAnonymous)
                tags = "NO USER ";
            {
                // Each braced block below runs unconditionally; only the single line after each if
                // depends on the flag.
                if (queue.AllowGuestJobs)
                    tags += "ALLOW GUESTS ";
                {
                    // Only the Allow anonymous option adds this tag.
                    if (queue.AnonymousOption == Models.PAQueueAnonymousOption.Allow)
                        tags += "PERSONAL USERS ";
                    {
                        // Always appended, so with every flag off the result is just "V2".
                        tags += "V2";
                    }
                }
            }
            // With all three flags set the result is "NO USER ALLOW GUESTS PERSONAL USERS V2".
            return tags;
        }
        #endregion Private Helper Methods
    }
}
