using System;
using System.Collections.Generic;
#if KONICA_DEFAULT_LOGIN
using System.Data.Entity;
#endif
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
    [AuthorizeQUASATOSecurity(RequirePolicy = PAPolicies.CanManagePrinters, RequireFeature = PALicenseFeatures.Suite)]
    public class EmbeddedDeviceKMController : BaseController
    {
        
        private readonly IEmbeddedService _embeddedService;
        private readonly IKonicaService _konicaService;

        
        public EmbeddedDeviceKMController(IEmbeddedService embeddedService, IKonicaService konicaService)
        {
            _embeddedService = embeddedService;
            _konicaService = konicaService;
            
        }

        #region Create

        
        public async Task<ActionResult> CreateAsync(BrareTra.RALNOTEC.Web.ViewModels.EmbeddedDeviceKM.CreateViewModel viewModel)
        {
#if KONICA_DEFAULT_LOGIN
            var copier = new KonicaEmbeddedCopier(viewModel.ContractID, viewModel.CopierType, viewModel.CopierIpAddress);
            var result = copier.Validate();

            if (result.Success && viewModel.DefaultLogin)
            {

                var regInfo = new KonicaRegInfo
                {
                    UserName = GlobalStorage.SettingsCache.ServerConfig.ConnectedSystems.EmbeddedDevice.UserName,
                    Password = GlobalStorage.SettingsCache.ServerConfig.ConnectedSystems.EmbeddedDevice.Password,
                    AdministratorPassword =
                        GlobalStorage.SettingsCache.ServerConfig.ConnectedSystems.EmbeddedDevice.AdminPassword,
                    IpAddress = viewModel.CopierIpAddress
                };

                APIResult<string> regResult = await _konicaService.ValidateAsync(regInfo);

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

                    if (regResult.Satisfies(System.Net.HttpStatusCode.OK))
                    {


                        KonicaEmbeddedConfiguration config = new KonicaEmbeddedConfiguration();

                        config.Disabled = false;
                        config.UserName = regInfo.UserName;
                        config.Password = regInfo.Password;
                        config.AdministratorPassword = regInfo.AdministratorPassword;
                        config.SerialNumber = response;
                        config.Notes = String.Format("{0}{1}{2}", string.IsNullOrEmpty(viewModel.Notes) ? "" : viewModel.Notes, Environment.NewLine,
                            "Default Login set successfully.");
                        config.EmbeddedDeviceID = viewModel.EmbeddedDeviceID;

                        config.CopierType = viewModel.CopierType;



                        var konicaSuccess = await _konicaService.InstallAsync(config);

                        if (konicaSuccess.Success)
                        {
                            result.LogMessages.Add(
                                String.Format("K-M Embedded configuration for {0} was successfully set. {1}",
                                    viewModel.CopierIpAddress, konicaSuccess.ToString()));
                        }

                        else
                        {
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


            return Json(result.ToJsonResult(HttpContext.Response, false), JsonRequestBehavior.AllowGet);
#else
            // (004's KonicaEmbeddedCopier names a configuration of another version; its serial number comes from the device)
            var copier = new EmbeddedCopier(PACopierType.KonicaEmbedded) { Name = viewModel.Name, Host = viewModel.MFPIPOrHost, ProfileId = viewModel.ProfileId };
            var result = copier.Validate();
            if (!ModelState.IsValid)
                return Json(new { success = false, message = string.Join(" ", ModelState.Values.SelectMany(v => v.Errors).Select(e => e.ErrorMessage)) }, JsonRequestBehavior.AllowGet);

            if (result.Success)
            {
                var regInfo = new KonicaRegInfo
                {
                    IPAddress = viewModel.MFPIPOrHost,
                    AdminPassword = viewModel.MFPAdminPassword,
                    CheckExistingAuth = viewModel.AuthWarning
                };

                // the device's serial number, through the Konica server
                APIResult<string> regResult = await _konicaService.GetSerialNumberAsync(viewModel.KonicaServerIPOrHost, regInfo);

                if (regResult.HttpStatus != System.Net.HttpStatusCode.OK)
                {
                    result.AddError("There was an issue identifying the device: " + regResult.Message, "MFPIPOrHost");
                }
                else
                {
                    copier.SerialNumber = regResult.Data;

                    // a device registered already is refused before it is touched
                    if (_embeddedService.GetEmbedded(copier.Type, copier.SerialNumber) != null)
                    {
                        result.AddError(Embedded.Resources.Embedded.DuplicateCopier, "SerialNumber");
                    }
                    else
                    {
                        var konicaSuccess = await _konicaService.RegisterAsync(viewModel.KonicaServerIPOrHost, regInfo);

                        if (!konicaSuccess.Success)
                            result.AddError(konicaSuccess.HttpStatus == System.Net.HttpStatusCode.Unauthorized
                                ? "Default login is not set, correct credentials were not provided"
                                : string.Format("Default login was not set: {0}", konicaSuccess.Message));
                        else if (konicaSuccess.Data.Result == KonicaRegResultType.AuthPresent)
                            result.AddError("Authentication is already set on the device; register without the warning to replace it", "AuthWarning", ValidationErrorType.Warning);
                        else
                        {
                            result = _embeddedService.CreateEmbedded(copier);
                            if (result.Success)
                                StoreConfiguration(copier.DeviceId, viewModel.MFPIPOrHost, viewModel.KonicaServerIPOrHost, konicaSuccess.Data.AppNumber);
                        }
                    }
                }
            }

            return Json(new { success = result.Success, message = result.ToString() }, JsonRequestBehavior.AllowGet);
#endif
        }

#if KONICA_DEFAULT_LOGIN
        private List<SelectListItem> GetCopierTypes()
        {
            return new List<SelectListItem>
            {
                new SelectListItem
                {
                    Text = "CopyPrint Release",
                    Value = "Release,"+PACopierType.Konica.ToString()
                },
                new SelectListItem
                {
                    Text = "ScanCenter",
                    Value = "ScanCenter,"+PACopierType.Konica.ToString()
                },
                new SelectListItem
                {
                    Text = "FaxCenter",
                    Value = "FaxCenter,"+PACopierType.Konica.ToString()
                },
                new SelectListItem
                {
                    Text = "CopyPrint Release & Scan Center",
                    Value = "ReleaseScanCenter,"+PACopierType.Konica.ToString()
                },
                new SelectListItem
                {
                    Text = "CopyPrint Release & Fax Center",
                    Value = "ReleaseFaxCenter,"+PACopierType.Konica.ToString()
                }
            };
        }
#endif

        [HttpGet]
        [AjaxOrChildActionOnly]
        public ActionResult CreateOptions()
        {
#if KONICA_DEFAULT_LOGIN
            var result =  Json(GetCopierTypes(), JsonRequestBehavior.AllowGet);

            return result;
#else
            return PartialView("_Create", new BrareTra.RALNOTEC.Web.ViewModels.EmbeddedDeviceKM.CreateViewModel { Type = PACopierType.KonicaEmbedded });
#endif
        }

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

        [HttpGet]
        public ActionResult Register(int id)
        {
#if KONICA_DEFAULT_LOGIN
            return PartialView("~/areas/viewModels/EmbeddedDeviceKM/Register.cshtml",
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
#else
            var copier = _embeddedService.GetEmbedded(id);
            if (copier == null || copier.Type != PACopierType.KonicaEmbedded)
                return HttpNotFound();
            return PartialView("_Register", new RegisterViewModel { DeviceId = id, MFPIPOrHost = copier.Host, Unregistering = false });
#endif
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<ActionResult> RegisterAsync(BrareTra.RALNOTEC.Web.ViewModels.EmbeddedDeviceKM.RegisterViewModel viewModel)
        {
#if KONICA_DEFAULT_LOGIN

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
                };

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

                    if (regResult.Satisfies(System.Net.HttpStatusCode.OK))
                    {

                        var regInfo2 = new KonicaRegInfo
                        {
                            UserName = viewModel.UserName,
                            Password = viewModel.Password,
                            AdministratorPassword = viewModel.AdminPassword,
                            IpAddress = copier.CopierIPAddress
                        };

                        APIResult<KonicaRegResult> result2 = await _konicaService.RegisterAsync(regInfo2);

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

                        KonicaEmbeddedConfiguration config = new KonicaEmbeddedConfiguration();

                        config.Disabled = viewModel.Disabled;
                        config.UserName = regInfo.UserName;
                        config.Password = regInfo.Password;
                        config.AdministratorPassword = regInfo.AdministratorPassword;
                        config.SerialNumber = response;
                        config.Notes = String.Format("{0}{1}{2}", viewModel.Notes, Environment.NewLine, result2.Result.Message);
                        config.EmbeddedDeviceID = viewModel.EmbeddedDeviceID;

                        var konicaSuccess = await _konicaService.InstallAsync(config);

                        if (konicaSuccess.Success)
                        {
                            result.LogMessages.Add(
                                String.Format("K-M Embedded configuration for {0} was successfully set. {1}",
                                    copier.CopierIPAddress, konicaSuccess.ToString()));
                        }

                        else
                        {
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
            return Json(result.ToJsonResult(HttpContext.Response, false), JsonRequestBehavior.AllowGet);
#else
            var copier = _embeddedService.GetEmbedded(viewModel.DeviceId);
            if (copier == null || copier.Type != PACopierType.KonicaEmbedded)
                return HttpNotFound();
            var result = copier.Validate();
            if (!ModelState.IsValid)
                return Json(new { success = false, message = string.Join(" ", ModelState.Values.SelectMany(v => v.Errors).Select(e => e.ErrorMessage)) }, JsonRequestBehavior.AllowGet);

            if (result.Success)
            {
                var regInfo = new KonicaRegInfo
                {
                    IPAddress = viewModel.MFPIPOrHost,
                    AdminPassword = viewModel.MFPAdminPassword,
                    CheckExistingAuth = viewModel.AuthWarning
                };

                APIResult<string> regResult = await _konicaService.GetSerialNumberAsync(viewModel.KonicaServerIPOrHost, regInfo);

                if (regResult.HttpStatus != System.Net.HttpStatusCode.OK)
                {
                    result.AddError("There was an issue identifying the device: " + regResult.Message, "MFPIPOrHost");
                }
                else
                {
                    // the copier takes the serial number of the device at that address; another copier's is refused first
                    var response = regResult.Data;
                    var other = _embeddedService.GetEmbedded(copier.Type, response);
                    if (other != null && other.DeviceId != copier.DeviceId)
                    {
                        result.AddError(Embedded.Resources.Embedded.DuplicateCopier, "SerialNumber");
                    }
                    else
                    {
                        APIResult<KonicaRegResult> result2 = await _konicaService.RegisterAsync(viewModel.KonicaServerIPOrHost, regInfo);

                        if (!result2.Success)
                            result.AddError("There was an issue registering the device: " + result2.Message);
                        else if (result2.Data.Result == KonicaRegResultType.AuthPresent)
                            result.AddError("Authentication is already set on the device; register without the warning to replace it", "AuthWarning", ValidationErrorType.Warning);
                        else
                        {
                            copier.SerialNumber = response;
                            copier.Host = viewModel.MFPIPOrHost;
                            result = _embeddedService.UpdateEmbedded(copier);
                            if (result.Success)
                                StoreConfiguration(copier.DeviceId, viewModel.MFPIPOrHost, viewModel.KonicaServerIPOrHost, result2.Data.AppNumber);
                        }
                    }
                }
            }

            return Json(new { success = result.Success, message = result.ToString() }, JsonRequestBehavior.AllowGet);
#endif
        }

        [HttpGet]
        
        public ActionResult Unregister(int id)
        {
#if KONICA_DEFAULT_LOGIN
            return PartialView("~/areas/viewModels/EmbeddedDeviceKM/Unregister.cshtml", new RegisterViewModel { EmbeddedDeviceID = id });
#else
            var copier = _embeddedService.GetEmbedded(id);
            if (copier == null || copier.Type != PACopierType.KonicaEmbedded)
                return HttpNotFound();
            return PartialView("_Unregister", new RegisterViewModel { DeviceId = id, MFPIPOrHost = copier.Host });
#endif
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<ActionResult> UnRegisterAsync(BrareTra.RALNOTEC.Web.ViewModels.EmbeddedDeviceKM.RegisterViewModel viewModel)
        {


#if KONICA_DEFAULT_LOGIN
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
                };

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

                    regInfo.UserName = GlobalStorage.SettingsCache.ServerConfig.ConnectedSystems.EmbeddedDevice.UserName;
                    regInfo.Password = GlobalStorage.SettingsCache.ServerConfig.ConnectedSystems.EmbeddedDevice.Password;
                    regInfo.AdministratorPassword = GlobalStorage.SettingsCache.ServerConfig.ConnectedSystems.EmbeddedDevice.AdminPassword;

                    APIResult unregResult = await _konicaService.UninstallAsync(regInfo);

                    result.Success = true;
                    result.Messages.Add(new ValidationMessage
                    {
                        Message = "The device was successfully un-registered.",
                        Type = ValidationMessageType.Information
                    });
                }
                else
                {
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
#else
            var copier = _embeddedService.GetEmbedded(viewModel.DeviceId);
            if (copier == null || copier.Type != PACopierType.KonicaEmbedded)
                return HttpNotFound();
            var result = copier.Validate();
            if (!ModelState.IsValid)
                return Json(new { success = false, message = string.Join(" ", ModelState.Values.SelectMany(v => v.Errors).Select(e => e.ErrorMessage)) }, JsonRequestBehavior.AllowGet);

            if (result.Success)
            {
                var regInfo = new KonicaRegInfo
                {
                    IPAddress = viewModel.MFPIPOrHost,
                    AdminPassword = viewModel.MFPAdminPassword
                };

                var unregResult2 = await _konicaService.GetSerialNumberAsync(viewModel.KonicaServerIPOrHost, regInfo);

                if (unregResult2.HttpStatus != System.Net.HttpStatusCode.OK)
                {
                    result.AddError("There was an issue identifying the device: " + unregResult2.Message, "MFPIPOrHost");
                    return Json(new { success = false, message = result.ToString() }, JsonRequestBehavior.AllowGet);
                }

                // the authentication is removed from the device; the copier stays registered here
                APIResult unregResult = await _konicaService.UnregisterAsync(viewModel.KonicaServerIPOrHost, regInfo);
            }

            return Json(new { success = result.Success, message = result.Success ? "The device was successfully un-registered." : result.ToString() }, JsonRequestBehavior.AllowGet);
#endif
        }

        /// <summary>
        /// The address and Konica server a device was registered through, and the app number installed on it.
        /// </summary>
        private void StoreConfiguration(int deviceId, string mfpHostOrIP, string iumKonicaServer, int appNumber)
        {
            _embeddedService.UpdateConfiguration(deviceId, new KonicaEmbeddedConfiguration { MFPHostOrIP = mfpHostOrIP, IUMKonicaServer = iumKonicaServer, AppNumber = appNumber });
        }
        #endregion

        #region Configuration

        [HttpGet]
        [AjaxOrChildActionOnly]
        public ActionResult CustomConfiguration(int id)
        {
            var info = Task.Run(() => _konicaService.GetConfigurationAsync(id, false)).Result;

            if (info.APIError != null && info.APIError.ErrorType == ErrorType.MessageResult)
            {
                info.Result = new KonicaEmbeddedInfo() { Installed = false };
            }

            return Json(info.ToJsonResult(this.GetSettingsModelMapping(), HttpContext.Response), JsonRequestBehavior.AllowGet);
        }
        #endregion
    }
}
