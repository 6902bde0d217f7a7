/*
 * Serves the pages and AJAX calls that add a Ricoh embedded device, register, re-register or
 * unregister it, and show its custom configuration; the class attribute limits every action to the
 * CanManagePrinters policy and the Suite feature. Creation runs local validation through
 * RicohEmbeddedCopier, then a remote check, then serialises the copier's Configuration and RegInfo
 * as JSON into the stored entity. Registration actions build a PostRegistrationMessage, pass it to
 * the RegisterAsync and UnregisterAsync overloads that take an entity or view model, and then
 * report its fields. The reply is JSON when SmartNavigation is set; otherwise the message goes
 * into TempData.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Mvc;
using Newtonsoft.Json;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Embedded;
using BrareTra.RALNOTEC.Embedded.Enums;
using BrareTra.RALNOTEC.EmbeddedCommunication;
using BrareTra.RALNOTEC.EmbeddedCommunication.Consts;
using BrareTra.RALNOTEC.EmbeddedCommunication.Enums;
using BrareTra.RALNOTEC.EmbeddedCommunication.Models;
using BrareTra.RALNOTEC.Extensions;
using BrareTra.RALNOTEC.EmbeddedCommunication.Models.UpdateRegInfoModels;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Web.Consts;
using BrareTra.RALNOTEC.Web.Controllers.Api;
using BrareTra.RALNOTEC.Web.Enums.EmbeddedDevice;
using BrareTra.RALNOTEC.Web.ViewModels;
using BrareTra.RALNOTEC.Web.ViewModels.EmbeddedDevice.ReportTest;
using BrareTra.RALNOTEC.Web.ViewModels.EmbeddedDeviceRicoh;
using BrareTra.Web.Infrastructure;
using BrareTra.Web.Infrastructure.DataLayer;

namespace BrareTra.RALNOTEC.Web.Controllers
{
    [AuthorizeQUASATOSecurity(RequirePolicy = PAPolicies.CanManagePrinters, RequireFeature = PALicenseFeatures.Suite)]
    public partial class EmbeddedDeviceRicohController : BaseController
    {
        /// <summary>
        /// Service dependencies are assigned once in the constructor and read by the actions below;
        /// embedded service loads registration parameters and Ricoh configuration, API server
        /// service lists delegation servers.
        /// </summary>
        private readonly IEmbeddedService _embeddedService;
        private readonly IApiServerService _apiServerService;
        private readonly IRicohService _ricohService;

        public EmbeddedDeviceRicohController(IEmbeddedService embeddedService, IApiServerService apiServerService, IRicohService ricohService)
        {
            _embeddedService = embeddedService;
            _apiServerService = apiServerService;
            _ricohService = ricohService;
        }

        /// <summary>
        /// Validates the copier built from the view model first and stops early only when Valid is
        /// explicitly false, so a null Valid still reaches the user check. The copier is returned
        /// through the out parameter so CreateAsync can reuse it for the remote check and its
        /// configuration.
        /// </summary>
        private ValidateResult Validate(CreateViewModel viewModel, out RicohEmbeddedCopier copier)
        {
            //configuration model validation
            copier = new RicohEmbeddedCopier(viewModel);
            // The copier's own result object is reused, so the user-check error below is added on
            // top of its state.
            var result = copier.Validate();
            if (result.Valid.HasValue && !result.Valid.Value)
                return result;

            //viewmodel validation
            if (CurrentUser.PublicId == new Guid(viewModel.UserId))
                result.AddError(ErrorMessages.CannotChangeUser, nameof(viewModel.UserId), ValidationErrorType.BadValue);

            return result;
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<ActionResult> CreateAsync(CreateViewModel viewModel)
        {
            //statement model validation
            var result = Validate(viewModel, out var copier);

            //remote connection validation
            if (result.Valid.HasValue && result.Valid.Value)
            {
                // The remote check runs only when local validation is explicitly true, and its
                // result replaces the local one entirely.
                result = await copier.ValidateRemoteAsync();
            }

            if (!result.IsValid)
            {
                // Validation errors are copied into ModelState so the JSON reply carries them per
                // field through ToResponseDictionary.
                result.ToModelState(ModelState);

                return Json(new
                {
                    success = false,
                    data = ModelState.ToResponseDictionary()
                });
            }

            // Configuration and RegInfo come from the copier's inner embeddedCopier rather than
            // the posted form, so the values stored are the ones validation worked on.
            viewModel.Configuration = copier.embeddedCopier.Configuration;
            viewModel.RegInfo = copier.embeddedCopier.RegInfo;

            if (ModelState.IsValid)
            {
                var embeddedDevice = viewModel.ToEntity();
                // Both objects are stored as JSON strings on the entity; the details page is
                // reached through the URL of the entity's Device public id returned below.
                embeddedDevice.Configuration = JsonConvert.SerializeObject(viewModel.Configuration);
                embeddedDevice.RegInfo = JsonConvert.SerializeObject(viewModel.RegInfo);

                await MvcApplication.DataLayer.AddAsync(embeddedDevice);
                
                TempData[TempDataKeys.SuccessMessage] = GeneralMessages.AddSuccess;

                return Json(new
                {
                    success = true,
                    data = Url.Action("Details", "Printers", new { PublicId = embeddedDevice.Device.PublicId, Area = "" })
                });
            }

            // Reached only when ModelState has errors that did not come from the validation
            // result; the action then returns null.
            return null;
        }

        [HttpGet]
        [AjaxOrChildActionOnly]
        public ActionResult CreateOptions()
        {
            // With exactly one API server there is nothing to choose, so the request is sent to
            // the generic EmbeddedDevice Create action; with zero or several servers the options
            // partial is rendered.
            var apiServers = _apiServerService.GetAll().OrderBy(s => s.EIP.Domain).ToList();

            if (apiServers.Count == 1)
                return RedirectToAction("Create", "EmbeddedDevice");

            ViewBag.EIP1Port = SettingStore.Store.EIP1Port;
            ViewBag.EIP2Port = SettingStore.Store.EIP2Port;
            // The current user becomes the preselected user in the search box; the translations
            // are serialised so the client script can read them as JSON.
            ViewBag.DefaultUser = new Select2User { Id = CurrentUser.PublicId.ToString(), Text = CurrentUser.Name };
            ViewBag.Language = GetLanguageDropdown();
            ViewBag.Delegation = GetApiServerDropdown();
            ViewBag.translations = JsonConvert.SerializeObject(new
            {
                No_Results = Strings.EmbeddedDeviceCreate_CreateOptions_No_Results,
                User_Search_Placeholder = Strings.EmbeddedDeviceCreate_CreateOptions_User_Search_Placeholder
            });
            return PartialView();
        }

        /// <summary>
        /// Builds raw option tags in ascending domain order by string concatenation; with no
        /// servers the result is an empty string. For domains "b" and "a" it yields the "a" option
        /// then the "b" option, each value being the server's PublicId.
        /// </summary>
        private string GetApiServerDropdown()
        {
            var apiServers = _apiServerService.GetAll().OrderBy(s => s.EIP.Domain);

            return apiServers
                .Aggregate("", (current, server) => current + ($"<option value=\"{server.PublicId}\">{server.EIP.Domain}</option>"));
        }


        /// <summary>
        /// Redisplays the options partial after a post, keeping the chosen server and user
        /// selected.
        /// </summary>
        [HttpPost]
        [AjaxOrChildActionOnly]
        public ActionResult CreateOptions(CreateViewModel model)
        {

            ViewBag.Language = (Enumerations.DeviceLanguage.RU);

            string apiServerSelectionHtml = "";
            var apiServers = _apiServerService.GetAll().OrderBy(s => s.EIP.Domain);

            foreach (var apiServer in apiServers)
            {
                // The posted id is parsed on each pass, and the option whose PublicId matches gets
                // the selected attribute; if none match, no option is selected.
                if (apiServer.PublicId == Guid.Parse(model.ApiServerPublicId))
                    apiServerSelectionHtml += $"<option value=\"{apiServer.PublicId}\" selected>{apiServer.EIP.Domain}</option>";
                else
                    apiServerSelectionHtml += $"<option value=\"{apiServer.PublicId}\">{apiServer.EIP.Domain}</option>";
            }

            ViewBag.Delegation = apiServerSelectionHtml;
            var copier = new RicohEmbeddedCopier(model);
            // Resets the RegInfo id on a copier built from the posted model.
            copier.RegInfo.Id = 0;
            ViewBag.DefaultUser = new Select2User { Id = model.UserId, Text = model.UserName };
            ViewBag.translations = JsonConvert.SerializeObject(new { No_Results = Strings.EmbeddedDeviceCreate_CreateOptions_No_Results, User_Search_Placeholder = Strings.EmbeddedDeviceCreate_CreateOptions_User_Search_Placeholder });



            return PartialView();
        }

        [HttpGet]
        public ActionResult Register(int id)
        {

            //create viewmodel
            var registrationParameters = _embeddedService.GetRegistrationParameters(id);
            // Flags this as a new registration and forces SmartNavigation, so the later POST
            // answers with JSON.
            registrationParameters.NewRegistration = true;
            registrationParameters.SmartNavigation = true;
            // The best API server's domain and both ports are written into RegInfo, so the form
            // opens with the delegation target already filled in.
            var apiServer = registrationParameters.EmbeddedDevice.GetBestApiServer();
            var copier = new RicohEmbeddedCopier(registrationParameters.EmbeddedDevice);
            copier.RegInfo.DelegationServer = apiServer.EIP.Domain;
            copier.RegInfo.Port0 = apiServer.EIP.Port0;
            copier.RegInfo.Port1 = apiServer.EIP.Port1;
          
            ViewBag.Language = Enumerations.DeviceLanguage.RU;
            // Language is fixed to RU for this page; the view model takes the device and the
            // prepared copier, then the remaining registration parameters are mapped onto it.
            var viewModel = new RegisterViewModel(registrationParameters.EmbeddedDevice, copier);
            viewModel.MapFrom(registrationParameters);
            ViewBag.Delegation = GetApiServerDropdown();

            return View(viewModel);
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<ActionResult> RegisterAsync(RegisterViewModel viewModel)
        {

            try
            {
                // A fresh ValidateResult decides which branch runs: the dispatch block needs Valid
                // to be explicitly true, otherwise the generic failure reply is returned.
                var userResult = new ValidateResult();

                if (userResult.Valid.HasValue && userResult.Valid.Value)
                {
                    // This message object is passed to the RegisterAsync and UnregisterAsync
                    // overloads, and its Result, Message and IsSuccess fields are then reported.
                    var result = new PostRegistrationMessage();
                    ActionResult actionResult = null;

                    switch (viewModel.Action)
                    {
                        case RegistrationAction.Register:
                            actionResult =
                                    await RegisterAsync(viewModel, result);
                            break;
                        case RegistrationAction.Unregister:
                            actionResult =
                                    await (
                                        UnregisterAsync(viewModel.MapTo<RegisterUnregisterViewModel>()
                                            .ToEntity(), result
                                        )
                                                           );
                            break;
                        // Reregister first unregisters with a throwaway message, so only the
                        // registration step's outcome reaches the reply; an exception in the
                        // unregister step skips the registration and goes to the catch block.
                        case RegistrationAction.Reregister:
                            await
                                UnregisterAsync(viewModel.MapTo<RegisterUnregisterViewModel>()
                                                         .ToEntity(), new PostRegistrationMessage()
                                                        );
                            actionResult =
                                    await RegisterAsync(viewModel, result);
                            break;
                    }

                    // With SmartNavigation the caller gets JSON with the result and the printer
                    // details URL; otherwise the message goes into TempData and the helper's
                    // action result is returned.
                    if (viewModel.SmartNavigation)
                        return Json(new
                        {
                            success = result.Result,
                            action = viewModel.Action,
                            message = result.Message,
                            status = result.IsSuccess,
                            data = Url.Action("details", "printers", new { id = viewModel.PublicId })
                        });
                    else
                    {
                        TempData[TempDataKeys.PostRegistrationMessage] = result;
                        return actionResult;
                    }
                }
                else
                {
                    userResult.ToModelState(ModelState);

                    var result = new PostRegistrationMessage();
                    result.Result = EmbeddedConsts.RegistrationResult.Failed;
                    // Failure message formatted with "Unknown" as its detail, as opposed to
                    // "exception" in the catch block.
                    result.Message = string.Format(EmbeddedStrings.Postregistration_Failure, "Unknown");
                    result.IsSuccess = false;

                    return Json(new
                    {
                        success = result.IsSuccess,
                        data = Url.Action("details", "printers", new { id = viewModel.PublicId }),
                        action = viewModel.Action,
                        message = result.Message,
                        status = result.IsSuccess
                    });
                }

            }
            catch (Exception ex)
            {
                // Any exception clears earlier model errors and keeps only its message; the JSON
                // reply still has the same shape as the success reply so the client can treat both
                // alike.
                ModelState.Clear();
                ModelState.AddModelError("", ex.Message, ValidationErrorType.BadValue);

                var result = new PostRegistrationMessage();
                result.Result = EmbeddedConsts.RegistrationResult.Failed;
                result.Message = string.Format(EmbeddedStrings.Postregistration_Failure, "exception");

                return Json(new
                {
                    success = result.IsSuccess,
                    data = Url.Action("details", "printers", new { id = viewModel.PublicId }),
                    action = viewModel.Action,
                    message = result.Message,
                    status = result.IsSuccess
                });
            }
        }

        [HttpGet]
        public ActionResult Unregister(int id)
        {
            var registrationParameters = _embeddedService.GetRegistrationParameters(id);

            // Reuses the Register view with no copier, since unregistering needs no delegation
            // settings.
            var viewModel = new RegisterViewModel(registrationParameters.EmbeddedDevice, null);
            viewModel.MapFrom(registrationParameters);

            return View("Register", viewModel);
        }

        [HttpPost]
        public async Task<ActionResult> UnregisterAsync(RegisterViewModel viewModel)
        {
            try
            {
                var result = new PostRegistrationMessage();
                // The posted view model is mapped to RegisterUnregisterViewModel and then to an
                // entity before the overload that takes a message runs.
                var actionResult = await UnregisterAsync(viewModel.MapTo<RegisterUnregisterViewModel>()
                    .ToEntity(), result
                    );

                // Success here means any result other than Failed, and the action name is sent in
                // lower case; the error text is always included for the client to show if needed.
                if (viewModel.SmartNavigation)
                    return Json(new
                    {
                        success = result.Result != EmbeddedConsts.RegistrationResult.Failed,
                        action = (viewModel.Action.ToString()).ToLower(),
                        message = result.Message,
                        data = Url.Action("details", "printers", new { id = viewModel.PublicId }),
                        error = Strings.EmbeddedDeviceRicoh_Delegation_Post_Event_Error
                    });
                else
                {
                    TempData[TempDataKeys.PostRegistrationMessage] = result;

                    return actionResult;
                }
            }
            catch (Exception ex)
            {
                // On exception the reply carries success false, an empty data URL and the
                // delegation error text, with no message field.
                ModelState.Clear();
                ModelState.AddModelError("", ex.Message, ValidationErrorType.BadValue);

                return Json(new
                {
                    success = false,
                    data = "",
                    error = Strings.EmbeddedDeviceRicoh_Delegation_Post_Event_Error
                });
            }
        }

        [HttpGet]
        [AjaxOrChildActionOnly]
        public ActionResult CustomConfiguration(int id)
        {

            // The stored Ricoh configuration is mapped onto a ChoicesViewModel, then copier and
            // card options are copied from the same configuration.
            var config = _embeddedService.GetRicohConfiguration(id);
            var choicesModel = config.MapTo<ChoicesViewModel>();
            choicesModel.CopierOptionsFromRicohConfiguration(config);
            choicesModel.CardOptionsFromRicohConfiguration(config);
            ViewBag.SelectedLanguage = EnumHelper<Enumerations.DeviceLanguage>.GetDisplayValue(choicesModel.Language);
            ViewBag.LogLevels = GetLogLevelDropdown();
            ViewBag.ServerCommunicatonModes = GetServerCommunicatonModesDropdown();
            ViewBag.Retries = GetRetriesDropdown();

            // The partial is rendered only when the language has a non-empty display value;
            // otherwise the action returns null.
            if (ViewBag.SelectedLanguage != null && ViewBag.SelectedLanguage.ToString() != "")
            {
                ViewBag.ServerCommunicationMode = GetServerCommunicatonModeValue(ViewBag.ServerCommunicationModeId);
                ViewBag.LogLevel = GetLogLevel(ViewBag.LogLevelId);
                return PartialView(choicesModel);
            }

            else
                return null;


        }

        /// <summary>
        /// Offers exactly the HTTP and HTTPS modes, none preselected; each item's Value is the
        /// enum's string value, not its number.
        /// </summary>
        private List<SelectListItem> GetServerCommunicatonModesDropdown()
        {
            var serverCommunicationModes = EnumHelper<RicohEmbeddedServerCommunicationMode>
                                      .GetList(RicohEmbeddedServerCommunicationMode.HTTP, RicohEmbeddedServerCommunicationMode.HTTPS)
                                      .Select(e => new SelectListItem { Selected = false, Text = e.DisplayValue, Value = e.StringValue }).ToList();


            return serverCommunicationModes;
        }

        /// <summary>
        /// What the Ricoh client takes to reach the device.
        /// </summary>
        private static RicohRegInfo RegInfoOf(string machineAddress, string adminUsername, string adminPassword, string installationPassword, int inactivityTimeout, RicohEmbeddedLogLevel logLevel)
        {
            // Sets only these six properties; any other RicohRegInfo members are not set here.
            return new RicohRegInfo { MachineAddress = machineAddress, AdminUsername = adminUsername, AdminPassword = adminPassword, InstallationPassword = installationPassword, InactivityTimeout = inactivityTimeout, LogLevel = logLevel };
        }

        /// <summary>
        /// The folder of the BrareTra application package for Ricoh devices (app setting
        /// RicohPackagePath, relative to the program's folder).
        /// </summary>
        private static string PackagePath()
        {
            // A missing setting falls back to the folder name "RicohPackage". Path.Combine returns
            // the setting unchanged when it is already absolute; otherwise it is appended to the
            // base directory, so a base of app\ and setting pkg\ricoh becomes app\pkg\ricoh, and
            // GetFullPath then resolves any ".." parts.
            return System.IO.Path.GetFullPath(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, System.Configuration.ConfigurationManager.AppSettings["RicohPackagePath"] ?? "RicohPackage"));
        }
    }
}
