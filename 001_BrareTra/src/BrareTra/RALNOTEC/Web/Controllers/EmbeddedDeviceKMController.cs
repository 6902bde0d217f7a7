/*
 * Sets up copiers as embedded devices. It creates the device record, registers and unregisters it
 * with the remote service, and reads back its configuration. Each POST action follows the same
 * path: build a KonicaEmbeddedCopier, run its Validate, confirm the device answers through
 * _konicaService.ValidateAsync, then make the follow-up call (InstallAsync, RegisterAsync or
 * UninstallAsync). Every failure is folded into that one validation result, which goes back as
 * JSON. Credentials come either from the posted view model or from the server-wide EmbeddedDevice
 * settings in GlobalStorage.SettingsCache, and the GET actions supply the partial views and option
 * lists those POSTs are posted from.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Mvc;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Embedded;
using BrareTra.RALNOTEC.EmbeddedCommunication;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Web.ViewModels.EmbeddedDeviceKM;
using BrareTra.Web.Infrastructure;

namespace BrareTra.RALNOTEC.Web.Controllers
{
    /// <summary>
    /// Every action, GET or POST, needs both the printer-management policy and the Suite license
    /// feature.
    /// </summary>
    [AuthorizeQUASATOSecurity(RequirePolicy = PAPolicies.CanManagePrinters, RequireFeature = PALicenseFeatures.Suite)]
    public class EmbeddedDeviceKMController : BaseController
    {
        
        /// <summary>
        /// Used only by CreateAsync to store the new copier; every device-side call goes through
        /// _konicaService.
        /// </summary>
        private readonly IEmbeddedService _embeddedService;
        private readonly IKonicaService _konicaService;

        
        /// <summary>
        /// The two injected services are the controller's only state, so actions share nothing
        /// between requests apart from the global settings cache.
        /// </summary>
        public EmbeddedDeviceKMController(IEmbeddedService embeddedService, IKonicaService konicaService)
        {
            _embeddedService = embeddedService;
            _konicaService = konicaService;
            
        }

        #region Create

        
        /// <summary>
        /// The copier is stored first; the device is contacted only after that store succeeds. A
        /// failed device step therefore leaves the stored record in place and only marks the
        /// returned result as failed.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<ActionResult> CreateAsync(BrareTra.RALNOTEC.Web.ViewModels.EmbeddedDeviceKM.CreateViewModel viewModel)
        {
            // Built from the form's contract, type and IP, and checked by Validate before anything
            // is stored.
            var copier = new KonicaEmbeddedCopier(viewModel.ContractID, viewModel.CopierType, viewModel.CopierIpAddress);
            var result = copier.Validate();
            // the copier is stored; the default login, when chosen, is set on its device
            if (result.Success)
            {
                result = _embeddedService.CreateEmbedded(copier);
                // Copied after the store call so that the configuration built further down carries
                // this device's id.
                viewModel.EmbeddedDeviceID = copier.DeviceId;
            }

            // Skipped when DefaultLogin is unchecked or an earlier step failed; the result from
            // validation or storing is then returned unchanged.
            if (result.Success && viewModel.DefaultLogin)
            {

                // Credentials come from the server-wide settings, not the form; only the copier IP
                // and the server host are taken from the view model.
                var regInfo = new KonicaRegInfo
                {
                    UserName = GlobalStorage.SettingsCache.ServerConfig.ConnectedSystems.EmbeddedDevice.UserName,
                    Password = GlobalStorage.SettingsCache.ServerConfig.ConnectedSystems.EmbeddedDevice.Password,
                    AdministratorPassword =
                        GlobalStorage.SettingsCache.ServerConfig.ConnectedSystems.EmbeddedDevice.AdminPassword,
                    IpAddress = viewModel.CopierIpAddress,
                    IUMKonicaServer = viewModel.KonicaServerIPOrHost
                };

                // The string this returns is later stored as the device's serial number.
                APIResult<string> regResult = await _konicaService.ValidateAsync(regInfo);

                // This check does not stop processing. A call that fails with a non-OK status gets
                // both this generic message and the NotFound message below.
                if (!regResult.Success)
                {
                    result.Messages.Add(new ValidationMessage()
                    {
                        Message = "The server encountered an issue. Please contact your administrator",
                        StackTrace = regResult.APIError.Message,
                        Type = ValidationMessageType.Error,
                        ErrorType = ValidationErrorType.None
                    });
                    result.Success = false;
                }

                // Any status other than OK ends the default-login step here, before the
                // configuration is built or installed.
                if (regResult.HttpStatusCode != System.Net.HttpStatusCode.OK)
                {
                    result.Success = false;
                    result.Messages.Add(new ValidationMessage()
                    {
                        Message = "There was an issue identifying the device",
                        StackTrace = regResult.APIError.ToString(),
                        Type = ValidationMessageType.Error,
                        ErrorType = ValidationErrorType.NotFound
                    });
                }

                else
                {
                    var response = regResult.Result;

                    // Satisfies is tested separately from the raw status code. When it fails, the
                    // response text is reported as "not logged in" and stored in StackTrace.
                    if (regResult.Satisfies(System.Net.HttpStatusCode.OK))
                    {


                        // The configuration reuses the server-wide credentials from regInfo and is
                        // always enabled, whatever the form says.
                        KonicaEmbeddedConfiguration config = new KonicaEmbeddedConfiguration();

                        config.Disabled = false;
                        config.UserName = regInfo.UserName;
                        config.Password = regInfo.Password;
                        config.AdministratorPassword = regInfo.AdministratorPassword;
                        config.SerialNumber = response;
                        // Notes get a fixed suffix. Notes "Lobby" give "Lobby" + newline +
                        // "Default Login set successfully."; empty or null notes give a string
                        // that starts with the newline.
                        config.Notes = String.Format("{0}{1}{2}", string.IsNullOrEmpty(viewModel.Notes) ? "" : viewModel.Notes, Environment.NewLine,
                            "Default Login set successfully.");
                        config.EmbeddedDeviceID = viewModel.EmbeddedDeviceID;

                        config.CopierType = viewModel.CopierType;
                        config.MFPHostOrIP = viewModel.CopierIpAddress;
                        config.IUMKonicaServer = viewModel.KonicaServerIPOrHost;



                        // Pushes the configuration to the device through the server named in
                        // IUMKonicaServer.
                        var konicaSuccess = await _konicaService.InstallAsync(config);

                        if (konicaSuccess.Success)
                        {
                            // Success is recorded in LogMessages, not in the Messages list that
                            // holds the errors.
                            result.LogMessages.Add(
                                String.Format("K-M Embedded configuration for {0} was successfully set. {1}",
                                    viewModel.CopierIpAddress, konicaSuccess.ToString()));
                        }

                        else
                        {
                            // An Unauthorized status gets a wording about credentials. Any other
                            // failure puts APIError.Message into the shown text, so APIError must
                            // be set whenever Success is false.
                            result.Success = false;
                            result.Messages.Add(new ValidationMessage()
                            {
                                Message = konicaSuccess.HttpStatusCode == System.Net.HttpStatusCode.Unauthorized
                                    ? "Default login is not set, correct credentials were not provided"
                                    : string.Format("Default login was not set: {0}", konicaSuccess.APIError.Message),
                                StackTrace = konicaSuccess.APIError.Message,
                                Type = ValidationMessageType.Error,
                                ErrorType = ValidationErrorType.None
                            });


                        }

                    }
                    else
                    {

                        result.Success = false;
                        result.Messages.Add(new ValidationMessage()
                        {
                            Message = "You were not logged in",
                            StackTrace = response,
                            Type = ValidationMessageType.Error,
                            ErrorType = ValidationErrorType.None
                        });

                    }
                }

            }


            // All outcomes, success or failure, leave through this one JSON response.
            return Json(result.ToJsonResult(HttpContext.Response, false), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Each Value packs a mode name and the copier type name separated by a comma, e.g.
        /// "ScanCenter,KonicaEmbedded"; the Text is what the user sees.
        /// </summary>
        private List<SelectListItem> GetCopierTypes()
        {
            return new List<SelectListItem>
            {
                new SelectListItem
                {
                    Text = "CopyPrint Release",
                    Value = "Release,"+PACopierType.KonicaEmbedded.ToString()
                },
                new SelectListItem
                {
                    Text = "ScanCenter",
                    Value = "ScanCenter,"+PACopierType.KonicaEmbedded.ToString()
                },
                new SelectListItem
                {
                    Text = "FaxCenter",
                    Value = "FaxCenter,"+PACopierType.KonicaEmbedded.ToString()
                },
                new SelectListItem
                {
                    Text = "CopyPrint Release & Scan Center",
                    Value = "ReleaseScanCenter,"+PACopierType.KonicaEmbedded.ToString()
                },
                new SelectListItem
                {
                    Text = "CopyPrint Release & Fax Center",
                    Value = "ReleaseFaxCenter,"+PACopierType.KonicaEmbedded.ToString()
                }
            };
        }

        /// <summary>
        /// Serves the mode list as JSON for the create form; the attribute limits it to Ajax or
        /// child-action requests.
        /// </summary>
        [HttpGet]
        [AjaxOrChildActionOnly]
        public ActionResult CreateOptions()
        {
            var result =  Json(GetCopierTypes(), JsonRequestBehavior.AllowGet);

            return result;
        }

        /// <summary>
        /// Renders the _Create partial with the posted model into an HTML string and returns it
        /// under the key innerHTMl, spelled as it stands.
        /// </summary>
        [HttpPost]
        [AjaxOrChildActionOnly]
        public ActionResult CreateOptions(BrareTra.RALNOTEC.Web.ViewModels.EmbeddedDeviceKM.CreateViewModel model)
        {
            var output = new
            {
                innerHTMl = this.RenderRazorViewToString("_Create", model)
            };

            return Json(output, JsonRequestBehavior.AllowGet);
        }

        #endregion

        #region Registration

        /// <summary>
        /// Pre-fills the registration form with the server-wide credentials, turning null or empty
        /// values into "". AlreadyRegistered always starts false.
        /// </summary>
        [HttpGet]
        public ActionResult Register(int id)
        {
            return PartialView("_Register",
                new BrareTra.RALNOTEC.Web.ViewModels.EmbeddedDeviceKM.RegisterViewModel
                {
                    Disabled = false, //KM can't be disabled
                    EmbeddedDeviceID = id,
                    AlreadyRegistered = false,
                    UserName = string.IsNullOrEmpty(GlobalStorage.SettingsCache.ServerConfig.ConnectedSystems.EmbeddedDevice.UserName) ? "" : GlobalStorage.SettingsCache.ServerConfig.ConnectedSystems.EmbeddedDevice.UserName,
                    Password = string.IsNullOrEmpty(GlobalStorage.SettingsCache.ServerConfig.ConnectedSystems.EmbeddedDevice.Password) ? "" : GlobalStorage.SettingsCache.ServerConfig.ConnectedSystems.EmbeddedDevice.Password,
                    AdminPassword = string.IsNullOrEmpty(GlobalStorage.SettingsCache.ServerConfig.ConnectedSystems.EmbeddedDevice.AdminPassword) ? "" : GlobalStorage.SettingsCache.ServerConfig.ConnectedSystems.EmbeddedDevice.AdminPassword
                }
                );
        }

        /// <summary>
        /// Three device calls run in order: ValidateAsync checks the device, RegisterAsync
        /// registers it, and InstallAsync stores the configuration. All of them use the credentials
        /// typed into the form.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<ActionResult> RegisterAsync(BrareTra.RALNOTEC.Web.ViewModels.EmbeddedDeviceKM.RegisterViewModel viewModel)
        {

            // Loaded by device id alone; the IP used in every call below is read from this copier,
            // not from the form.
            var copier = new KonicaEmbeddedCopier(viewModel.EmbeddedDeviceID);
            var result = copier.Validate();

            if (result.Success)
            {

                var regInfo = new KonicaRegInfo
                {
                    UserName = viewModel.UserName,
                    Password = viewModel.Password,
                    AdministratorPassword = viewModel.AdminPassword,
                    IpAddress = copier.CopierIPAddress,
                    IUMKonicaServer = viewModel.KonicaServerIPOrHost
                };

                // Unlike CreateAsync, only the status code is checked here; Success is not
                // examined on its own.
                APIResult<string> regResult = await _konicaService.ValidateAsync(regInfo);

                if (regResult.HttpStatusCode != System.Net.HttpStatusCode.OK)
                {
                    result.Success = false;
                    result.Messages.Add(new ValidationMessage()
                    {
                        Message = "There was an issue identifying the device",
                        StackTrace = regResult.APIError.ToString(),
                        Type = ValidationMessageType.Error,
                        ErrorType = ValidationErrorType.NotFound
                    });
                }
                else
                {
                    var response = regResult.Result;

                    // When OK but not Satisfies, nothing is registered and the response text is
                    // reported as "not logged in".
                    if (regResult.Satisfies(System.Net.HttpStatusCode.OK))
                    {

                        // Carries the same values as regInfo but is a separate instance passed to
                        // RegisterAsync.
                        var regInfo2 = new KonicaRegInfo
                        {
                            UserName = viewModel.UserName,
                            Password = viewModel.Password,
                            AdministratorPassword = viewModel.AdminPassword,
                            IpAddress = copier.CopierIPAddress,
                            IUMKonicaServer = viewModel.KonicaServerIPOrHost
                        };

                        APIResult<KonicaRegResult> result2 = await _konicaService.RegisterAsync(regInfo2);

                        // A non-OK registration returns at once, so InstallAsync is never called.
                        if (result2.HttpStatusCode != System.Net.HttpStatusCode.OK)
                        {
                            result.Success = false;
                            result.Messages.Add(new ValidationMessage()
                            {
                                Message = "There was an issue registering the device",
                                StackTrace = result2.APIError.ToString(),
                                Type = ValidationMessageType.Error,
                                ErrorType = ValidationErrorType.None
                            });
                            return Json(result.ToJsonResult(HttpContext.Response, false), JsonRequestBehavior.AllowGet);
                        }

                        // The serial number comes from the ValidateAsync response, not from the
                        // registration result.
                        KonicaEmbeddedConfiguration config = new KonicaEmbeddedConfiguration();

                        // Taken from the form, although Register always offers false.
                        config.Disabled = viewModel.Disabled;
                        config.UserName = regInfo.UserName;
                        config.Password = regInfo.Password;
                        config.AdministratorPassword = regInfo.AdministratorPassword;
                        config.SerialNumber = response;
                        // The notes end with the message from the registration result. A null
                        // viewModel.Notes formats as empty, so the text then starts with a
                        // newline.
                        config.Notes = String.Format("{0}{1}{2}", viewModel.Notes, Environment.NewLine, result2.Result.Message);
                        config.EmbeddedDeviceID = viewModel.EmbeddedDeviceID;
                        config.MFPHostOrIP = copier.CopierIPAddress;
                        config.IUMKonicaServer = viewModel.KonicaServerIPOrHost;

                        // The device id and host are taken from the stored copier; the form's
                        // copier type is not applied here, unlike in CreateAsync.
                        var konicaSuccess = await _konicaService.InstallAsync(config);

                        if (konicaSuccess.Success)
                        {
                            result.LogMessages.Add(
                                String.Format("K-M Embedded configuration for {0} was successfully set. {1}",
                                    copier.CopierIPAddress, konicaSuccess.ToString()));
                        }

                        else
                        {
                            // Same wording rules as in CreateAsync, but StackTrace holds
                            // APIError.ToString() instead of its Message.
                            result.Success = false;
                            result.Messages.Add(new ValidationMessage()
                            {
                                Message =
                                    konicaSuccess.HttpStatusCode == System.Net.HttpStatusCode.Unauthorized
                                        ? "Default login is not set, correct credentials were not provided"
                                        : string.Format("Default login was not set: {0}", konicaSuccess.APIError.Message),
                                StackTrace = konicaSuccess.APIError.ToString(),
                                Type = ValidationMessageType.Error,
                                ErrorType = ValidationErrorType.None
                            });
                        }
                    }
                    else
                    {

                        result.Success = false;
                        result.Messages.Add(new ValidationMessage()
                        {
                            Message = "You were not logged in",
                            StackTrace = response,
                            Type = ValidationMessageType.Error,
                            ErrorType = ValidationErrorType.None
                        });

                    }
                }
            }
            // Reached both on success and after validation, identification or install failures;
            // only a registration failure returned earlier.
            return Json(result.ToJsonResult(HttpContext.Response, false), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// The form gets only the device id; credentials are entered by the user.
        /// </summary>
        [HttpGet]
        
        public ActionResult Unregister(int id)
        {
            return PartialView("_Unregister", new RegisterViewModel { EmbeddedDeviceID = id });
        }

        /// <summary>
        /// Checks the device with the credentials from the form, then uninstalls with the
        /// server-wide credentials.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<ActionResult> UnRegisterAsync(BrareTra.RALNOTEC.Web.ViewModels.EmbeddedDeviceKM.RegisterViewModel viewModel)
        {



            var copier = new KonicaEmbeddedCopier(viewModel.EmbeddedDeviceID);
            var result = copier.Validate();

            if (result.Success)
            {

                var regInfo = new KonicaRegInfo
                {
                    UserName = viewModel.UserName,
                    Password = viewModel.Password,
                    AdministratorPassword = viewModel.AdminPassword,
                    IpAddress = copier.CopierIPAddress,
                    IUMKonicaServer = viewModel.KonicaServerIPOrHost
                };

                // A non-OK status returns at once with a NotFound message; the device is never
                // touched.
                var unregResult2 = await _konicaService.ValidateAsync(regInfo);

                if (unregResult2.HttpStatusCode != System.Net.HttpStatusCode.OK)
                {

                    result.Success = false;
                    result.Messages.Add(new ValidationMessage()
                    {
                        Message = "There was an issue identifying the device",
                        StackTrace = unregResult2.APIError.ToString(),
                        Type = ValidationMessageType.Error,
                        ErrorType = ValidationErrorType.NotFound
                    });
                    return Json(result.ToJsonResult(HttpContext.Response, false), JsonRequestBehavior.AllowGet);
                }
                var response = unregResult2.Result;

                if (unregResult2.Satisfies(System.Net.HttpStatusCode.OK))
                {

                    // Overwrites the same regInfo object after validation, so the uninstall call
                    // never sees the form's credentials.
                    regInfo.UserName = GlobalStorage.SettingsCache.ServerConfig.ConnectedSystems.EmbeddedDevice.UserName;
                    regInfo.Password = GlobalStorage.SettingsCache.ServerConfig.ConnectedSystems.EmbeddedDevice.Password;
                    regInfo.AdministratorPassword = GlobalStorage.SettingsCache.ServerConfig.ConnectedSystems.EmbeddedDevice.AdminPassword;

                    APIResult unregResult = await _konicaService.UninstallAsync(regInfo);

                    if (!unregResult.Success)
                    {
                        result.Success = false;
                        result.Messages.Add(new ValidationMessage()
                        {
                            Message = "There was an issue un-registering the device",
                            StackTrace = unregResult.APIError == null ? null : unregResult.APIError.ToString(),
                            Type = ValidationMessageType.Error,
                            ErrorType = ValidationErrorType.None
                        });
                        return Json(result.ToJsonResult(HttpContext.Response, false), JsonRequestBehavior.AllowGet);
                    }

                    // Marked as successful with an Information message, so the client sees a
                    // confirmation rather than only a status.
                    result.Success = true;
                    result.Messages.Add(new ValidationMessage
                    {
                        Message = "The device was successfully un-registered.",
                        Type = ValidationMessageType.Information
                    });
                }
                else
                {
                    // A device that reports no login still counts as success: nothing is
                    // uninstalled and the response text is returned as information.
                    result.Success = true;
                    result.Messages.Add(new ValidationMessage()
                    {
                        Message = "You were not logged in",
                        StackTrace = response,
                        Type = ValidationMessageType.Information,
                        ErrorType = ValidationErrorType.None
                    });

                }

            }

            return Json(result.ToJsonResult(HttpContext.Response, false), JsonRequestBehavior.AllowGet);
        }
        #endregion
        #region Configuration

        /// <summary>
        /// Read-only view of the device's configuration, returned as JSON to Ajax or child-action
        /// callers.
        /// </summary>
        [HttpGet]
        [AjaxOrChildActionOnly]
        public ActionResult CustomConfiguration(int id)
        {
            // Runs the async call on a pool thread and blocks on Result, so this action itself
            // stays synchronous.
            var info = Task.Run(() => _konicaService.GetConfigurationAsync(id, false)).Result;

            // A MessageResult error is turned into an "Installed = false" result; the APIError
            // remains set on the returned object.
            if (info.APIError != null && info.APIError.ErrorType == ErrorType.MessageResult)
            {
                info.Result = new KonicaEmbeddedInfo() { Installed = false };
            }

            // Serialized with the controller's settings model mapping, unlike the POST actions,
            // which serialize a validation result.
            return Json(info.ToJsonResult(this.GetSettingsModelMapping(), HttpContext.Response), JsonRequestBehavior.AllowGet);
        }
        #endregion
    }
}
