/*
 * Exposes register, unregister, identity and configure operations for a device, each wrapping a
 * DeviceService call that it builds fresh for that call. Every public method follows the same
 * path: validate the LexmarkRegInfo against a chosen set of rules, load the server ConfigSettings
 * where needed, call the device, and turn any error InvokeResult into the returned result right
 * away. ConfigureAsync is the longest path: it reads the device identity, may update FLS through
 * an UpdateAssertiveParallelService, may remove old registrations, then configures the device with
 * a secret that the update may have replaced. The only per-instance state is one TCP client that
 * the private connect helper opens and closes.
 */
namespace BrareTra.RALNOTEC.EmbeddedCommunication
{
    using LexmarkRegistration;
    using LexmarkRegistration.Models;
    using NLog;
    using BrareTra.RALNOTEC.Embedded;
    using BrareTra.RALNOTEC.EmbeddedCommunication;
    using BrareTra.RALNOTEC.EmbeddedCommunication.Models;
    using BrareTra.RALNOTEC.LexmarkRegistration.Enums;
    using BrareTra.RALNOTEC.Models;
    using System;
    using System.Net.Sockets;
    using System.Threading.Tasks;

    public partial class LexmarkService : BaseAPIService, ILexmarkService
    {
        /// <summary>
        /// Static logger shared by all instances; it is also passed to FLSAppSettings.CreateFrom
        /// and to the update service, so their messages go to this class's log.
        /// </summary>
        private static ILogger _log = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Holds at most one open TCP connection per service instance; TryUpdateTrustedIPAsync
        /// replaces it and CloseActiveSession clears it.
        /// </summary>
        private TcpClient _tcpClient;
        
        private static LexmarkService _instance;

        public async Task<LexmarkInfoResult> GetIdentityInfo(LexmarkRegInfo regInfo)
        {
            // The TimeLogger label is empty here, while the other methods label it with the
            // registration key and the device.
            var deviceService = new DeviceService(new TimeLogger("", LogManager.GetLogger("EmbeddedCommunicationLogger")));
            // Only IP, user name and password are checked; no registration key is needed to read
            // identity.
            var validationResult = regInfo.Validate("RegInfo", ValidationRule.IP, ValidationRule.UserName, ValidationRule.Password);
            if (validationResult.InvokeResult.IsError)
            {
                return new LexmarkInfoResult() { InvokeResult = validationResult.InvokeResult};
            }
            // Unlike Register, Unregister and ConfigureAsync, the identity call here uses the
            // server's stored secret, not the secret carried in regInfo.
            ConfigSettings serverSettings = await base.ConfigSettingsaAsync().ConfigureAwait(false);
            var apiResult = await deviceService.PerformIdentityAsync(new Uri(regInfo.DeviceUrl), regInfo.UserName, regInfo.Password, serverSettings.Secret).ConfigureAwait(false);            
            // The InvokeResult is passed through unchanged, so a device error reaches the caller
            // with Identity set to whatever apiResult.Data holds.
            return new LexmarkInfoResult() { InvokeResult = apiResult.InvokeResult, Identity = apiResult.Data};
        }

        public async Task<LexmarkRegResult> Register(LexmarkRegInfo registrationInfo, string redistributablePath)
        {
            var deviceService = new DeviceService(new TimeLogger($"Key {registrationInfo.RegistrationKey} on device {registrationInfo.IP}", LogManager.GetLogger("EmbeddedCommunicationLogger")));
            // Registration also needs a RegistrationKey, unlike identity and unregistration.
            var validationResult = registrationInfo.Validate("Registration", ValidationRule.IP, ValidationRule.UserName, ValidationRule.Password, ValidationRule.RegistrationKey);
            if (validationResult.InvokeResult.IsError)
            {
                return new LexmarkRegResult() { IP = registrationInfo.IP, InvokeResult = validationResult.InvokeResult };
            }
            var serverSettings = await ConfigSettingsaAsync().ConfigureAwait(false);
            var deviceUri = new Uri(registrationInfo.DeviceUrl);
            // The request's own secret is sent to the device; the server secret is used only below
            // to decide the resulting state.
            var result = await deviceService.RegistrationAsync(deviceUri, registrationInfo.UserName, registrationInfo.Password, registrationInfo.RegistrationKey, registrationInfo.Secret).ConfigureAwait(false);
            if(result.InvokeResult.IsError)
            {
                return new LexmarkRegResult() { IP = registrationInfo.IP, InvokeResult = result.InvokeResult };
            }
            var appDebugSettings = FLSAppSettings.CreateFrom(_log);
            // The state depends only on whether the secrets match: if both are the same string the
            // device is Activated, and any other value, including null against a set server
            // secret, gives ActiveAndUsedStandalone.
            var state = registrationInfo.Secret == serverSettings.Secret ? DeviceState.Activated : DeviceState.ActiveAndUsedStandalone;
            var regResults = result.Data;
            // Generation is cast straight to PlatformLevel, so its numeric values must line up
            // with that enum's members. The returned key is the one the device mapped, not the key
            // that was sent.
            return new LexmarkRegResult()
            {
                InvokeResult = InvokeResult.SuccessResult($"Key {regResults.MappedRegistrationKey} on device {registrationInfo.IP} successfully registered"),
                DeviceId = regResults.DeviceId,
                SecurityKey = regResults.ZeroTouchSecurity,
                PlatformLevel = (PlatformLevel)registrationInfo.Generation,
                Status = state,
                RegistrationKey = regResults.MappedRegistrationKey,
                IP = registrationInfo.IP,
            };
        }

        public async Task<APIResult> Unregister(LexmarkRegInfo registrationInfo)
        {
                
            var deviceService = new DeviceService(new TimeLogger($"Key {registrationInfo.RegistrationKey} on device {registrationInfo.DeviceUrl}", LogManager.GetLogger("EmbeddedCommunicationLogger")));
            // Validation here returns the validation APIResult itself rather than wrapping it.
            var validationResult = registrationInfo.Validate("Unregistration", ValidationRule.IP, ValidationRule.UserName, ValidationRule.Password);
                            
            if (validationResult.IsError)
            {
                return validationResult;                
            }
            // The identity read comes first because the unregistration location needs the device's
            // ModelName and SerialNumber together with the key.
            var regInfoResult = await deviceService.PerformIdentityAsync(
                new Uri(registrationInfo.DeviceUrl),
                registrationInfo.UserName,
                registrationInfo.Password,
                registrationInfo.Secret).ConfigureAwait(false);

            if(regInfoResult.InvokeResult.IsError)
            {
                return regInfoResult.InvokeResult;
            }
      
            var unregistrationResults = await deviceService.UnregistrationAsync(
                new Uri(registrationInfo.DeviceUrl),
                new RegistrationLocation(registrationInfo.RegistrationKey, regInfoResult.Data.ModelName, regInfoResult.Data.SerialNumber),
                registrationInfo.UserName,
                registrationInfo.Password,
                registrationInfo.Secret).ConfigureAwait(false);

            if(unregistrationResults.InvokeResult.IsError)
            {
                return unregistrationResults.InvokeResult;
            }
            // On success a new APIResult is built from just the status code and message, which
            // drops any data from the unregistration call.
            return new APIResult(unregistrationResults.InvokeResult.StatusCode, unregistrationResults.InvokeResult.Message);
        }        


            /// <summary>
            /// This method targets Legacy devices. NOT FOR Cards
            /// </summary>
            public async Task<LexmarkRegResult> ConfigureAsync(LexmarkRegInfo registrationInfo, string redistributablePath)
        {
            var deviceService = new DeviceService(new TimeLogger($"Key {registrationInfo.RegistrationKey} on device {registrationInfo.DeviceUrl}", LogManager.GetLogger("EmbeddedCommunicationLogger")));
            // Only NewSecret is validated here; IP, user name and password are not checked before
            // the device is contacted.
            var validationRules = registrationInfo.Validate("Redistributable", ValidationRule.NewSecret);
            if(validationRules.InvokeResult.IsError)
            {
                _log.Error($"Validation fail");
                return new LexmarkRegResult() { IP = registrationInfo.IP, InvokeResult = validationRules.InvokeResult };
            }
            var serverSettings = await ConfigSettingsaAsync().ConfigureAwait(false);
            var deviceInfoResults = await deviceService.PerformIdentityAsync(new Uri(registrationInfo.DeviceUrl), registrationInfo.UserName, registrationInfo.Password, registrationInfo.Secret).ConfigureAwait(false);
            if(deviceInfoResults.InvokeResult.IsError)
            {
                return new LexmarkRegResult() { IP = registrationInfo.IP, InvokeResult = deviceInfoResults.InvokeResult };
            }
            var flsInformation = deviceInfoResults.Data;
            // Same rule as in Register: matching secrets give Activated, otherwise
            // ActiveAndUsedStandalone.
            var state = registrationInfo.Secret == serverSettings.Secret ? DeviceState.Activated : DeviceState.ActiveAndUsedStandalone;
            // acceptable errors
            if(IgnoreError(deviceInfoResults.InvokeResult.StatusCode))
            {
                // This branch is reached only when the identity call did not report an error but
                // IgnoreError accepts its status code. It returns success at once, with no update,
                // no old-entry removal and no configure call, and adds the device's message to the
                // text.
                return new LexmarkRegResult()
                {
                    InvokeResult = InvokeResult.SuccessResult($"Device [ {flsInformation.SerialNumber} at {registrationInfo.IP} & in version of {flsInformation.FLSVersion} successfully configured. Configure message: {deviceInfoResults.InvokeResult.Message}"),
                    SecurityKey = flsInformation.SecurityKey,
                    PlatformLevel = flsInformation.PlatformLevel,
                    Status = state,
                    RegistrationKey = registrationInfo.RegistrationKey,
                    IP = registrationInfo.IP,
                };
            }

            if(FLSAppSettings.PrintLogDebuggerInfo)
            {
                _log.Debug($"On device this version of FLS is running: {flsInformation.FLSVersion}");
            }
            // LegacyIncompatible also decides, after configuring, whether the platform level is
            // replaced by the one the device reports.
            var isIncompatible = flsInformation.PlatformLevel == PlatformLevel.LegacyIncompatible;            
            Task<bool> tryUpdateIpTask = null;            
            var updateAssertiveParallelService = new UpdateAssertiveParallelService(_log);
            var secret = registrationInfo.Secret;
            // The callback writes into the captured local, so a secret from the update service
            // changes the value later sent to deviceService.ConfigureAsync.
            updateAssertiveParallelService.AddServiceCallBack((s) => secret = s);
            // if legacy incomaptible or legacy compatible lower version of flsand is installed - update it
            // legacy incomaptible - so device runs neither legacy nor NextGen... i.e. nothing is running
            if (isIncompatible || flsInformation.RequiresOlderDevice)
            {
                tryUpdateIpTask = updateAssertiveParallelService.TryUpdateTrustedIPAsync(
                        registrationInfo.IP,
                        registrationInfo.UserName,
                        registrationInfo.Password);
                // The trusted-IP task is queued first and the final success task second; the
                // service then runs the queued tasks in AssertiveParallelInvokeAsync.
                updateAssertiveParallelService.AddTask(tryUpdateIpTask);
                updateAssertiveParallelService.AddTask(updateAssertiveParallelService.FinalTask((pc) => new APIResult<string>(InvokeResult.SuccessResult($"{registrationInfo.IP}: FLS updated!"))));
                try
                {
                    var eHandler = new EventProgressHandler();                    
                    // MaxTasks is read after both tasks are queued, so the progress maximum
                    // includes them.
                    var taskCounter = updateAssertiveParallelService.MaxTasks;                    
                    // On each progress event the handler logs when debug output is allowed, then
                    // moves Value to the service's current task and Max to the captured count.
                    // Value starts at 1 before the run begins.
                    eHandler.ProgressUpdate += (s, e) =>
                    {
                        if(FLSAppSettings.IsAnyLogDebugInfoAllowed)
                        {
                            _log.Debug($"{registrationInfo.IP}, {e.CurrentValue}/{e.MaxValue}% > {s.GetType().Name} message: {e.Message}");
                        }
                        eHandler.Value = updateAssertiveParallelService.CurrentTask;
                        eHandler.Max = taskCounter;
                    };
                    eHandler.Value = 1;            
                    var result = await updateAssertiveParallelService.AssertiveParallelInvokeAsync(registrationInfo.IP, eHandler).ConfigureAwait(false);
                    // A false result from the parallel run ends configuration with an
                    // ExceptionResult and no platform level or state.
                    if (!result)
                    {
                        return new LexmarkRegResult()
                        {
                            InvokeResult = InvokeResult.ExceptionResult($"Cannot update FLS on device [ {flsInformation.SerialNumber} at {registrationInfo.IP} & in version of {flsInformation.FLSVersion}"),
                            IP = registrationInfo.IP,
                        };
                    }
                    // Result is read only after the run returned true; if the task were not yet
                    // finished, reading Result would block until it is.
                    _log.Debug($"{registrationInfo.IP}, FLS successfully upgraded [{tryUpdateIpTask.Result}]");
                } catch(Exception e)
                {
                    _log.Error(e);
                    return new LexmarkRegResult()
                    {
                        InvokeResult = InvokeResult.ExceptionResult($"Cannot update FLS on device [ {flsInformation.SerialNumber} at {registrationInfo.IP} & in version of {flsInformation.FLSVersion}"),
                        IP = registrationInfo.IP,
                    };
                }
            }
            if (registrationInfo.OldRegistrationRemoval)
            {
                // Old entries are removed with the security key from the first identity read, even
                // if an update ran in between.
                var oldRegistrationRemovalResult = await  deviceService.RemoveOldEntriesAsync(
                    registrationInfo.IP, registrationInfo.UserName, registrationInfo.Password, deviceInfoResults.Data.SecurityKey);
                if (oldRegistrationRemovalResult.IsError)
                {
                    _log.Debug($"Old registration removal error: {oldRegistrationRemovalResult.Message}.");
                    return new LexmarkRegResult()
                    {
                        InvokeResult = InvokeResult.ExceptionResult($"Cannot remove old registrations for key(s) {registrationInfo.RegistrationKey} on device [ {flsInformation.SerialNumber} at {registrationInfo.IP} ]"),
                        IP = registrationInfo.IP,
                    };
                }
            }
            // Starts from the identity's level; only the LegacyIncompatible case below replaces
            // it.
            var platformLevel = flsInformation.PlatformLevel;
            // The secret passed here is whatever the update callback stored; when no update ran,
            // or the callback never fired, it is still registrationInfo.Secret.
            var configureResult = await deviceService.ConfigureAsync(new Uri(registrationInfo.DeviceUrl), registrationInfo.UserName, registrationInfo.Password, secret).ConfigureAwait(false);
            if (configureResult.InvokeResult.IsError)
            {
                _log.Debug($"Configuration error: {configureResult.InvokeResult.Message}.");
                return new LexmarkRegResult() { InvokeResult = configureResult.InvokeResult, IP = registrationInfo.IP };
            }
            // A device that was LegacyIncompatible reports its new level in configureResult.Data,
            // for example LegacyIncompatible becoming whatever level the device now runs; every
            // other device keeps the level read before configuring.
            if (isIncompatible)
            {
                var oldPlatformLevel = platformLevel;
                platformLevel = configureResult.Data;
                _log.Debug($"{registrationInfo.IP}: Updated legacy device from {oldPlatformLevel.ToDisplayString()} to {platformLevel.ToDisplayString()}");
            }
            // No SecurityKey is set on this success path, unlike the early IgnoreError return.
            return new LexmarkRegResult()
            {
                InvokeResult = InvokeResult.SuccessResult($"Device [ {flsInformation.SerialNumber} at {registrationInfo.IP} & in version of {flsInformation.FLSVersion} ] successfully configured"),
                PlatformLevel = platformLevel,
                Status = state,
                RegistrationKey = registrationInfo.RegistrationKey,
                IP = registrationInfo.IP,
            };
        }

            /// <summary>
            /// Connects to the device's legacy TCP port and keeps the connection in _tcpClient. Any
            /// earlier connection is closed first, so one instance never holds two. A failed
            /// ConnectAsync surfaces as an exception, since the method itself only ever returns
            /// true.
            /// </summary>
            private async Task<bool> TryUpdateTrustedIPAsync(string ipOrHost)
        {
            if (FLSAppSettings.PrintDebug)
            {
                _log.Debug($"{ipOrHost}: Trying to connect with TCP - legacy device start");
            }
            var activeClient = this._tcpClient;
            if (activeClient != null)
            {
                CloseActiveSession();
            }
            
            // The new client is stored in the field before connecting, so a failed connect still
            // leaves it there for CloseActiveSession to close.
            activeClient = this._tcpClient = new TcpClient();

            _log.Debug($"{ipOrHost}: Connecting to {ipOrHost}:{FLSConfig.TcpLegacyPort}");
            await activeClient.ConnectAsync(ipOrHost, FLSConfig.TcpLegacyPort);
            if(FLSAppSettings.IsAnyLogDebugInfoAllowed)
            {
                _log.Debug($"{ipOrHost}: Successfully with TCP - legacy device finished: {activeClient.Connected}");
            }
            return true;
        }

        /// <summary>
        /// The field is cleared before Close is called, so _tcpClient never refers to a closed
        /// client. The null-conditional call makes this a no-op when nothing is open.
        /// </summary>
        private void CloseActiveSession()
        {
            var activeClient = this._tcpClient;
            this._tcpClient = null;
            activeClient?.Close();
        }

        public LexmarkService()
        {
        }
    }
}
