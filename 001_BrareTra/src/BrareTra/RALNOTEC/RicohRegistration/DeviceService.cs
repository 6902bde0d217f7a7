/*
 * Wraps four remote management services for one device (device management, DSDK, SOP and SP)
 * behind a single object whose public operations return APIResult values. The constructor builds
 * all four at once: the DSDK and SOP services get the admin credentials, the SP service gets the
 * installation password, and device management gets only the address. Initialize has to succeed
 * before SetFunctionPriority can work, because it fills the device information that picks the DSDK
 * path or the SOP path. Most operations check the disposed flag and return BadResult instead of
 * calling a released service. Dispose releases all four services once.
 */
using System;
using System.Threading.Tasks;
using NLog;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.RicohRegistration.Enums;
using BrareTra.RALNOTEC.RicohRegistration.Models;
using BrareTra.RALNOTEC.RicohRegistration.Properties;

namespace BrareTra.RALNOTEC.RicohRegistration
{
    /// <summary>
    /// Implements IDisposable because it creates and owns the four service instances built in the
    /// constructor.
    /// </summary>
    public class DeviceService : IDisposable
    {
        /// <summary>
        /// Stays null until Initialize succeeds, and Initialize clears it again on every call.
        /// </summary>
        private DeviceInformation _deviceInformation;
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
        private readonly string _machineAddress;
        private readonly string _adminUsername;
        private readonly string _adminPassword;
        private readonly string _installationPassword;
        private DeviceManagementService _deviceService;
        private DSDKManagementService _dSDKService;
        private bool _disposed = false;
        private SOPManagementService _sopService;
        private SPManagementService _spService;

        /// <summary>
        /// Connect to Ricoh Device Service
        /// </summary>
        /// <param name="machineAddress">IP Address or FQDN of device</param>
        /// <param name="adminUsername">Device Administrator Username (Username used to authenticate to the device)</param>
        /// <param name="adminPassword">Device Administrator Password (Password used to authenticate to the device)</param>
        /// <param name="installationPassword">RALNOTEC Installation Password (Password used to install/register RALNOTEC on the device)</param>
        public DeviceService(string machineAddress, string adminUsername, string adminPassword, string installationPassword)
        {
            _machineAddress = machineAddress;
            _adminUsername = adminUsername;
            _adminPassword = adminPassword;
            _installationPassword = installationPassword;

            // The device management service is built from the address alone, without any
            // credentials.
            _deviceService = new DeviceManagementService(_machineAddress);
            _dSDKService = new DSDKManagementService(_machineAddress, _adminUsername, _adminPassword);
            _sopService = new SOPManagementService(_machineAddress, _adminUsername, _adminPassword);
            // SP calls authenticate with the installation password, not the admin username and
            // password.
            _spService = new SPManagementService(_machineAddress, _installationPassword);
        }

        /// <summary>
        /// Returns the data from the last successful Initialize, or null before one or after a
        /// failed one.
        /// </summary>
        public DeviceInformation DeviceInformation
        {
            get { return _deviceInformation; }
            private set { _deviceInformation = value; }
        }

        #region Dispose

        public void Dispose()
        {
            // A second Dispose call returns here, so each wrapped service is disposed at most
            // once.
            if (_disposed)
                return;

            // Sets the flag only after all four services are disposed; the flag makes later
            // operations return BadResult.
            _deviceService.Dispose();
            _dSDKService.Dispose();
            _sopService.Dispose();
            _spService.Dispose();

            _disposed = true;
            GC.SuppressFinalize(this);
        }

        #endregion Dispose

        #region Spooler & Servlet

        /// <summary>
        /// Ends the servlet by asking the SP service to restart the spooler, and returns that
        /// result unchanged.
        /// </summary>
        public async Task<APIResult> EndServlet()
        {
            return await _spService.RestartSpooler();
        }

        /// <summary>
        /// Uses the SP service's List call to see whether the service program manager answers, and
        /// passes its result through as-is.
        /// </summary>
        public async Task<APIResult> PingServiceProgramManager()
        {
            return await _spService.List();
        }

        public async Task<APIResult> Initialize()
        {
            // Cleared before anything else, so a disposed service or a failed DSDK call leaves
            // DeviceInformation null, and SetFunctionPriority then returns BadResult.
            _deviceInformation = null;

            if (_disposed)
                return new APIResult { Success = false, Result = APIResult.APIResultCode.BadResult };

            // Usable() is awaited first and its result is passed to GetAutoStartStatus, so the two
            // DSDK calls run one after the other.
            var autoStartStatusResult = await _dSDKService.GetAutoStartStatus(await _dSDKService.Usable());

            // Converts the typed failure into an untyped APIResult and keeps its failure details.
            if (!autoStartStatusResult.Success)
                return autoStartStatusResult.ToAPIResult();

            _deviceInformation = autoStartStatusResult.Data;

            // Reports NoChange even on success, since this only reads state from the device.
            return new APIResult { Success = true, Result = APIResult.APIResultCode.NoChange };
        }

        public async Task<APIResult> InstallApplication(string installPackagePath)
        {
            if (_disposed)
                return new APIResult { Success = false, Result = APIResult.APIResultCode.BadResult };

            return await _dSDKService.Install(installPackagePath);
        }

        /// <summary>
        /// A null collection is checked before the disposed flag, so a disposed service given null
        /// reports BadArgument and not BadResult.
        /// </summary>
        public async Task<APIResult<ServiceProgramReadResult>> Read(ServiceProgramReadCollection readCollection)
        {
            if (readCollection == null)
                return new APIResult<ServiceProgramReadResult>
                    {
                        Success = false,
                        Result = APIResult.APIResultCode.BadArgument,
                        Data = null
                    };

            if (_disposed)
                return new APIResult<ServiceProgramReadResult>
                    {
                        Success = false,
                        Result = APIResult.APIResultCode.BadResult,
                        Data = null
                    };

            return await _spService.Read(readCollection);
        }

        public async Task<APIResult> RestartDevice()
        {
            if (_disposed)
                return new APIResult { Success = false, Result = APIResult.APIResultCode.BadResult };

            var resetResult = await _dSDKService.DeviceReset();

            // A successful reset comes back as NoChange, dropping the DSDK result's own code; a
            // failure is returned unchanged.
            return resetResult.Success
                ? new APIResult { Success = true, Result = APIResult.APIResultCode.NoChange }
                : resetResult;
        }

        public async Task<APIResult> SetFunctionPriority(string productId)
        {
            // A missing productId returns BadArgument with a Required validation error that names
            // the parameter.
            if (productId == null)
                return new APIResult
                    {
                        Success = false,
                        Result = APIResult.APIResultCode.BadArgument,
                        ValidationErrors = new ErrorCollection { { nameof(productId), "Is required.", ValidationErrorType.Required } }
                    };

            // Returns BadResult both after Dispose and when Initialize has not run or has failed.
            if (_disposed || _deviceInformation == null)
                return new APIResult { Success = false, Result = APIResult.APIResultCode.BadResult };

            // Relies on Initialize having succeeded first; until then _deviceInformation is null
            // and BadResult is returned above.
            return _deviceInformation.DeviceKind == DeviceKind.IsDSDK
                ? await SetFunctionPriorityRecent(productId)
                : await SetFunctionPriorityLegacy(productId);
        }

        /// <summary>
        /// Reads the current priority first and writes only if it differs from the requested value
        /// by exact string comparison; for example, if "X" is current and "X" is requested, it
        /// returns NoChange without writing.
        /// </summary>
        private async Task<APIResult> SetFunctionPriorityLegacy(string applicationIdOrComponent)
        {
            var getFunctionPriorityResult = await _sopService.GetFunctionPriority();
            if (!getFunctionPriorityResult.Success)
                return getFunctionPriorityResult.ToAPIResult();

            if (getFunctionPriorityResult.Data == applicationIdOrComponent)
                return new APIResult { Success = true, Result = APIResult.APIResultCode.NoChange };

            return await _sopService.SetFunctionPriority(applicationIdOrComponent);
        }

        /// <summary>
        /// The DSDK path writes the priority directly, without reading the current value first.
        /// </summary>
        private async Task<APIResult> SetFunctionPriorityRecent(string applicationId)
        {
            return await _dSDKService.SetFunctionPriority(applicationId);
        }

        public async Task<APIResult> StartApplication(string productId)
        {
            // A null productId returns BadArgument without any validation errors, unlike
            // SetFunctionPriority.
            if (productId == null)
                return new APIResult { Success = false, Result = APIResult.APIResultCode.BadArgument };

            if (_disposed)
                return new APIResult { Success = false, Result = APIResult.APIResultCode.BadResult };

            var startAppResult = await _dSDKService.StartApplication(productId);

            // A successful start is reported as NoChange; a failed start returns the DSDK result
            // unchanged.
            return startAppResult.Success
                ? new APIResult { Success = true, Result = APIResult.APIResultCode.NoChange }
                : startAppResult;
        }

        public async Task<APIResult> StartServlet()
        {
            if (_disposed)
                return new APIResult { Success = false, Result = APIResult.APIResultCode.BadResult };

            // Starts the servlet through the SP spooler call and returns its result unchanged.
            return await _spService.StartSpooler();
        }

        public async Task<APIResult> UninstallApplication(string applicationId)
        {
            if (_disposed)
                return new APIResult { Success = false, Result = APIResult.APIResultCode.BadResult };

            // Passes applicationId to the DSDK uninstall call and returns its result unchanged.
            return await _dSDKService.Uninstall(applicationId);
        }

        /// <summary>
        /// Follows the same order as Read: null argument check, then disposed check, then the SP
        /// call.
        /// </summary>
        public async Task<APIResult<ServiceProgramWriteResult>> Write(ServiceProgramWriteCollection writeCollection)
        {
            if (writeCollection == null)
                return new APIResult<ServiceProgramWriteResult>
                    {
                        Success = false,
                        Result = APIResult.APIResultCode.BadArgument,
                        Data = null
                    };

            if (_disposed)
                return new APIResult<ServiceProgramWriteResult>
                    {
                        Success = false,
                        Result = APIResult.APIResultCode.BadResult,
                        Data = null
                    };

            return await _spService.Write(writeCollection);
        }

        #endregion Spooler & Servlet
    }
}
