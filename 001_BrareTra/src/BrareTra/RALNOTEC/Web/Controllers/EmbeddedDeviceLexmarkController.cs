using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Mvc;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.DataLayer.Repository.Container;
using BrareTra.RALNOTEC.EmbeddedCommunication;
using BrareTra.RALNOTEC.EmbeddedCommunication.Models;
using BrareTra.RALNOTEC.HtmlHelpers;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.OutputProviders;
using BrareTra.RALNOTEC.Web.Resources;
using BrareTra.Web.Infrastructure;
using BrareTra.RALNOTEC.Embedded;
using BrareTra.RALNOTEC.Web.ViewModels.EmbeddedDeviceLexmark;
using EmbeddedMapper = BrareTra.RALNOTEC.Dto.EmbeddedMapper;
using BrareTra.RALNOTEC.Web.ViewModels.EmbeddedDevice;
using CreateViewModel = BrareTra.RALNOTEC.Web.ViewModels.EmbeddedDeviceLexmark.CreateViewModel;

namespace BrareTra.RALNOTEC.Web.Controllers
{
    /// <summary>
    /// Every action in this controller carries this attribute with the CanManagePrinters policy and
    /// the Suite license feature, so each one is gated the same way and none declares its own
    /// check.
    /// </summary>
    [AuthorizeQUASATOSecurity(RequirePolicy = PAPolicies.CanManagePrinters, RequireFeature = PALicenseFeatures.Suite)]
    public class EmbeddedDeviceLexmarkController : BaseController
    {
        /// <summary>
        /// Holds the stored copier records: every lookup by id, host or serial number, every
        /// create, save and change entry below goes through this service.
        /// </summary>
        private IEmbeddedService _embeddedService;
        /// <summary>
        /// Talks to the device side: guest account creation, registration lookups by PIN or by
        /// automatic login, register and unregister calls, and device info reads.
        /// </summary>
        private ILexmarkService _embeddedServiceLexmark;
        /// <summary>
        /// The list of API servers: Register uses it to fill the server choices in its view.
        /// </summary>
        private IApiServerService _apiServerService;
        private static NLog.ILogger Log = BrareTra.Common.Logging.LoggingFactory.Create(typeof(EmbeddedDeviceLexmarkController));

        /// <summary>
        /// The three services are injected and kept for the life of the controller; the constructor
        /// does not check them for null.
        /// </summary>
        public EmbeddedDeviceLexmarkController(IEmbeddedService embeddedService,  ILexmarkService lexmarkService, IApiServerService serverService)
        {
            _embeddedService = embeddedService;
            _embeddedServiceLexmark = lexmarkService;
            _apiServerService = serverService;
        }

        /// <summary>
        /// Returns the partial view with the create options; the attribute limits it to AJAX or
        /// child requests.
        /// </summary>
        [AjaxOrChildActionOnly]
        [HttpGet]
        public ActionResult CreateOptions()
        {
            return PartialView("_CreateOptionsPartial");
        }

        /// <summary>
        /// Accepts the options form and returns an empty result, so posting the options changes
        /// nothing; the copier itself is created by CreateAsync.
        /// </summary>
        [AjaxOrChildActionOnly]
        [HttpPost]
        public ActionResult CreateOptions(CreateViewModel model)
        {
            //Do nothing
            return new EmptyResult();
        }

        /// <summary>
        /// Creates a copier record from the form in one of two ways, chosen by Communication:
        /// Automatic reaches the device at its address with administrator credentials, and Manual
        /// identifies it by serial number and device PIN. Every outcome except an unknown mode is a
        /// JSON object with a success flag. On success it carries guid (the record Id), copierGuid
        /// (CopierId) and profileId, so the client can go on to the next step.
        /// </summary>
        [System.Web.Mvc.ValidateAntiForgeryToken]
        public async Task<ActionResult> CreateAsync(CreateViewModel viewModel)
        {
            ModelState.Clear();

            if (ModelState.IsValid == false)
                return Json(new { success = false, validationErrors = ModelHelper.GetValidationErrors(ModelState) });

            // Holds any copier already stored for the same host or serial number; when one is
            // found, the create stops with a conflict message that names it and returns its ids.
            LexmarkEmbeddedCopier existsCopier = null;

            switch (viewModel.Communication)
            {
                case EmbeddedDeviceLexmarkCommunication.Automatic:
                {
                    // With CreateServiceAccount, a guest user is first created on the device with
                    // the administrator credentials. A null result stops with
                    // ValidationErrorCouldNotCreateServiceAccount, and a null first item stops
                    // with ErrorCreatedServiceAccount; in both cases no record is written.
                    if (viewModel.AutomaticCommunication.CreateServiceAccount)
                    {
                        var userIds = await _embeddedServiceLexmark.CreateEmbeddedMfpGuestUser(viewModel.AutomaticCommunication.MfpIpOrHost, viewModel.AutomaticCommunication.MfpUserId, viewModel.AutomaticCommunication.MfpPassword);

                        if (userIds == null)
                            return Json(new { success = false, errorStr = LexmarkStrings.ValidationErrorCouldNotCreateServiceAccount });
                        else if (userIds.Item1 == null)
                            return Json(new { success = false, message = LexmarkStrings.ErrorCreatedServiceAccount });

                        // The duplicate check by host runs after the account step, so the device
                        // may already have the new account when the request is refused as a
                        // conflict.
                        existsCopier = await _embeddedService.FindByLexmarkIpOrHostAsync(viewModel.AutomaticCommunication.MfpIpOrHost);

                        if (existsCopier != null)
                            return Json(new { success = false, guid = existsCopier.Id, copierGuid = existsCopier.CopierId, errorStr = string.Format(DomainStrings.ValidationErrorRecordConflict, existsCopier.Name) });

                        // existsCopier is null here because a match returned above, so
                        // ConfigureAutomaticCopier builds a new copier for this host and profile.
                        var result = await ConfigureAutomaticCopier(viewModel.AutomaticCommunication.Name, viewModel.AutomaticCommunication.MfpIpOrHost, viewModel.AutomaticCommunication.MfpUserId, viewModel.AutomaticCommunication.MfpPassword, viewModel.AutomaticCommunication.ClientServicesUrl, existsCopier, viewModel.ProfileId);

                        if (result.IsValid == false)
                            return Json(new { success = false, validationErrors = result.GetErrors() });
                        // The copier is read back by host so that the response carries the Id and
                        // CopierId the store assigned.
                        existsCopier = await _embeddedService.FindByLexmarkIpOrHostAsync(viewModel.AutomaticCommunication.MfpIpOrHost);

                        // Only this branch adds successAndErrorStr with the
                        // ErrorCreatedServiceAccount text alongside the Created message.
                        return Json(new { success = true, message = LexmarkStrings.Created, successAndErrorStr = LexmarkStrings.ErrorCreatedServiceAccount, copierGuid = existsCopier.CopierId, guid = existsCopier.Id, profileId = viewModel.ProfileId });
                    }
                    else
                    {
                        // Without account creation the same sequence runs: conflict check by host,
                        // configure, read back by host, then respond.
                        existsCopier = await _embeddedService.FindByLexmarkIpOrHostAsync(viewModel.AutomaticCommunication.MfpIpOrHost);

                        if (existsCopier != null)
                            return Json(new { success = false, guid = existsCopier.Id, copierGuid = existsCopier.CopierId, errorStr = string.Format(DomainStrings.ValidationErrorRecordConflict, existsCopier.Name) });

                        var result = await ConfigureAutomaticCopier(viewModel.AutomaticCommunication.Name, viewModel.AutomaticCommunication.MfpIpOrHost, viewModel.AutomaticCommunication.MfpUserId, viewModel.AutomaticCommunication.MfpPassword, viewModel.AutomaticCommunication.ClientServicesUrl, existsCopier, viewModel.ProfileId);

                        if (result.IsValid == false)
                            return Json(new { success = false, validationErrors = result.GetErrors() });
                        existsCopier = await _embeddedService.FindByLexmarkIpOrHostAsync(viewModel.AutomaticCommunication.MfpIpOrHost);

                        return Json(new { success = true, message = LexmarkStrings.Created, guid = existsCopier.Id, copierGuid = existsCopier.CopierId, profileId = viewModel.ProfileId });
                    }
                }
                // Manual mode identifies the device by serial number rather than host, so
                // duplicates are checked by serial number.
                case EmbeddedDeviceLexmarkCommunication.Manual:
                {
                    existsCopier = await _embeddedService.FindByLexmarkSerialNumberAsync(viewModel.ManualCommunication.SerialNumber);

                    if (existsCopier != null)
                        return Json(new { success = false, guid = existsCopier.Id, errorStr = string.Format(DomainStrings.ValidationErrorRecordConflict, existsCopier.Name) });

                    // The serial number and PIN are checked with the registration service. A null
                    // or non-Success result is reported as a field error on
                    // ManualCommunication.DevicePin, so the form can mark that input.
                    LexmarkInfoResult infoResult = await _embeddedServiceLexmark.GetDeviceRegistrationByPinAsync(viewModel.ManualCommunication.SerialNumber, viewModel.ManualCommunication.DevicePin);

                    if (infoResult == null || infoResult.ResultCode != LexmarkInfoResultCode.Success)
                        return Json(new { success = false, validationErrors = new[] { new ValidationError(LexmarkStrings.ValidationErrorCouldNotRegisterCopier, "ManualCommunication.DevicePin") } });

                    var regInfo = infoResult.RegistrationInfo;

                    // Host, administrator user and password are passed as empty strings because
                    // only the serial number and PIN identify the device here. existsCopier is
                    // null at this point, so ConfigureManualCopier takes its create path.
                    var result = await ConfigureManualCopier(viewModel.ManualCommunication.Name, viewModel.ManualCommunication.SerialNumber, string.Empty, string.Empty, string.Empty, viewModel.ManualCommunication.UserIsGuest, viewModel.ManualCommunication.UserName, viewModel.ManualCommunication.UserPassword, regInfo, existsCopier, viewModel.ProfileId);

                    if (result.IsValid == false)
                        return Json(new { success = false, validationErrors = result.GetErrors() });
                    // The copier is read back by serial number, the same key used for the conflict
                    // check, to get its stored ids for the response.
                    existsCopier = await _embeddedService.FindByLexmarkSerialNumberAsync(viewModel.ManualCommunication.SerialNumber);

                    return Json(new { success = true, message = LexmarkStrings.Created, guid = existsCopier.Id, copierGuid = existsCopier.CopierId, profileId = viewModel.ProfileId });
                }
                // Any Communication value other than Automatic or Manual ends in an exception
                // instead of a JSON reply.
                default:
                    throw new System.InvalidOperationException("Communication did not return an EmbeddedConfiguration.");
            }
        }

        /// <summary>
        /// Loads the copier by id, maps it to the register view model and fills APIServers from
        /// every API server record.
        /// </summary>
        [HttpGet]
        public ActionResult Register(int id)
        {
            var copier = _embeddedService.GetById(id);
            var model = EmbeddedMapper.MapRegisterLexmark(copier);
            var result = _apiServerService.GetAll();
            model.APIServers = Helpers.EmbeddedHelpers.CreateAPIServers(result);

            return View(model);
        }

        [System.Web.Mvc.ValidateAntiForgeryToken]
        [HttpPost]
        public async Task<ActionResult> RegisterAsync(RegisterViewModel viewModel)
        {
            ModelState.Clear();

            if (ModelState.IsValid == false)
                return Json(new { success = false, validationErrors = ModelHelper.GetValidationErrors(ModelState) });

            var copier = _embeddedService.GetById(viewModel.Id);
            
            ValidateResult result;
            
            // The lookup uses the stored DeviceSerialNumber with the PIN from the form. The same
            // pinErrorStr text, naming the serial number and PIN, is returned for a lookup failure
            // and for a registration failure.
            LexmarkInfoResult infoResult = await _embeddedServiceLexmark.GetDeviceRegistrationByPinAsync(copier.DeviceSerialNumber, viewModel.DeviceRegPin);
            if (infoResult == null || infoResult.ResultCode != LexmarkInfoResultCode.Success)
                return Json(new { success = false, pinErrorStr = string.Format(LexmarkStrings.ValidationErrorCouldNotRegisterWithPin, copier.DeviceSerialNumber, viewModel.DeviceRegPin) });

            var regInfo = infoResult.RegistrationInfo;

            var regResult = await _embeddedServiceLexmark.RegisterWithPinAsync(viewModel.DeviceRegPin, viewModel.ClientName, viewModel.ClientNumber, viewModel.Location, viewModel.Administrator, viewModel.Email, viewModel.Telephone1, viewModel.Telephone2, viewModel.TechSupportLocalOnly);
            if (regResult == null || regResult.ResultCode != LexmarkRegResultCode.Success)
                return Json(new { success = false, pinErrorStr = string.Format(LexmarkStrings.ValidationErrorCouldNotRegisterWithPin, copier.DeviceSerialNumber, viewModel.DeviceRegPin) });

            // This changes only the copier in memory; the UpdateAsync call below stores it in a
            // transaction with the audit user and IP address.
            result = await SetCopierDeviceRegistrationInfo(copier, viewModel.Name, viewModel.ClientServicesUrl, regInfo);
            
            if (result.IsValid == false)
                return Json(new { success = false, validationErrors = result.GetErrors() });

            result = await _embeddedService.UpdateAsync(copier, auditUser: AuditUser, auditIpAddress: AuditIpAddress, useTransaction: true);

            if (result.IsValid == false)
                return Json(new { success = false, validationErrors = result.GetErrors() });
            
            // extendedRelayAgentActive is true when EnhancedEmbeddedMode is above zero: for
            // example, 1 gives true and 0 gives false.
            return Json(new { success = true, message = LexmarkStrings.ManagementApplicationFilesRegistered, copierGuid = copier.CopierId, guid = copier.Id, extendedRelayAgentActive = copier.Features.EnhancedEmbeddedMode > 0 ? true : false }); 
        }

        #region "Unregister"
        
        /// <summary>
        /// Shows the unregister form only for a copier whose DeviceCustomData yields registration
        /// info. When TryGetLexmarkEmbeddedDevice returns false, it answers 404.
        /// </summary>
        [HttpGet]
        public ActionResult Unregister(int id)
        {
            var copier = _embeddedService.GetById(id);

            EmbeddedMapper.LexmarkRegisterInfo regInfo;
            if (EmbeddedMapper.TryGetLexmarkEmbeddedDevice(copier.DeviceCustomData, out regInfo) == false)
                return HttpNotFound();

            // The model is prefilled with the copier ids and the stored client services URL;
            // AddDefaultRegistrationValues sets the remaining fields.
            var model = new RegisterViewModel
            {
                Id = copier.Id,
                CopierId = copier.CopierId,
                ClientServicesUrl = regInfo.ClientServicesUrl,
                DeviceHelpInfo = LexmarkStrings.RegInfoHelp
            };

            Helpers.EmbeddedHelpers.AddDefaultRegistrationValues(model);

            return PartialView("UnregisterPartial", model);
        }

        [System.Web.Mvc.ValidateAntiForgeryToken]
        [HttpPost]
        public async Task<ActionResult> UnregisterAsync(RegisterViewModel viewModel)
        {
            var copier = _embeddedService.GetById(viewModel.Id);

            LexmarkInfoResult result = await _embeddedServiceLexmark.GetDeviceRegistrationByPinAsync(copier.DeviceSerialNumber, viewModel.DeviceRegPin);
            if (result == null || result.ResultCode != LexmarkInfoResultCode.Success)
                return Json(new { success = false, pinErrorStr = string.Format(LexmarkStrings.ValidationErrorCouldNotRegisterWithPin, copier.DeviceSerialNumber, viewModel.DeviceRegPin) });

            var regInfo = result.RegistrationInfo;

            // A failed unregister gets its own message, ErrorCouldNotCompleteUnregistration,
            // rather than the PIN message used for a failed lookup.
            var regResult = await _embeddedServiceLexmark.UnregisterWithPinAsync(viewModel.DeviceRegPin);
            if (regResult == null || regResult.ResultCode != LexmarkRegResultCode.Success)
                return Json(new { success = false, pinErrorStr = LexmarkStrings.ErrorCouldNotCompleteUnregistration });

            // RemoveCopierDeviceRegistrationInfo clears DeviceCustomData and always reports valid.
            // Afterwards, a GET to Unregister for this copier returns 404.
            var result2 = await RemoveCopierDeviceRegistrationInfo(copier, regInfo);

            if (result2.IsValid == false)
                return Json(new { success = false, validationErrors = result2.GetErrors() });
  
            var result3 = await _embeddedService.UpdateAsync(copier, auditUser: AuditUser, auditIpAddress: AuditIpAddress, useTransaction: true);

            if (result3.IsValid == false)
                return Json(new { success = false, validationErrors = result3.GetErrors() });

            // The change entry names User.Identity.Name, while the saves in this controller pass
            // AuditUser.
            _embeddedService.RegisterCopierChange(copier.Id, LexmarkStrings.DescriptionLexmarkManagementFilesRemoved, User.Identity.Name, AuditIpAddress);

            return Json(new { success = true, message = LexmarkStrings.ManagementApplicationFilesRemoved, copierGuid = copier.CopierId, guid = copier.Id });
        }

        /// <summary>
        /// Applies the user and password to the copier and saves it only when that changed
        /// something. With useAutomaticRegistration, it first reads the registration data from the
        /// device, and a failure is reported on CommunicationUserName. An empty ValidateResult
        /// means success, which also covers the case where nothing changed and nothing was saved.
        /// </summary>
        private async Task<ValidateResult> ValidateAutomaticCommunicationCredentials(EmbeddedCopier copier, bool useAutomaticRegistration, string mfpIpOrHost, string mfpUserID, string mfpPassword, string clientServicesUrl, int? profileId)
        {
            ValidateResult result;
            var isAnythingModified = false;
            if (useAutomaticRegistration)
            {
                LexmarkRegInfo regInfo = null;

                var infoResult = await _embeddedServiceLexmark.GetDeviceRegistrationAutomaticAsync(mfpIpOrHost, mfpUserID, mfpPassword);
                
                if (infoResult == null || infoResult.ResultCode != LexmarkInfoResultCode.Success)
                    return new ValidateResult(new[] { new ValidationError(LexmarkStrings.ValidationErrorAutomaticRegistration, nameof(copier.CommunicationUserName)) });

                regInfo = infoResult.RegistrationInfo;
                
                // SetCommunicationCredentials reports through isAnythingModified whether it
                // altered the copier. When it did not, the method returns before the registration
                // data is examined or anything is saved.
                result = _embeddedService.SetCommunicationCredentials(copier, mfpUserID, mfpPassword, out isAnythingModified);

                if (result.IsValid == false)
                    return result;

                if (isAnythingModified == false)
                    return new ValidateResult();

                if (regInfo != null)
                {
                    // An AssetTag longer than 16 characters is rejected as a device-name error: 17
                    // characters fail and 16 pass. A null AssetTag passes because the ?.
                    // comparison with 16 is false.
                    if ((regInfo.AssetTag?.Length > 16))
                        return new ValidateResult(new[] { new ValidationError(DomainStrings.ValidationErrorDeviceName16, nameof(copier.DeviceName)) });

                    // Any non-empty DeviceNickname from the device is reported as a name already
                    // in use.
                    if (string.IsNullOrEmpty(regInfo.DeviceNickname) == false)
                        return new ValidateResult(new[] { new ValidationError(DomainStrings.ValidationErrorCopierNameInUse, nameof(copier.DeviceName)) });

                    // The copier's own DeviceName is passed as the name, and
                    // SetCopierDeviceRegistrationInfo leaves Name unchanged when that value is
                    // empty.
                    result = await SetCopierDeviceRegistrationInfo(copier, copier.DeviceName, clientServicesUrl, regInfo);

                    if (result.IsValid == false)
                        return result;

                    // This is the positional overload, taking true and the current UTC time, and
                    // it runs inside a transaction.
                    result = await _embeddedService.UpdateAsync(copier, true, DateTime.UtcNow, AuditUser, AuditIpAddress, useTransaction: true);

                    if (result.IsValid == false)
                        return result;

                    return new ValidateResult();
                }

                // Reached only when regInfo is null: the new credentials are saved without any
                // registration data.
                result = await _embeddedService.UpdateAsync(copier, true, DateTime.UtcNow, AuditUser, AuditIpAddress, useTransaction: true);

                if (result.IsValid == false)
                    return result;

                return new ValidateResult();
            }

            // Without automatic registration, only the credentials are applied, and the copier is
            // saved if they changed.
            result = _embeddedService.SetCommunicationCredentials(copier, mfpUserID, mfpPassword, out isAnythingModified);

            if (result.IsValid == false)
                return result;

            if (isAnythingModified == false)
                return new ValidateResult();

            result = await _embeddedService.UpdateAsync(copier, true, DateTime.UtcNow, AuditUser, AuditIpAddress, useTransaction: true);

            if (result.IsValid == false)
                return result;

            return new ValidateResult();
        }
        
        private async Task<ValidateResult> ConfigureAutomaticCopier(string name, string mfpIpOrHost, string mfpUserId, string mfpPassword, string clientServicesUrl, EmbeddedCopier existsCopier, int? profileId)
        {
            // a device added anew: its copier, saved by the first update below
            existsCopier = existsCopier ?? new LexmarkEmbeddedCopier { Type = PACopierType.LexmarkEmbedded, Name = name, Host = mfpIpOrHost, ProfileId = profileId ?? 0 };
            // Credentials and registration data are applied first; a failure here stops before any
            // device info is read or the package is registered.
            var result = await ValidateAutomaticCommunicationCredentials(existsCopier, true, mfpIpOrHost, mfpUserId, mfpPassword, clientServicesUrl, profileId);

            if (result.IsValid == false)
                return result;

            var infoResult = await _embeddedServiceLexmark.GetDeviceInfoAutomaticAsync(mfpIpOrHost, mfpUserId, mfpPassword);

            // An empty serial number counts as failure. The error is keyed to the form path
            // AutomaticCommunication.MfpHostName, since nameof yields only the member name.
            if (infoResult == null || string.IsNullOrEmpty(infoResult.SerialNumber))
                return new ValidateResult(new[] { new ValidationError(LexmarkStrings.ValidationErrorCouldNotRegisterCopier, "AutomaticCommunication." + nameof(infoResult.MfpHostName)) });

            // this server registered on the device under its client services URL (the application installed)
            if (string.IsNullOrEmpty(clientServicesUrl) == false)
            {
                // The server is registered on the device with the package folder from PackagePath,
                // and RegistrationKey is set to the same URL as ClientServicesUrl. On failure,
                // regResult.ToString() becomes the message, keyed on the ClientServicesUrl field.
                var regResult = await _embeddedServiceLexmark.Register(new LexmarkRegInfo { MFPIPOrHost = mfpIpOrHost, AdminUsername = mfpUserId, AdminPassword = mfpPassword, ClientServicesUrl = clientServicesUrl, RegistrationKey = clientServicesUrl }, PackagePath());
                if (regResult.Success == false)
                    return new ValidateResult(new[] { new ValidationError(regResult.ToString(), "AutomaticCommunication.ClientServicesUrl") });
            }

            // The copier is passed by ref, so the variable may refer to a different instance
            // afterwards; the credential step below works on whatever it holds then.
            result = _embeddedService.UpdateCopierFromLexmarkInfo(ref existsCopier, name, mfpIpOrHost, infoResult, AccountController.CustomerSettings, out bool lexmarkInfoChanged);

            if (result.IsValid == false)
                return result;

            result = _embeddedService.SetCommunicationCredentials(existsCopier, mfpUserId, mfpPassword, out bool needsUpdate);
            
            if (result.IsValid == false)
                return result;

            // The synchronous Update runs only when this second credential pass changed the
            // copier.
            if (needsUpdate)
                _embeddedService.Update(existsCopier);

            return new ValidateResult();
        }

        private async Task<ValidateResult> ConfigureManualCopier(string name, string mfpSerialNumber, string mfpIpOrHost, string mfpUserId, string mfpPassword, bool mfpUserIsGuest, string mfpUserName, string mfpUserPassword, LexmarkRegInfo regInfo, EmbeddedCopier existsCopier, int? profileId)
        {
            // There are two paths. Without an existing copier, a LexmarkCloud record is created,
            // filled with device info and saved. With one, its credentials are checked, its device
            // info is refreshed, and it is saved only if the credentials changed. CreateAsync
            // reaches only the create path, because a match returns earlier.
            ValidateResult result;

            if (existsCopier == null)
            {
                int extendedRelayAgentCount;

                try
                {
                    // The new copier is returned through the out parameter, with the given name,
                    // profile and empty credentials from the manual form.
                    result = await _embeddedService.CreateAsync(out existsCopier, AccountController.LicenseInfo, AccountController.OrganizationId, null, name, mfpIpOrHost, string.Empty, mfpUserId, mfpPassword, EmbeddedDeviceType.LexmarkCloud, false, profileId, AccountController.CustomerSettings, AuditUser, AuditIpAddress);

                    if (result.IsValid == false)
                        return result;

                    // The count of devices already using extended relay agent mode is taken before
                    // SetLexmarkDeviceInfo, which switches the mode off on this copier when the
                    // count is above zero. For example, a count of 2 turns it off, and 0 leaves it
                    // as created.
                    extendedRelayAgentCount = _embeddedService.GetExtendedRelayAgentModeUsedCount();

                    result = SetLexmarkDeviceInfo(ref existsCopier, mfpSerialNumber, mfpIpOrHost, mfpUserId, mfpPassword, mfpUserIsGuest, mfpUserName, mfpUserPassword, regInfo, extendedRelayAgentCount, AccountController.CustomerSettings, out bool lexmarkInfoChanged);

                    if (result.IsValid == false)
                        return result;

                    // The flag is cleared before the final save, so the stored record has
                    // InstallEmbeddedFiles off.
                    existsCopier.InstallEmbeddedFiles = false;
                    result = await _embeddedService.UpdateAsync(existsCopier, auditUser: AuditUser, auditIpAddress: AuditIpAddress, useTransaction: true);
                }
                catch (ValidateException ex)
                {
                    // A ValidateException from any step in the try becomes a single error with the
                    // message and exception text. Its empty key ties it to no field.
                    return new ValidateResult(new[] { new ValidationError(string.Concat(LexmarkStrings.ValidationErrorCouldNotRegisterCopier, " ", ex), string.Empty) });
                }
            }
            else
            {
                // For an existing copier, credentials are applied without reading registration
                // data from the device.
                result = await ValidateAutomaticCommunicationCredentials(existsCopier, false, mfpIpOrHost, mfpUserId, mfpPassword, clientServicesUrl: null, profileId: profileId);

                if (result.IsValid == false)
                    return result;
                
                result = _embeddedService.SetCommunicationCredentials(existsCopier, mfpUserId, mfpPassword, out bool needsUpdate);

                if (result.IsValid == false)
                    return result;

                // This overload takes no device info; only the name and host are passed.
                result = _embeddedService.UpdateCopierFromLexmarkInfo(ref existsCopier, name, mfpIpOrHost, out bool lexmarkInfoChanged);

                if (result.IsValid == false)
                    return result;

                if (needsUpdate)
                    _embeddedService.Update(existsCopier);
            }

            return new ValidateResult();
        }
        #endregion


        #region "Configure"

        [HttpGet]
        [AjaxOrChildActionOnly]
        public ActionResult CustomConfiguration(int id)
        {
            var copier = _embeddedService.GetById(id);

            // ConfigIsWebServicesUser is filled only when EnhancedEmbeddedMode is above zero;
            // otherwise it is null.
            var communication = new ConfigureViewModel { Id = id, CopierId = copier.CopierId, AuthOption = copier.CommunicationUserAuthInfo.AuthOption, ConfigIsWebServicesUser = copier.Features.EnhancedEmbeddedMode > 0 ? copier.Features.ConfigIsWebServicesUser : (bool?)null };
            ModelHelper.SetCommunicationFields(copier, communication);

            // The profile choices are built from the customer's profiles, with the copier's
            // current ProfileId passed for selection.
            communication.ProfileOptions = AccountController.CustomerSettings.Profiles.GetSelectListItems(copier.Settings.ProfileId);

            return PartialView("_ConfigurePartial", communication);
        }

        [HttpGet]
        [AjaxOrChildActionOnly]
        public ActionResult Configure(int id)
        {
            // refresh: true is passed so that the copier is loaded anew rather than reused.
            var copier = _embeddedService.GetById(id, refresh: true);

            var communication = new ConfigureViewModel { Id = id, CopierId = copier.CopierId, AuthOption = copier.CommunicationUserAuthInfo.AuthOption, ConfigIsWebServicesUser = copier.Features.EnhancedEmbeddedMode > 0 ? copier.Features.ConfigIsWebServicesUser : (bool?)null };
            ModelHelper.SetCommunicationFields(copier, communication);

            communication.ProfileOptions = AccountController.CustomerSettings.Profiles.GetSelectListItems(copier.Settings.ProfileId);

            return PartialView("ConfigurePartial", communication);
        }

        [System.Web.Mvc.ValidateAntiForgeryToken]
        [HttpPost]
        [AjaxOrChildActionOnly]
        public async Task<ActionResult> ConfigureAsync(ConfigureViewModel viewModel)
        {
            var copier = _embeddedService.GetById(viewModel.Id, refresh: true);
            // Form values are written onto the loaded copier before ModelState is checked. If the
            // check fails, the method returns without saving them.
            EmbeddedMapper.MapConfigureLexmark(viewModel, copier);

            if (ModelState.IsValid == false)
                return Json(new { success = false, validationErrors = ModelHelper.GetValidationErrors(ModelState) });

            var mfpIpOrHost = copier.CommunicationHost;
            var mfpUserId = copier.CommunicationUserAuthInfo.UserName;
            // An empty password is used for the validation and device info calls, while the form's
            // CommunicationUserPassword is applied only later, through
            // SetCommunicationCredentials.
            var mfpPassword = string.Empty;

            var result = await ValidateAutomaticCommunicationCredentials(copier, true, mfpIpOrHost, mfpUserId, mfpPassword, clientServicesUrl: null, profileId: viewModel.ProfileId);

            if (result.IsValid == false)
                return Json(new { success = false, validationErrors = result.GetErrors() });
              
            var infoResult = await _embeddedServiceLexmark.GetDeviceInfoAutomaticAsync(mfpIpOrHost, mfpUserId, mfpPassword);

            if (infoResult == null || string.IsNullOrEmpty(infoResult.SerialNumber))
                return Json(new { success = false, errorStr = LexmarkStrings.ValidationErrorCouldNotRegisterCopier });

            // The copier keeps its current Name; only the device info and host are refreshed.
            result = _embeddedService.UpdateCopierFromLexmarkInfo(ref copier, copier.Name, mfpIpOrHost, infoResult, AccountController.CustomerSettings, out bool lexmarkInfoChanged);

            if (result.IsValid == false)
                return Json(new { success = false, validationErrors = result.GetErrors() });

            result = _embeddedService.SetCommunicationCredentials(copier, mfpUserId, viewModel.CommunicationUserPassword, out bool needsUpdate);

            if (result.IsValid == false)
                return Json(new { success = false, validationErrors = result.GetErrors() });

            var changed = false;

            // EditFeatures returning false yields a generic error. Extended relay agent mode is
            // requested only when the auth option is Account; for any other option, false is
            // passed whatever the checkbox says.
            if (_embeddedService.EditFeatures(
                    copier,
                    LexmarkStrings.EmbeddedFeatureEnhancedAuditLogsDescription,
                    LexmarkStrings.EmbeddedFeatureHardwareManagementDescription,
                    LexmarkStrings.EmbeddedFeatureServerlessJobUploadDescription,
                    LexmarkStrings.EmbeddedFeatureConfigureOnDeviceEnhancedEmbeddedModeDescription,
                    LexmarkStrings.EmbeddedFeatureExtendedRelayAgentModeDescription,
                    LexmarkStrings.EmbeddedFeatureAllowLoginWithBarcodesDescription,
                    AccountController.LicenseInfo,
                    AccountController.OrganizationId,
                    viewModel.EnhancedAuditLogsEnabled,
                    viewModel.HardwareManagementEnabled,
                    viewModel.ServerlessJobUploadEnabled,
                    viewModel.EnhancedEmbeddedModeEnabled,
                    viewModel.CommunicationUserAuthOption == CopierAuthOption.Account ? viewModel.ExtendedRelayAgentModeEnabled : false,
                    viewModel.AllowLoginWithBarcodes,
                    AuditUser,
                    AuditIpAddress,
                    out changed) == false)
                return Json(new { success = false, errorStr = LexmarkStrings.ValidationErrorCouldNotRegisterCopier });

            // A single save covers both credential and feature changes; when neither changed,
            // nothing is saved here.
            if (needsUpdate || changed)
            {
                result = await _embeddedService.UpdateAsync(copier, auditUser: AuditUser, auditIpAddress: AuditIpAddress, useTransaction: true);

                if (result.IsValid == false)
                    return Json(new { success = false, validationErrors = result.GetErrors() });
            }

            // On success, successAndErrorStr joins the Updated text and a second notice with a
            // space.
            return Json(new { success = true, guid = copier.Id, copierGuid = copier.CopierId, successAndErrorStr = string.Concat(LexmarkStrings.Updated, " ", LexmarkStrings.ErrorCalendarViewNeedDelegatedPermissionsRequiresAdmin), profileId = viewModel.ProfileId });
        }
        #endregion
        
        #region "Helpers"
        private List<SelectListItem> GetApiServerKeys()
        {
            var result = new List<SelectListItem>();

            var s = _apiServerService.GetAll();

            if (s?.Data?.Count > 0)
            {
                s.Data.Sort((a, b) => a.UserName.CompareTo(b.UserName));

                foreach (ApiServer a in s.Data)
                    if (string.IsNullOrEmpty(a.ApiKey1) == false)
                        result.Add(new SelectListItem { Value = a.ApiKey1, Text = a.ApiKey1 });
            }

            return result;
        }

        private string GetFirstApiServerKeys()
        {
            if (_apiServerService == null) return string.Empty;
            var s = _apiServerService.GetAll();

            var query = s?.Data?.OrderBy(a => a.Id == 1).Select(a => a.ApiKey1) ?? new string[0];

            return query.FirstOrDefault();
        }
        /// <summary>
        /// The device's registration onto the copier: its name (none: kept), its serial number (the
        /// copier's when it has none) and the registration data with the client services URL (no
        /// administrator password kept).
        /// </summary>
        private Task<ValidateResult> SetCopierDeviceRegistrationInfo(EmbeddedCopier copier, string name, string clientServicesUrl, LexmarkRegInfo regInfo)
        {
            if (string.IsNullOrEmpty(name) == false)
                copier.Name = name;
            if (string.IsNullOrEmpty(copier.DeviceSerialNumber))
                copier.DeviceSerialNumber = regInfo.SerialNumber;
            // Only null keeps the device's URL, because ?? does not treat an empty string as
            // missing: an empty clientServicesUrl replaces the stored one.
            regInfo.ClientServicesUrl = clientServicesUrl ?? regInfo.ClientServicesUrl;
            regInfo.AdminPassword = null;
            copier.DeviceCustomData = Newtonsoft.Json.JsonConvert.SerializeObject(regInfo);
            // The result of copier.Validate is wrapped in a completed task, and nothing is
            // awaited.
            return Task.FromResult(copier.Validate());
        }

        /// <summary>
        /// The registration data dropped from the copier.
        /// </summary>
        private Task<ValidateResult> RemoveCopierDeviceRegistrationInfo(EmbeddedCopier copier, LexmarkRegInfo regInfo)
        {
            copier.DeviceCustomData = null;
            return Task.FromResult(new ValidateResult());
        }

        /// <summary>
        /// A copier found in the Lexmark cloud: its serial number and address, the account it is used
        /// with (a guest or the user given; none given: the administrator's) and its registration data.
        /// Extended relay agent mode stays off while other devices use it.
        /// </summary>
        private ValidateResult SetLexmarkDeviceInfo(ref EmbeddedCopier copier, string mfpSerialNumber, string mfpIpOrHost, string mfpUserId, string mfpPassword, bool mfpUserIsGuest, string mfpUserName, string mfpUserPassword, LexmarkRegInfo regInfo, int extendedRelayAgentCount, CustomerSettings customerSettings, out bool changed)
        {
            // changed is true when the serial number or the host differs; for example, the same
            // serial with a new host gives true. An empty mfpIpOrHost against a set host also
            // gives true, although the next line keeps the old host.
            changed = copier.DeviceSerialNumber != mfpSerialNumber || copier.CommunicationHost != mfpIpOrHost;
            copier.DeviceSerialNumber = mfpSerialNumber;
            copier.CommunicationHost = string.IsNullOrEmpty(mfpIpOrHost) ? copier.CommunicationHost : mfpIpOrHost;
            if (extendedRelayAgentCount > 0)
                copier.Features.ExtendedRelayAgentMode = false;
            var auth = copier.CommunicationUserAuthInfo;
            // A guest uses auth option None, and everything else uses Account.
            auth.AuthOption = mfpUserIsGuest ? CopierAuthOption.None : CopierAuthOption.Account;
            // For example, a non-guest with user name "scan" stores "scan" and mfpUserPassword,
            // while a guest or an empty user name stores mfpUserId and mfpPassword.
            auth.UserName = mfpUserIsGuest || string.IsNullOrEmpty(mfpUserName) ? mfpUserId : mfpUserName;
            auth.Password = mfpUserIsGuest || string.IsNullOrEmpty(mfpUserName) ? mfpPassword : mfpUserPassword;
            // A serial number already present in regInfo is kept; only a null one is filled from
            // the form.
            regInfo.SerialNumber = regInfo.SerialNumber ?? mfpSerialNumber;
            copier.DeviceCustomData = Newtonsoft.Json.JsonConvert.SerializeObject(regInfo);
            return copier.Validate();
        }

        /// <summary>
        /// The folder of the BrareTra application package for Lexmark devices (app setting
        /// LexmarkPackagePath, relative to the program's folder).
        /// </summary>
        private static string PackagePath()
        {
            // A null setting falls back to "LexmarkPackage" under BaseDirectory. An absolute
            // setting replaces the base, because Path.Combine keeps only the rooted part.
            // GetFullPath then resolves segments such as "..".
            return System.IO.Path.GetFullPath(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, System.Configuration.ConfigurationManager.AppSettings["LexmarkPackagePath"] ?? "LexmarkPackage"));
        }
        #endregion
    }
}
