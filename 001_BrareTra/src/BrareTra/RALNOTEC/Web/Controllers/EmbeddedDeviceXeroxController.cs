/*
 * Handles the web side of pairing a Xerox multifunction printer with the application: adding a new
 * device, registering or unregistering an existing one, and showing the device's own
 * configuration. Each write action builds a XeroxEmbeddedCopier from the posted credentials and IP
 * address and runs its Validate check. It may then talk to the printer, and only after that
 * records the change through IEmbeddedService. Results go back to the browser as JSON in one of
 * three shapes: a message the user may override, a message that blocks, or a redirect URL. The
 * header named by DataTranslationMiddlewareConstant.MIDDLEWARE_XHEADER_NAME decides whether the
 * create and register actions contact the printer at all.
 */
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
        /// <summary>
        /// Stored device records: used to look up a device and to register, unregister or delete
        /// it, always after the printer side has been handled in the same action.
        /// </summary>
        private readonly IEmbeddedService embeddedService;
        /// <summary>
        /// Supplies the full XeroxDevice records that XeroxEmbeddedCopier needs. It is used to read
        /// a device's settings and to decide which unregistration path runs.
        /// </summary>
        private readonly IXeroxService xeroxService;

        /// <summary>
        /// Constructor for <see cref="EmbeddedDeviceXeroxController"/>
        /// </summary>
        /// <param name="embeddedService">embedded data service</param>
        public EmbeddedDeviceXeroxController(IEmbeddedService embeddedService, IXeroxService xeroxService)
        {
            // Both services are stored as given and are only read afterwards, so every action uses
            // the instances passed in here.
            this.embeddedService = embeddedService;
            this.xeroxService = xeroxService;
        }

        /// <summary>
        /// Action to create Xerox device 
        /// </summary>
        /// <param name="viewModel"><see cref="CreateViewModel"/> containing parameters required to create Xerox device</param>
        /// <returns>updated <see cref="SettingsViewModel"/></returns>
        public async Task<ActionResult> CreateAsync(CreateViewModel viewModel)
        {
            // Both stay null until filled below. authInfoForSig is only set when validation
            // passes, and only the code on that same path reads it.
            MFPAuthInfo authInfoForSig = null;
            ValidateResult validateResult = null;
            // The header values are read once, up front. GetValues yields null when the header is
            // absent, and the check before StartRegistrationAsync allows for that.
            var translate = Request.Headers.GetValues(DataTranslationMiddlewareConstant.MIDDLEWARE_XHEADER_NAME);
            // Trims the alternate password to at most 20 characters, then removes surrounding
            // white space. For example, 2 spaces + 18 letters + 4 spaces is 24 characters,
            // Substring keeps 2 spaces + 18 letters, and Trim leaves the 18 letters. An empty or
            // all-white-space value is left exactly as posted.
            if (!string.IsNullOrWhiteSpace(viewModel.AdministratorPassword9))
            {
                // Only the first 20 characters are kept, before any trimming happens.
                if (viewModel.AdministratorPassword9.Length > 20)
                    viewModel.AdministratorPassword9 = viewModel.AdministratorPassword9.Substring(0, 20);

                if (!string.IsNullOrWhiteSpace(viewModel.AdministratorPassword9))//Password could be 20 characters of white space as per xerox's rule.
                    viewModel.AdministratorPassword9 = viewModel.AdministratorPassword9.Trim();
            }

            // Every step from building the copier to saving the device runs inside this try. An
            // exception from any of them, including RegisterDeviceAsync, ends in one of the error
            // messages below instead of escaping the action.
            try
            {
                // PIMode.Create, with the in-app user set to the administrator credentials,
                // prepares the copier for a first-time add. No MFPDeviceId is given because no
                // stored record exists yet.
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

                // Validate decides whether anything else runs. None and Warning let the flow
                // continue; any other severity skips straight to the error response at the end.
                validateResult = embeddedCopier.Validate();

                // A token is requested only after a passing validation.
                if (validateResult.Severity == ValidationErrorType.None || validateResult.Severity == ValidationErrorType.Warning)
                {
                    try
                    {
                        // The token obtained here is sent with StartRegistrationAsync. On success
                        // it also becomes the stored Token and is part of the response.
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

                
                // Tests the severity again, because only a passing validation may reach the
                // printer. The printer is contacted only when the header exists and one of its
                // values is exactly None; otherwise the flow goes straight to saving the device.
                if (validateResult.Severity == ValidationErrorType.None || validateResult.Severity == ValidationErrorType.Warning)
                {
                    if (translate != null && translate.Contains("None"))
                    {
                        // A 200 reply ends the action here with only the token, so
                        // RegisterDeviceAsync below is not reached on this path.
                        var result = await embeddedCopier.StartRegistrationAsync(authInfoForSig);

                        if (result.ResultCode == HttpStatusCode.OK)
                        {
                            var returnObject = new
                            {
                                OAuthToken = authInfoForSig.OAuthToken
                            };
                            return Json(returnObject);
                        }

                        // For any other HTTP status, the device's transaction code picks the
                        // outcome. OAUTH_CTRL_ERRORS_OK still counts as success and lets the
                        // device be saved; every other code sets Error and blocks saving. Codes
                        // not listed fall to the unknown-error text.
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

               
                // Reached with None or Warning either straight from Validate or through the
                // OAUTH_CTRL_ERRORS_OK case. On both routes authInfoForSig was set above, so its
                // token can be copied into the model.
                if (validateResult.Severity == ValidationErrorType.None || validateResult.Severity == ValidationErrorType.Warning)
                {
                    viewModel.OAuthToken = authInfoForSig.OAuthToken;

                    // Devices added through this action are saved with supportsExtensibility
                    // false, together with both passwords and the token.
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

                    // Replacing the result with a bare None drops any warning text from Validate,
                    // so a successful save always ends in the redirect response.
                    validateResult = new ValidateResult
                    {
                        Severity = ValidationErrorType.None
                    };
                }
            }
            catch (PIBadRequestException)
            {
                // A bad request is reported as an IP address format problem, an unauthorized reply
                // as a failed login, and any other exception as a general creation error. All
                // three block, with AllowOverride false.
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
            // The response shape tells the page what to do next. Warning lets the user confirm and
            // resubmit, any other non-None severity shows a blocking message, and None sends a
            // redirect. OAuthToken goes out in every shape; when no token was obtained it holds
            // whatever value was posted.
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
                // In Edit mode the user returns to the printer's own page by PrinterId; otherwise
                // to the add page of the organization. For example, Mode Add with OrganizationId 7
                // builds the PrinterDetails Add URL with id 7.
                var returnObject = new
                {
                    RedirectUrl = viewModel.Mode == DeviceOptionsMode.Edit ? Url.Action("Edit", "PrinterDetails", new { id = viewModel.PrinterId }) : Url.Action("Add", "PrinterDetails", new { id = viewModel.OrganizationId }),
                    OAuthToken = viewModel.OAuthToken
                };
                return Json(returnObject);
            }
        }

        /// <summary>
        ///  GET handler for creating Xerox device 
        /// </summary>
        /// <returns>ActionResult containing <see cref="CreateViewModel"/> </returns>
        [AjaxOrChildActionOnly]
        [HttpGet]
        public ActionResult CreateOptions()
        {
            // Starts the create form with an empty CreateViewModel.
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
            // Re-renders the same partial with the posted values, so the form keeps what the user
            // typed. Nothing is validated or saved here.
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
            // An unknown id skips the switch and ends in the redirect at the end of the method.
            var device = embeddedService.GetDevice(id);
            if (device != null)
            {
                // Copied into the view model so the settings form carries the device's
                // organization unit.
                int? orgId = device.OrganizationTreeUnitID;
                switch (device.MachineType)
                {
                    case PAEnums.MachineType.Xerox:
                        // The Xerox record is loaded separately from xeroxService because the
                        // copier needs the full XeroxDevice, not the generic device returned
                        // above.
                        var embeddedCopier = new XeroxEmbeddedCopier(xeroxService.GetDevice(id, true));
                        // Reading Result blocks the request until the printer has returned its
                        // ConfigurationAttributes. A failure of the task surfaces here as an
                        // AggregateException.
                        var result = embeddedCopier.GetSettings<ConfigurationAttributes>().Result;
                        // Each setting is copied one to one. A new attribute must be added both
                        // here and to EditViewModel before it can appear in the form.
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
                        // Any other machine type gets the generic settings partial, with no model.
                        return PartialView("_eCopierSettingsVendor");
                }
                }

            // Reached only when no device exists for the id.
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
            // Opens the login modal for printer credentials. DeviceID carries the id into the
            // following RegisterAsync post.
            return PartialView("_LoginModal", new LoginViewModel { DeviceID = id });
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

            // Applies the same 20-character cut and trim as CreateAsync, so both actions send and
            // store the alternate password in one form.
            if (!string.IsNullOrWhiteSpace(viewModel.AdministratorPassword9))
            {
                if (viewModel.AdministratorPassword9.Length > 20)
                    viewModel.AdministratorPassword9 = viewModel.AdministratorPassword9.Substring(0, 20);

                if (!string.IsNullOrWhiteSpace(viewModel.AdministratorPassword9))//Password could be 20 characters of white space as per xerox's rule.
                    viewModel.AdministratorPassword9 = viewModel.AdministratorPassword9.Trim();
            }
            ValidateResult validateResult = null;
            // Unlike create, the copier gets the existing MFPDeviceId, the posted access token and
            // PIMode.Register. No new token is requested.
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

            // Only None or Warning from Validate lets the printer be contacted or the device be
            // saved. Any other severity is returned as a blocking message.
            validateResult = embeddedCopier.Validate();

            if (validateResult.Severity == ValidationErrorType.None || validateResult.Severity == ValidationErrorType.Warning)
            {
                // As in CreateAsync, the printer is contacted only when one of the header values
                // is exactly None. Without it, the action goes straight to saving.
                var translate = Request.Headers.GetValues(DataTranslationMiddlewareConstant.MIDDLEWARE_XHEADER_NAME);
                if (translate!=null && translate.Contains("None"))
                {
                    try
                    {
                        // The access token posted with the form is reused as the OAuth token sent
                        // to the printer.
                        var result = await embeddedCopier.StartRegistrationAsync(new MFPAuthInfo
                        {
                            OAuthToken = viewModel.AccessToken
                        });

                        // A 200 reply counts as success. Otherwise the transaction code is mapped
                        // to a resource message; OAUTH_CTRL_ERRORS_OK is also treated as success,
                        // and any code not listed gets the unknown-failure text.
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
                        // Only the printer call sits in this try. Bad request and any other
                        // exception both give the general validation message, while an
                        // unauthorized reply gives the reboot-printer message.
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

            // Unlike CreateAsync, the save below is outside any try, so a failure in
            // RegisterDeviceAsync is not turned into a JSON message by this action.
            if (validateResult.Severity == ValidationErrorType.None || validateResult.Severity == ValidationErrorType.Warning)
            {
                // DeviceID ties the credentials and token to the existing record.
                var registerResponse = await this.embeddedService.RegisterDeviceAsync(new DeviceDetails
                {
                    DeviceID = viewModel.Id,
                    AdminID = viewModel.AdministratorId,
                    Password = viewModel.AdministratorPassword,
                    Password9 = viewModel.AdministratorPassword9,
                    Token = viewModel.AccessToken
                });

                // Resetting to None discards any warning, so a saved device always leads to the
                // redirect.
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
                // On success the user is sent to the device's edit page, by its id.
                return Json(new { RedirectUrl = Url.Action("Edit", "PrinterDetails", new { id = viewModel.Id }) });
            }
        }

        /// <summary>
        ///  Action to show Unregister modal if requested by ajax
        /// </summary>
        /// <param name="id">device id</param>
        /// <returns>ActionResult containing <see cref="LoginViewModel"/> for Unregister modal</returns>
        [HttpGet]
        public ActionResult Unregister(int id)
        {
            // Opens the unregister modal and seeds DeviceID for the following UnRegisterAsync
            // post.
            return PartialView("_UnregisterModal", new LoginViewModel { DeviceID = id });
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
            // This lookup picks one of two paths. A device that is found is unregistered on the
            // printer and then in storage. A missing one is deleted from storage first, and the
            // printer is told afterwards.
            var device = this.xeroxService.GetDevice(viewModel.Id, true);

            if (device != null)
            {
                ValidateResult validateResult = null;
                // This first copier has no MFPDeviceId and is used only for validation and the
                // token request.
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

                // A token is requested only after a passing validation.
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
                    // A second copier is built with the stored device id, the posted access token
                    // and the dashboard model name for the printer call below.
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
                        // Unlike registration, this printer call does not depend on the
                        // translation header. It always runs once validation has passed.
                        var result = await embeddedCopier.EndRegistrationAsync(new MFPAuthInfo
                        {
                            OAuthToken = viewModel.AccessToken
                        });

                        // Any non-200 reply, whatever its transaction code, ends the action with
                        // AllowOverride true. The message offers to remove the device from the
                        // application anyway.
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
                        // A bad request or any other exception gives the same override offer, so
                        // the page can still continue to local removal when the printer cannot be
                        // reached.
                        return Json(new { AllowOverride = true, Message = "Failed to remove properly from program install tool, press continue to remove it from braretra anyway" });
                    }
                    catch
                    {
                        return Json(new { AllowOverride = true, Message = "Failed to remove properly from program install tool, press continue to remove it from braretra anyway" });
                    }
                }
                

                // Reached with None after a 200 reply. When validation failed, this block and the
                // printer call are both skipped, and the error is returned below with the record
                // kept.
                if (validateResult.Severity == ValidationErrorType.None || validateResult.Severity == ValidationErrorType.Warning)
                {
                    // The stored record is removed only after the printer has accepted the
                    // unregistration.
                    var registerResponse = await this.embeddedService.UnRegisterDeviceAsync(new DeviceDetails
                    {
                        AdminID = viewModel.AdministratorId,
                        Password = viewModel.AdministratorPassword,
                        Password9 = viewModel.AdministratorPassword9,
                        DeviceID = viewModel.Id,
                        Token = viewModel.AccessToken
                    });

                    // Resetting to None makes the outcome below always the redirect.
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
                    // After removal the user is sent back to the printer list.
                    return Json(new { RedirectUrl = Url.Action("Index", "ManagePrinters") });
                }
            }
            else
            {
                // With no Xerox record found, the stored device is deleted first, and only then is
                // the printer told to end registration with the posted credentials.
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
                // Any failure of the printer call is ignored, so the local deletion stands either
                // way.
                try
                {
                    await embeddedCopier.EndRegistrationAsync(new MFPAuthInfo
                    {
                        OAuthToken = viewModel.AccessToken
                    });
                }
                catch { }
                // On this path the response always carries AllowOverride false and the general
                // validation message, sent after the record has already been deleted.
                return Json(new { AllowOverride = false, Message = Web.Resources.Strings.Embedded_GeneralPrinterValidationError });
            }
        }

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
    }
}
