using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using System.Web.Mvc;

using AutoMapper;

using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.EmbeddedCommunication;
using BrareTra.RALNOTEC.Embedded;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Web.ViewModels.EmbeddedDeviceCommon;
using BrareTra.RALNOTEC.Web.ViewModels.EmbeddedDeviceXerox;
using BrareTra.Web.Infrastructure;

namespace BrareTra.RALNOTEC.Web.Controllers
{
    /// <summary>
    /// Controller for Embedded Printer  Features (Xerox Device)
    /// </summary>
    [AuthorizeQUASATOSecurity(RequirePolicy = PAPolicies.CanManagePrinters, RequireFeature = PALicenseFeatures.Suite)]
    public class EmbeddedDeviceXeroxController : BaseController
    {
        private readonly IEmbeddedService embeddedService;
        private readonly IXerowelveFen xerowelveFen;

        /// <summary>
        /// Constructor for <see cref="EmbeddedDeviceXeroxController"/>
        /// </summary>
        /// <param name="embeddedService">embedded data service</param>
        public EmbeddedDeviceXeroxController(IEmbeddedService embeddedService, IXerowelveFen xerowelveFen)
        {
            this.embeddedService = embeddedService;
            this.xerowelveFen = xerowelveFen;
        }

        /// <summary>
        /// Action to create Xerox device 
        /// </summary>
        /// <param name="viewModel"><see cref="CreateViewModel"/> containing parameters required to create Xerox device</param>
        /// <returns>updated <see cref="SettingsViewModel"/></returns>
        public async Task<ActionResult> CreateAsync(CreateViewModel viewModel)
        {
#if XEROX_OAUTH_REGISTRATION
            MFPAuthInfo authInfoForSig = null;
            ValidateResult validateResult = null;
            var translate = Request.Headers.GetValues(DataTranslationMiddlewareConstant.MIDDLEWARE_XHEADER_NAME);
            if (!string.IsNullOrWhiteSpace(viewModel.AdministratorPassword9))
            {
                if (viewModel.AdministratorPassword9.Length > 20)
                    viewModel.AdministratorPassword9 = viewModel.AdministratorPassword9.Substring(0, 20);

                if (!string.IsNullOrWhiteSpace(viewModel.AdministratorPassword9))//Password could be 20 characters of white space as per xerox's rule.
                    viewModel.AdministratorPassword9 = viewModel.AdministratorPassword9.Trim();
            }

            try
            {
                var embeddedCopier = new XeroxEmbeddedCopier(new XeroxDevice
                {
                    MFPIPAddressV4 = viewModel.IPAddress,
                    AuthAdminID = viewModel.AdministratorId,
                    AuthAdminIDPassword = viewModel.AdministratorPassword,
                    AuthAdminIDPasswordAlt = viewModel.AdministratorPassword9,
                    AuthOnDeviceMode = true,
                    AuthUserIDInApp = viewModel.AdministratorId,
                    AuthUserPasswordInApp = viewModel.AdministratorPassword,
                    MFDVendorID = viewModel.DeviceTypeId,
                    DevModelName = viewModel.DeviceModelName,
                    SerialNumber = viewModel.DeviceSerialNumber
                }, PIMode.Create);

                validateResult = embeddedCopier.Validate();

                if (validateResult.Severity == ValidationErrorType.None || validateResult.Severity == ValidationErrorType.Warning)
                {
                    try
                    {
                        authInfoForSig = await embeddedCopier.GetAccessTokenAndBuildMFPAuthInfoAsync();
                    }
                    catch (PIEmbeddedRequestException ex)
                    {
                        authInfoForSig = new MFPAuthInfo()
                        {
                            OAuthToken = Guid.NewGuid().ToString(),
                        };
                    }
                }

                
                if (validateResult.Severity == ValidationErrorType.None || validateResult.Severity == ValidationErrorType.Warning)
                {
                    if (translate != null && translate.Contains("None"))
                    {
                        var result = await embeddedCopier.StartRegistrationAsync(authInfoForSig);

                        if (result.ResultCode == HttpStatusCode.OK)
                        {
                            var returnObject = new
                            {
                                OAuthToken = authInfoForSig.OAuthToken
                            };
                            return Json(returnObject);
                        }

                        switch ((eOAuthCtrlErrorTablerecord)result.TransactionCode)
                        {
                            case eOAuthCtrlErrorTablerecord.OAUTH_CTRL_ERRORS_OK:
                                validateResult = new ValidateResult
                                {
                                    Severity = ValidationErrorType.None,
                                    Message = "Registration success"
                                };
                                break;
                            case eOAuthCtrlErrorTablerecord.OAUTH_CTRL_ERRORS_BAD_PATH_DATA:
                                validateResult = new ValidateResult
                                {
                                    Severity = ValidationErrorType.Error,
                                    Message = "Invalid administrator ID or password"
                                };
                                break;
                            case eOAuthCtrlErrorTablerecord.OAUTH_CTRL_ERRORS_INTERNAL_FAILURE:
                                validateResult = new ValidateResult
                                {
                                    Severity = ValidationErrorType.Error,
                                    Message = "Printer has internal error, please try reboot the printer and try again"
                                };
                                break;
                            default:
                                validateResult = new ValidateResult
                                {
                                    Severity = ValidationErrorType.Error,
                                    Message = "Unknown registration error, please try reboot the printer and try again"
                                };
                                break;
                        }
                    }
                }

               
                if (validateResult.Severity == ValidationErrorType.None || validateResult.Severity == ValidationErrorType.Warning)
                {
                    viewModel.OAuthToken = authInfoForSig.OAuthToken;

                    int deviceId = (await this.embeddedService.RegisterDeviceAsync(new DeviceDetails
                    {
                        AdminID = viewModel.AdministratorId,
                        Password = viewModel.AdministratorPassword,
                        Password9 = viewModel.AdministratorPassword9,
                        DeviceIPAddress = viewModel.IPAddress,
                        DeviceModelName = viewModel.DeviceModelName,
                        DeviceSerialNumber = viewModel.DeviceSerialNumber,
                        DeviceTypeID = viewModel.DeviceTypeId,
                        Token = viewModel.OAuthToken
                    }, supportsExtensibility: false)).Result;

                    validateResult = new ValidateResult
                    {
                        Severity = ValidationErrorType.None
                    };
                }
            }
            catch (PIBadRequestException)
            {
                validateResult = new ValidateResult
                {
                    Severity = ValidationErrorType.Error,
                    Message = Web.Resources.Strings.Embedded_CreateInvalidIpAddressFormat
                };
            }
            catch (PIUnauthorizedException)
            {
                validateResult = new ValidateResult
                {
                    Severity = ValidationErrorType.Error,
                    Message = Web.Resources.Strings.Embedded_CreateFailedAuthError
                };
            }
            catch
            {
                validateResult = new ValidateResult
                {
                    Severity = ValidationErrorType.Error,
                    Message = Web.Resources.Strings.Embedded_CreateGeneralError
                };
            }
            if (validateResult.Severity == ValidationErrorType.Warning)
            {
                var returnObject = new
                {
                    AllowOverride = true,
                    Message = validateResult.Message,
                    OAuthToken = viewModel.OAuthToken
                };
                return Json(returnObject);
            }
            else if (validateResult.Severity != ValidationErrorType.None)
            {
                var returnObject = new
                {
                    AllowOverride = false,
                    Message = validateResult.Message,
                    OAuthToken = viewModel.OAuthToken
                };
                return Json(returnObject);
            }
            else
            {
                var returnObject = new
                {
                    RedirectUrl = viewModel.Mode == DeviceOptionsMode.Edit ? Url.Action("Edit", "PrinterDetails", new { id = viewModel.PrinterId }) : Url.Action("Add", "PrinterDetails", new { id = viewModel.OrganizationId }),
                    OAuthToken = viewModel.OAuthToken
                };
                return Json(returnObject);
            }
#else
            // the device hands its serial number itself, through the Xerox server that manages it
            var embeddedCopier = new XeroxEmbeddedCopier { Type = PACopierType.XeroxEmbedded, Name = viewModel.Name, SerialNumber = viewModel.SerialNumber, Host = viewModel.MFPIPOrHost, ProfileId = viewModel.ProfileId };
            var validateResult = embeddedCopier.Validate();
            if (!ModelState.IsValid)
                return Json(new { success = false, message = string.Join(" ", ModelState.Values.SelectMany(v => v.Errors).Select(e => e.ErrorMessage)) });

            if (validateResult.Success)
            {
                var authInfo = new MFPAuthInfo { IPAddress = viewModel.MFPIPOrHost, AdminPassword = viewModel.MFPAdminPassword };
                var serialNumber = await ReadSerialNumberAsync(viewModel.XeroxServerIPOrHost, authInfo, validateResult);
                if (serialNumber != null)
                {
                    if (embeddedCopier.AutoSerialNumber)
                        embeddedCopier.SerialNumber = serialNumber.Data;

                    // a device registered already is refused before it is touched
                    if (embeddedService.GetEmbedded(embeddedCopier.Type, embeddedCopier.SerialNumber) != null)
                    {
                        validateResult.AddError(Embedded.Resources.Embedded.DuplicateCopier, "SerialNumber");
                    }
                    else
                    {
                        var result = await xerowelveFen.RegisterAsync(viewModel.XeroxServerIPOrHost, authInfo);
                        if (!result.Success)
                            AddRegistrationError(validateResult, result);
                        else
                        {
                            validateResult = this.embeddedService.CreateEmbedded(embeddedCopier);
                            if (validateResult.Success)
                                StoreDevice(embeddedCopier.DeviceId, viewModel.MFPIPOrHost, viewModel.XeroxServerIPOrHost, viewModel.MFPAdminPassword);
                        }
                    }
                }
            }

            return Json(new { success = validateResult.Success, message = validateResult.ToString() });
#endif
        }

        /// <summary>
        ///  GET handler for creating Xerox device 
        /// </summary>
        /// <returns>ActionResult containing <see cref="CreateViewModel"/> </returns>
        [AjaxOrChildActionOnly]
        [HttpGet]
        public ActionResult CreateOptions()
        {
            return PartialView("_Create", new CreateViewModel());
        }

        /// <summary>
        ///  Create device submission handler
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        [HttpPost]
        [AjaxOrChildActionOnly]
        public ActionResult CreateOptions(CreateViewModel model)
        {
            return PartialView("_Create", model);
        }

        /// <summary>
        /// Action to show customconfiguration modal if requested via ajax
        /// </summary>
        /// <param name="id">device id</param>
        /// <returns>ActionResult</returns>
        [AjaxOrChildActionOnly]
        [HttpGet]
        public ActionResult CustomConfiguration(int id)
        {
            var device = embeddedService.GetDevice(id);
            if (device != null)
            {
                int? orgId = device.OrganizationTreeUnitID;
                switch (device.MachineType)
                {
                    case PAEnums.MachineType.Xerox:
                        var embeddedCopier = new XeroxEmbeddedCopier(xerowelveFen.GetDevice(id, true));
                        var result = embeddedCopier.GetSettings<ConfigurationAttributes>().Result;
                        var vendorModel = new PrinterVendorXeroxSettings.EditViewModel
                        {
                            AllowAckAll = result.AllowAckAll,
                            CreateAuthRecordRequest = result.CreateAuthRecordRequest,
                            DeleteAuthRecordRequest = result.DeleteAuthRecordRequest,
                            DetectArgDataIncludeUserRequest = result.DetectArgDataIncludeUserRequest,
                            EnableAdminAuthControl = result.EnableAdminAuthControl,
                            EnableDetectArgDataIncludeUser = result.EnableDetectArgDataIncludeUser,
                            EnableDeviceAuthControl = result.EnableDeviceAuthControl,
                            EnableDeviceFunctionManagement = result.EnableDeviceFunctionManagement,
                            EnableEmailApprovalFeature = result.EnableEmailApprovalFeature,
                            EnableEmailFaxSendCreateReport = result.EnableEmailFaxSendCreateReport,
                            EnableETCUsageReport = result.EnableETCUsageReport,
                            EnableIhEventSubscription = result.EnableIhEventSubscription,
                            EnableImageOverWriteFileDeleteFeature = result.EnableImageOverWriteFileDeleteFeature,
                            EnableInterrupt = result.EnableInterrupt,
                            EnableJobLogOn = result.EnableJobLogOn,
                            EnableLocalAudit = result.EnableLocalAudit,
                            EnablePrinterAuthControl = result.EnablePrinterAuthControl,
                            EnableServerAudit = result.EnableServerAudit,
                            EnableServerLogin = result.EnableServerLogin,
                            EnableTimeoutSeconds = result.EnableTimeoutSeconds,
                            FileDeleteRequest = result.FileDeleteRequest,
                            JobLogFaxDataIncludeRequest = result.JobLogFaxDataIncludeRequest,
                            JobLogOnRequest = result.JobLogOnRequest,
                            JobLogScanDataIncludeRequest = result.JobLogScanDataIncludeRequest,
                            JobLogTransferEvent = result.JobLogTransferEvent,
                            JobLogTransferPreviousDateRequest = result.JobLogTransferPreviousDateRequest,
                            JobLogTransferUploadRequest = result.JobLogTransferUploadRequest,
                            JobLogTransferWithdraw = result.JobLogTransferWithdraw,
                            LocalAuditCustomEventTypesRequest = result.LocalAuditCustomEventTypesRequest,
                            LocalAuditJobStatusRequest = result.LocalAuditJobStatusRequest,
                            LocalAuditMachineStatusRequest = result.LocalAuditMachineStatusRequest,
                            LocalAuditPrintLogRequest = result.LocalAuditPrintLogRequest,
                            OrganizationTreeUnitID = orgId
                        };
                        return PartialView("_eCopierSettingsXeroxVendor", vendorModel);
                    default:
                        return PartialView("_eCopierSettingsVendor");
                }
                }

            return RedirectToLocal(Url.Action("Index", ControllerNames.ManagePrinters));
            }

        /// <summary>
        /// Register GET action
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        [HttpGet]
        public ActionResult Register(int id)
        {
#if XEROX_OAUTH_REGISTRATION
            return PartialView("_LoginModal", new LoginViewModel { DeviceID = id });
#else
            var device = XeroxEmbeddedDevice(id);
            if (device == null)
                return HttpNotFound();
            return PartialView("_LoginModal", new RegisterViewModel { DeviceId = id, MFPIPOrHost = device.Host });
#endif
        }

        /// <summary>
        /// Register POST action
        /// </summary>
        /// <param name="viewModel"></param>
        /// <returns></returns>
        [HttpPost]
        [AjaxOrChildActionOnly]
        [ValidateAntiForgeryToken]
        public async Task<ActionResult> RegisterAsync(RegisterViewModel viewModel)
        {
#if XEROX_OAUTH_REGISTRATION

            if (!string.IsNullOrWhiteSpace(viewModel.AdministratorPassword9))
            {
                if (viewModel.AdministratorPassword9.Length > 20)
                    viewModel.AdministratorPassword9 = viewModel.AdministratorPassword9.Substring(0, 20);

                if (!string.IsNullOrWhiteSpace(viewModel.AdministratorPassword9))//Password could be 20 characters of white space as per xerox's rule.
                    viewModel.AdministratorPassword9 = viewModel.AdministratorPassword9.Trim();
            }
            ValidateResult validateResult = null;
            var embeddedCopier = new XeroxEmbeddedCopier(new XeroxDevice
            {
                MFPDeviceId=viewModel.Id,
                MFPIPAddressV4 = viewModel.IPAddress,
                AuthAdminID = viewModel.AdministratorId,
                AuthAdminIDPassword = viewModel.AdministratorPassword,
                AuthAdminIDPasswordAlt = viewModel.AdministratorPassword9,
                OAuthAccessToken = viewModel.AccessToken,
                SerialNumber=viewModel.SerialNumber,
                DevModelName=viewModel.DeviceModel
            }, PIMode.Register);

            validateResult = embeddedCopier.Validate();

            if (validateResult.Severity == ValidationErrorType.None || validateResult.Severity == ValidationErrorType.Warning)
            {
                var translate = Request.Headers.GetValues(DataTranslationMiddlewareConstant.MIDDLEWARE_XHEADER_NAME);
                if (translate!=null && translate.Contains("None"))
                {
                    try
                    {
                        var result = await embeddedCopier.StartRegistrationAsync(new MFPAuthInfo
                        {
                            OAuthToken = viewModel.AccessToken
                        });

                        if (result.ResultCode == HttpStatusCode.OK)
                        {
                            validateResult = new ValidateResult
                            {
                                Severity = ValidationErrorType.None,
                                Message = "Registration success"
                            };
                        }
                        else
                        {
                            switch ((eOAuthCtrlErrorTablerecord)result.TransactionCode)
                            {
                                case eOAuthCtrlErrorTablerecord.OAUTH_CTRL_ERRORS_OK:
                                    validateResult = new ValidateResult
                                    {
                                        Severity = ValidationErrorType.None,
                                        Message = "Registration success"
                                    };
                                    break;
                                case eOAuthCtrlErrorTablerecord.OAUTH_CTRL_ERRORS_BAD_PATH_DATA:
                                    validateResult = new ValidateResult
                                    {
                                        Severity = ValidationErrorType.Error,
                                        Message = Web.Resources.Strings.Embedded_PrinterCredentialsInvalid
                                    };
                                    break;
                                case eOAuthCtrlErrorTablerecord.OAUTH_CTRL_ERRORS_INTERNAL_FAILURE:
                                    validateResult = new ValidateResult
                                    {
                                        Severity = ValidationErrorType.Error,
                                        Message = Web.Resources.Strings.Embedded_RegisterFailedAuthErrorRebootPrinter
                                    };
                                    break;
                                default:
                                    validateResult = new ValidateResult
                                    {
                                        Severity = ValidationErrorType.Error,
                                        Message = Web.Resources.Strings.Embedded_UnknownRegistrationFailureError
                                    };
                                    break;
                            }
                        }
                    }
                    catch (PIBadRequestException)
                    {
                        validateResult = new ValidateResult
                        {
                            Severity = ValidationErrorType.Error,
                            Message = Web.Resources.Strings.Embedded_GeneralPrinterValidationError
                        };
                    }
                    catch (PIUnauthorizedException)
                    {
                        validateResult = new ValidateResult
                        {
                            Severity = ValidationErrorType.Error,
                            Message = Web.Resources.Strings.Embedded_RegisterFailedAuthErrorRebootPrinter
                        };
                    }
                    catch
                    {
                        validateResult = new ValidateResult
                        {
                            Severity = ValidationErrorType.Error,
                            Message = Web.Resources.Strings.Embedded_GeneralPrinterValidationError
                        };
                    }
                }
            }

            if (validateResult.Severity == ValidationErrorType.None || validateResult.Severity == ValidationErrorType.Warning)
            {
                var registerResponse = await this.embeddedService.RegisterDeviceAsync(new DeviceDetails
                {
                    DeviceID = viewModel.Id,
                    AdminID = viewModel.AdministratorId,
                    Password = viewModel.AdministratorPassword,
                    Password9 = viewModel.AdministratorPassword9,
                    Token = viewModel.AccessToken
                });

                validateResult = new ValidateResult
                {
                    Severity = ValidationErrorType.None
                };
            }

            if (validateResult.Severity == ValidationErrorType.Warning)
            {
                return Json(new { AllowOverride = true, Message = validateResult.Message });
            }
            else if (validateResult.Severity != ValidationErrorType.None)
            {
                return Json(new { AllowOverride = false, Message = validateResult.Message });
            }
            else
            {
                return Json(new { RedirectUrl = Url.Action("Edit", "PrinterDetails", new { id = viewModel.Id }) });
            }
#else
            var device = XeroxEmbeddedDevice(viewModel.DeviceId);
            if (device == null)
                return HttpNotFound();
            if (!ModelState.IsValid)
                return Json(new { success = false, message = string.Join(" ", ModelState.Values.SelectMany(v => v.Errors).Select(e => e.ErrorMessage)) });

            // the device at the address is registered with its Xerox server again; the copier takes its
            // serial number and address unless another copier has that serial number
            var validateResult = device.Validate();
            var authInfo = new MFPAuthInfo { IPAddress = viewModel.MFPIPOrHost, AdminPassword = viewModel.MFPAdminPassword };
            var serialNumber = await ReadSerialNumberAsync(viewModel.XeroxServerIPOrHost, authInfo, validateResult);
            if (serialNumber != null)
            {
                var other = embeddedService.GetEmbedded(device.Type, serialNumber.Data);
                var result = other != null && other.DeviceId != device.DeviceId ? null : await xerowelveFen.RegisterAsync(viewModel.XeroxServerIPOrHost, authInfo);
                if (result == null)
                    validateResult.AddError(Embedded.Resources.Embedded.DuplicateCopier, "SerialNumber");
                else if (!result.Success)
                    AddRegistrationError(validateResult, result);
                else
                {
                    device.SerialNumber = serialNumber.Data;
                    device.Host = viewModel.MFPIPOrHost;
                    validateResult = embeddedService.UpdateEmbedded(device);
                    if (validateResult.Success)
                        StoreDevice(device.DeviceId, viewModel.MFPIPOrHost, viewModel.XeroxServerIPOrHost, viewModel.MFPAdminPassword);
                }
            }

            return Json(new { success = validateResult.Success, message = validateResult.Success ? "Registration success" : validateResult.ToString() });
#endif
        }

        /// <summary>
        /// The stored Xerox embedded device of the id; null for no device or one of another type.
        /// </summary>
        private EmbeddedCopier XeroxEmbeddedDevice(int id)
        {
            var device = embeddedService.GetEmbedded(id);
            return device == null || device.Type != PACopierType.XeroxEmbedded ? null : device;
        }

        /// <summary>
        /// The device's serial number read through its Xerox server; null, with the reason added to the
        /// validation result, when the administrator password is wrong or the device can't be read.
        /// </summary>
        private async Task<APIResult<string>> ReadSerialNumberAsync(string xeroxServer, MFPAuthInfo authInfo, ValidateResult validateResult)
        {
            var serialNumber = await xerowelveFen.GetSerialNumberAsync(xeroxServer, authInfo);
            if (serialNumber.HttpStatus == HttpStatusCode.Unauthorized)
                validateResult.AddError("Invalid administrator ID or password", "MFPAdminPassword");
            else if (!serialNumber.Success)
                validateResult.AddError(serialNumber.Message, "MFPIPOrHost");
            else
                return serialNumber;
            return null;
        }

        /// <summary>
        /// How the device is reached again (its configuration page reads its settings): its address, Xerox
        /// server and administrator password.
        /// </summary>
        private void StoreDevice(int deviceId, string mfpHostOrIP, string iumXeroxServer, string mfpAdminPassword)
        {
            embeddedService.UpdateConfiguration(deviceId, new XeroxEmbeddedConfiguration { MFPHostOrIP = mfpHostOrIP, IUMXeroxServer = iumXeroxServer, MFPAdminPassword = mfpAdminPassword });
        }

        /// <summary>
        /// Why the Xerox server refused to register the device.
        /// </summary>
        private static void AddRegistrationError(ValidateResult validateResult, APIResult<int> result)
        {
            validateResult.AddError(result.HttpStatus == HttpStatusCode.Unauthorized
                ? "Invalid administrator ID or password"
                : "Unknown registration error, please try reboot the printer and try again");
        }

        /// <summary>
        ///  Action to show Unregister modal if requested by ajax
        /// </summary>
        /// <param name="id">device id</param>
        /// <returns>ActionResult containing <see cref="LoginViewModel"/> for Unregister modal</returns>
        [HttpGet]
        public ActionResult Unregister(int id)
        {
#if XEROX_OAUTH_REGISTRATION
            return PartialView("_UnregisterModal", new LoginViewModel { DeviceID = id });
#else
            var device = XeroxEmbeddedDevice(id);
            if (device == null)
                return HttpNotFound();
            return PartialView("_UnregisterModal", new RegisterViewModel { DeviceId = id, MFPIPOrHost = device.Host, Unregistering = true });
#endif
        }

        /// <summary>
        /// UnRegister action
        /// </summary>
        /// <param name="viewModel"></param>
        /// <returns></returns>
        [HttpPost]
        [AjaxOrChildActionOnly]
        public async Task<ActionResult> UnRegisterAsync(RegisterViewModel viewModel)
        {
#if XEROX_OAUTH_REGISTRATION
            var device = this.xerowelveFen.GetDevice(viewModel.Id, true);

            if (device != null)
            {
                ValidateResult validateResult = null;
                var embeddedCopier = new XeroxEmbeddedCopier(new XeroxDevice
                {
                    AuthAdminID = viewModel.AdministratorId,
                    MFPIPAddressV4 = viewModel.IPAddress,
                    AuthAdminIDPassword = viewModel.AdministratorPassword,
                    AuthAdminIDPasswordAlt = viewModel.AdministratorPassword9,
                    AuthOnDeviceMode = true,
                    AuthUserIDInApp = viewModel.AdministratorId,
                    AuthUserPasswordInApp = viewModel.AdministratorPassword
                }, PIMode.Unregister);

                validateResult = embeddedCopier.Validate();
                MFPAuthInfo authInfoForSig = null;

                if (validateResult.Severity == ValidationErrorType.None || validateResult.Severity == ValidationErrorType.Warning)
                {
                    try
                    {
                        authInfoForSig = await embeddedCopier.GetAccessTokenAndBuildMFPAuthInfoAsync();
                    }
                    catch (PIEmbeddedRequestException ex)
                    {
                        authInfoForSig = new MFPAuthInfo()
                        {
                            OAuthToken = Guid.NewGuid().ToString(),
                            MFPIPAddressV4 = viewModel.IPAddress
                        };
                    }
                }
                if(validateResult.Severity == ValidationErrorType.None || validateResult.Severity == ValidationErrorType.Warning)
                {
                    embeddedCopier = new XeroxEmbeddedCopier(new XeroxDevice
                    {
                        MFPDeviceId = viewModel.Id,
                        MFPIPAddressV4 = viewModel.IPAddress,
                        AuthAdminID = viewModel.AdministratorId,
                        AuthAdminIDPassword = viewModel.AdministratorPassword,
                        AuthAdminIDPasswordAlt = viewModel.AdministratorPassword9,
                        OAuthAccessToken = viewModel.AccessToken,
                        SerialNumber = viewModel.SerialNumber,
                        DevModelName = viewModel.DashboardDeviceModel

                    }, PIMode.Unregister);
                    try
                    {
                        var result = await embeddedCopier.EndRegistrationAsync(new MFPAuthInfo
                        {
                            OAuthToken = viewModel.AccessToken
                        });

                        if (result.ResultCode != HttpStatusCode.OK)
                        {
                            switch ((eOAuthCtrlErrorTablerecord)result.TransactionCode)
                            {
                                case eOAuthCtrlErrorTablerecord.OAUTH_CTRL_ERRORS_OK:
                                    validateResult = new ValidateResult
                                    {
                                        Severity = ValidationErrorType.None,
                                        Message = "Unregistration success"
                                    };
                                    break;
                                case eOAuthCtrlErrorTablerecord.OAUTH_CTRL_ERRORS_BAD_PATH_DATA:
                                    validateResult = new ValidateResult
                                    {
                                        Severity = ValidationErrorType.Error,
                                        Message = Web.Resources.Strings.Embedded_PrinterCredentialsInvalid
                                    };
                                    break;
                                case eOAuthCtrlErrorTablerecord.OAUTH_CTRL_ERRORS_INTERNAL_FAILURE:
                                    validateResult = new ValidateResult
                                    {
                                        Severity = ValidationErrorType.Error,
                                        Message = Web.Resources.Strings.Embedded_InternalErrorRestartPrinter
                                    };
                                    break;
                                default:
                                    validateResult = new ValidateResult
                                    {
                                        Severity = ValidationErrorType.Error,
                                        Message = Web.Resources.Strings.Embedded_UnknownRegistrationFailureError
                                    };
                                    break;
                            }

                            return Json(new { AllowOverride = true, Message = "Failed to remove properly from program install tool, press continue to remove it from braretra anyway" });
                        }
                        else
                        {
                            validateResult = new ValidateResult
                            {
                                Severity = ValidationErrorType.None,
                                Message = "Unregistration success"
                            };
                        }
                    }
                    catch (PIBadRequestException)
                    {
                        return Json(new { AllowOverride = true, Message = "Failed to remove properly from program install tool, press continue to remove it from braretra anyway" });
                    }
                    catch
                    {
                        return Json(new { AllowOverride = true, Message = "Failed to remove properly from program install tool, press continue to remove it from braretra anyway" });
                    }
                }
                

                if (validateResult.Severity == ValidationErrorType.None || validateResult.Severity == ValidationErrorType.Warning)
                {
                    var registerResponse = await this.embeddedService.UnRegisterDeviceAsync(new DeviceDetails
                    {
                        AdminID = viewModel.AdministratorId,
                        Password = viewModel.AdministratorPassword,
                        Password9 = viewModel.AdministratorPassword9,
                        DeviceID = viewModel.Id,
                        Token = viewModel.AccessToken
                    });

                    validateResult = new ValidateResult
                    {
                        Severity = ValidationErrorType.None
                    };
                }

                if (validateResult.Severity == ValidationErrorType.Warning)
                {
                    return Json(new { AllowOverride = true, Message = validateResult.Message });
                }
                else if (validateResult.Severity != ValidationErrorType.None)
                {
                    return Json(new { AllowOverride = false, Message = validateResult.Message });
                }
                else
                {
                    return Json(new { RedirectUrl = Url.Action("Index", "ManagePrinters") });
                }
            }
            else
            {
                embeddedService.DeleteDevice(viewModel.Id);
                var embeddedCopier = new XeroxEmbeddedCopier(new XeroxDevice()
                {
                    AuthAdminID = viewModel.AdministratorId,
                    AuthAdminIDPassword = viewModel.AdministratorPassword,
                    AuthAdminIDPasswordAlt = viewModel.AdministratorPassword9,
                    OAuthAccessToken = viewModel.AccessToken,
                    MFPIPAddressV4 = viewModel.IPAddress,
                    MFPDeviceId=viewModel.Id,
                    SerialNumber = viewModel.SerialNumber,
                    DevModelName = viewModel.DashboardDeviceModel
                }, PIMode.Unregister);
                try
                {
                    await embeddedCopier.EndRegistrationAsync(new MFPAuthInfo
                    {
                        OAuthToken = viewModel.AccessToken
                    });
                }
                catch { }
                return Json(new { AllowOverride = false, Message = Web.Resources.Strings.Embedded_GeneralPrinterValidationError });
            }
#else
            var device = XeroxEmbeddedDevice(viewModel.DeviceId);
            if (device == null)
                return HttpNotFound();
            if (!ModelState.IsValid)
                return Json(new { success = false, message = string.Join(" ", ModelState.Values.SelectMany(v => v.Errors).Select(e => e.ErrorMessage)) });

            var result = await xerowelveFen.UnregisterAsync(viewModel.XeroxServerIPOrHost, new MFPAuthInfo { IPAddress = viewModel.MFPIPOrHost, AdminPassword = viewModel.MFPAdminPassword });
            if (!result.Success)
                return Json(new { success = false, AllowOverride = true, message = "Failed to remove properly from program install tool, delete it from the list to remove it from braretra anyway" });

            // unregistered from the device, so removed here too
            var validateResult = embeddedService.DeleteEmbedded(viewModel.DeviceId);
            return Json(new { success = validateResult.Success, message = validateResult.Success ? "Unregistration success" : validateResult.ToString() });
#endif
        }

#if XEROX_OAUTH_REGISTRATION
        private List<SelectListItem> GetFeatureItems()
        {
            var items = new List<SelectListItem>();

            EmbeddedCopier embeddedCopier = new EmbeddedCopier();

            var features = Enum.GetValues(typeof(eFeatureID)).Cast<eFeatureID>();
            foreach (var feature in features)
            {
                bool isSupported = false;
                if (Enum.IsDefined(typeof(eFeatureID), (int)feature))
                    isSupported = embeddedCopier.IsSupportedFeature(feature);

                if (Enum.IsDefined(typeof(AdminControlFeatureID), (int)feature))
                    isSupported = embeddedCopier.IsSupportedFeature(feature);

                if (isSupported)
                    items.Add(new SelectListItem { Text = feature.ToString(), Value = feature.ToString() });
            }
            return items;
        }
#endif
    }
}
