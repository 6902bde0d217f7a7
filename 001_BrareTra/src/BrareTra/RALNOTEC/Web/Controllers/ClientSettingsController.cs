using NLog;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Web.ViewModels.ClientSettings;
using BrareTra.Security;
using BrareTra.RALNOTEC.Common;
using BrareTra.Web.Infrastructure;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.Data.SqlClient;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Mvc;

namespace BrareTra.RALNOTEC.Web.Controllers
{
    [AuthorizeQUASATOSecurity(RequirePolicy = PAPolicies.BrareTraAdmin)]
    public class ClientSettingsController : InlineUpdateController
    {
        private static Logger _logger = LogManager.GetCurrentClassLogger();

        private readonly DataLayer.ISettingsService _settingsService;
        private readonly DataLayer.IComputerService _computerService;

        public ClientSettingsController(DataLayer.ISettingsService service, DataLayer.IComputerService computerService)
        {
            _settingsService = service;
            _computerService = computerService;
        }

        /// <summary>
        /// The client settings page: every computer's settings, or with id the settings kept for that
        /// computer.
        /// </summary>
        [HttpGet]
        public ActionResult Edit(int? id)
        {
            return View(GetViewModel(id));
        }

        /// <summary>
        /// The automatic update form's Close link (/ClientSettings).
        /// </summary>
        public ActionResult Index()
        {
            return RedirectToAction("Edit");
        }

        /// <summary>
        /// The page's form (it carries no anti-forgery token): the fields it posts are set on the
        /// settings shown and saved (a computer's authentication and disconnected options; its name
        /// stays as the client reported it).
        /// </summary>
        [HttpPost]
        public ActionResult Edit(int? id, FormCollection form)
        {
            var model = GetViewModel(id);
            TryUpdateModel(model, form);
            // As in UpdateInline, the fields posted are checked (stored values may lie outside the
            // form's ranges).
            if (form.AllKeys.Any(name => !ModelState.IsValidField(name)))
                return View(model);

            ValidateResult result;
            if (id.HasValue)
            {
                var computer = _computerService.Get(id.Value);
                computer.AuthOption = model.ClientAuthenticate;
                computer.DisconnectedOption = model.DisconnectedJobOption;
                result = _computerService.Update(computer);
            }
            else
            {
                var settings = _settingsService.GetClientSettings() ?? new ClientSettings();
                new ClientSettingsMapper().MapToDomain(settings, model);
                result = _settingsService.UpdateClientSettings(settings);
            }
            if (result.Success)
                return RedirectToAction("Edit", new { id });
            foreach (var error in result.Errors)
                ModelState.AddModelError("", error.Message);
            return View(model);
        }

        [AjaxOnly]
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult SetClientLogo(string logoData)
        {
            string msg = null;

            // An empty logo is ignored rather than clearing the stored logo; msg is never set, so
            // the reply always reports success.
            if (!string.IsNullOrEmpty(logoData))
                _settingsService.SetClientLogoData(logoData);

            return Json(new
            {
                success = msg == null,
                message = msg
            });
        }

        [HttpGet]
        public ActionResult EditComputer(int id)
        {
            var vm = new ComputerViewModel(_computerService.GetComputerForEdit(id, User.Identity), 
                _computerService.CanAlsoApprove(User.Identity, id));
            return View(vm);
        }

#if CLIENT_SETTINGS_TABLE
        [AjaxOrChildActionOnly]
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult EditComputer(ComputerViewModel toUpdate)
        {
            // The computer is stored even when validation fails; the validation result only feeds
            // the JSON response.
            var result = _validateComputer(toUpdate.Id, toUpdate);
            _storeComputer(toUpdate, false);

            return Json(new
            {
                success = result.IsOK,
                errors = result.Errors
            });
        }

#else
        /// <summary>
        /// Saves the settings of one computer when they pass _validateComputer (its name stays as
        /// the client reported it).
        /// </summary>
        [AjaxOrChildActionOnly]
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult EditComputer(ComputerViewModel toUpdate)
        {
            var result = _validateComputer(toUpdate.ComputerId, toUpdate);
            if (result.Success)
                _storeComputer(toUpdate, false);

            return Json(new
            {
                success = result.Success,
                errors = result.Errors.Select(e => e.Message)
            });
        }

#endif
        [HttpGet]
        public ActionResult EditComputers()
        {
            var computers = _computerService.List(new PagingInfo { PageSize = int.MaxValue }, out int total);
            var vm = (from c in computers
                      select new ComputerViewModel(c, _computerService.CanAlsoApprove(User.Identity, c.Id)))
                      .ToList();
            return PartialView("_EditComputerList", vm);
        }

#if CLIENT_SETTINGS_TABLE
        [AjaxOrChildActionOnly]
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult EditComputers(List<int> ids, ComputerViewModel changes)
        {
            var vm = new List<ComputerViewModel>(); // for the view for the client computers.

            foreach (int id in ids)
            {
                var computer = _computerService.GetComputerForEdit(id, User.Identity);
                if (!string.IsNullOrEmpty(changes.AuthenticationOption))
                {
                    // PAL computers are always forced to NoAuthNoSwipe, whatever option was sent;
                    // for other clients an unknown option name throws.
                    computer.AuthenticationOption = computer.PAC == BrareTraClient.PAL ?
                        PAAuthenticationOption.NoAuthNoSwipe // computer is PAL
                        :
                        _settingsService.GetAuthenticationOption(changes.AuthenticationOption, throwErrors: true);
                }

                // Null means the field was left untouched; an empty string is still applied and
                // clears the code.
                if (changes.AuthenticationCode != null) // empty => none.
                    computer.AuthenticationCode = changes.AuthenticationCode;

                if (!string.IsNullOrEmpty(changes.HardwareDetection))
                    computer.HardwareDetection = _settingsService.GetHardwareDetectionOption(changes.HardwareDetection, throwErrors: true);

                if (changes.TonerCartridgeGuid != null) // empty => none.
                    computer.TonerCartridgeGuid = changes.TonerCartridgeGuid;

                if (!string.IsNullOrEmpty(changes.LocalPrinterCentreKey))
                    computer.LocalPrinterCentreKey = _settingsService.GetListOfSettingsForEdit(PAClientSetting.Type.LocalPrinterCenter)
                        .FirstOrDefault(x => x.Key == changes.LocalPrinterCentreKey)?.Key ?? computer.LocalPrinterCentreKey; // also allow for no change.

                if (!string.IsNullOrEmpty(changes.DisconnectedOption))
                    computer.DisconnectedOption = ConstantHelpers.PADisconnectedOption<PADisconnectedOption>(changes.DisconnectedOption);

                // Validation runs after all changes have been merged into the loaded computer, so
                // it sees the combined result.
                var result = _validateComputer(id, computer);
                var vmNext = new ComputerViewModel(computer, 
                    _computerService.CanAlsoApprove(User.Identity, computer.Id));

                vm.Add(vmNext);

                // The first invalid computer stops the batch. Computers before it are already
                // stored, and computers after it are neither changed nor shown in the returned
                // list.
                if (result.IsOK)
                    _storeComputer(vmNext, false);
                else
                    break; // skip storing, no point.
            }

            return PartialView("_EditComputerList", vm);
        }

#else
        /// <summary>
        /// Applies the changes to each computer: the authentication and disconnected options where
        /// they are 0 or more (-1: no change), automatic update by BatchDisableAutoUpdateOption (0:
        /// no change, 1: off, 2: on). Stops at the first computer _validateComputer refuses.
        /// </summary>
        [AjaxOrChildActionOnly]
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult EditComputers(List<int> ids, ComputerViewModel changes)
        {
            var vm = new List<ComputerViewModel>();

            foreach (int id in ids ?? new List<int>())
            {
                var computer = _computerService.Get(id);
                if (changes.AuthOption >= 0)
                    computer.AuthOption = (PAAuthenticationOption)changes.AuthOption;
                if (changes.DisconnectedOption >= 0)
                    computer.DisconnectedOption = (PADisconnectedOption)changes.DisconnectedOption;
                if (changes.BatchDisableAutoUpdateOption != 0)
                    computer.DisableAutoUpdate = changes.BatchDisableAutoUpdateOption == 1;

                var vmNext = new ComputerViewModel(computer, false);
                var result = _validateComputer(id, vmNext);
                vm.Add(vmNext);
                if (result.Success)
                    _storeComputer(vmNext, false);
                else
                    break;
            }

            return PartialView("_EditComputerList", vm);
        }

#endif
        [AjaxOrChildActionOnly]
        [HttpGet]
        public ActionResult ComputerList(string filter, PagingInfo pagingInfo)
        {
            // when pageSize == 0 -> no paging at all
            if (pagingInfo.PageSize <= 0) pagingInfo.PageSize = int.MaxValue;

            pagingInfo.Term = filter;
            var computers = _computerService.List(pagingInfo, out int total);
            var vm = (from c in computers
                      select new ComputerViewModel(c, _computerService.CanAlsoApprove(User.Identity, c.Id)))
                      .ToList();
            return PartialView("Index", new ComputerListViewModel() { Computers = vm, CanApprove = AppLogic.Instance.CanApprove(User.Identity), PagingInfo = pagingInfo, Filter = filter, Total = total });
        }

        [AjaxOrChildActionOnly]
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult DeleteComputers(List<int> ids)
        {
            // A null or empty id list returns success false without calling the service.
            if (ids != null && ids.Count > 0)
            {
                int counter = _computerService.Delete(ids, (int?)User.Identity.GetPASUser()?.UserId);
                return Json(new
                {
                    success = true,
                    count = counter
                });
            }
            return Json(new
            {
                success = false
            });
        }

        [AjaxOnly]
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult UpdateInline(int id, string name, string value)
        {
            // Only id 0, meaning the general client settings list, is handled; any other id gets a
            // plain-text reply.
            if (id == 0) // Used elsewhere
            {
                // The field named is set on the stored client settings' view model and the client
                // settings saved.
                var model = GetViewModel();
                TryUpdateModel(model, new[] { name }, new NameValueCollectionValueProvider(new NameValueCollection { { name, value } }, CultureInfo.CurrentCulture));
                // The settings take any value (ClientSettings.Validate); the form's ranges are
                // checked here.
                if (!ModelState.IsValidField(name))
                {
                    Response.StatusCode = (int)HttpStatusCode.Conflict;
                    return Content(string.Join(" ", ModelState[name].Errors.Select(e => e.ErrorMessage)));
                }
                var settings = _settingsService.GetClientSettings() ?? new ClientSettings();
                new ClientSettingsMapper().MapToDomain(settings, model);
                _settingsService.UpdateClientSettings(settings);

                return Content(value);
            }

            return Content($"Not implemented for Id: {id}.");
        }

        private ClientSettingsViewModel GetViewModel(int? computerId = null)
        {
            var settings = _settingsService.GetClientSettings() ?? new ClientSettings();
            settings.AutoUpdate = _settingsService.GetAutoUpdateSettings() ?? new AutoUpdateSettings();
            var model = new ClientSettingsMapper().MapToModel(settings);
            model.ClientLogo = new ClientLogoMapper().MapToModel(_settingsService.GetClientLogo());
#if !CLIENT_SETTINGS_TABLE
            model.AutoUpdate = GetAutoUpdateViewModel();
#endif
            var connection = new System.Data.Common.DbConnectionStringBuilder { ConnectionString = System.Configuration.ConfigurationManager.ConnectionStrings["BrareTraEntities"]?.ConnectionString ?? "" };
            model.DatabaseName = (connection.TryGetValue("Initial Catalog", out var name) || connection.TryGetValue("Database", out name) || connection.TryGetValue("Data Source", out name)) ? (string)name : null;
            if (computerId.HasValue)
            {
                var computer = _computerService.Get(computerId.Value);
                model.Id = model.PapiClientId = computer.ComputerId;
                model.ClientName = computer.Name;
                model.ClientAuthenticate = computer.AuthOption;
                model.DisconnectedJobOption = computer.DisconnectedOption;
            }
            return model;
        }

#if CLIENT_SETTINGS_TABLE
        [AjaxOnly]
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult UpdateAutoUpdateInline(int id, string name, string value)
        {
            string result = value;

            if (id != 0)
            {
                var setting = _settingsService.GetAutoUpdateSettings().FirstOrDefault(s => s.Id == id);
                // The "_detached" suffix is stripped so a detached editor field maps to the same
                // setting name.
                switch (name.Replace("_detached", ""))
                {
                    case "DownloadLatest":
                        // Unparsable input becomes "", and bool.Parse("") then throws when the
                        // setting exists; the same applies to the version case below.
                        result = bool.TryParse(value, out bool downloadLatest) ? downloadLatest.ToString() : "";

                        if (setting != null)
                            setting.DownloadLatest = bool.Parse(result);
                        break;
                    case "AutoUpdateLatest":
                        result = bool.TryParse(value, out bool autoUpdateLatest) ? autoUpdateLatest.ToString() : "";

                        if (setting != null)
                            setting.AutoUpdateLatest = bool.Parse(result);
                        break;
                    case "SpecifiedVersion":
                        result = Version.TryParse(value, out Version specifiedVersion) ? specifiedVersion.ToString() : "";

                        if (setting != null)
                            setting.SpecifiedVersion = Version.Parse(result);
                        break;
                    case "InstallerPath":
                        setting.InstallerPath = _settingsService.TidyPath(value);
                        result = setting.InstallerPath;

                        if (setting != null)
                            setting.InstallerPath = result;
                        break;
                }

                // Validation receives the normalised text in result, not the raw value that was
                // posted.
                var vr = _settingsService.ValidateUpdateSettings(setting, result);
                if (vr.IsOK)
                {
                    setting.PassedValidation = true;
                    setting.Set(_settingsService, Convert.ToInt32(User.Identity.GetPASUser().Id));
                }
                else 
                    Response.StatusCode = (int)HttpStatusCode.Conflict;

                var cs = _safeSettings(_settingsService.GetListOfSettingsForEdit(PAClientSetting.Type.Setting));
                var theme = cs.FirstOrDefault(x => x.Name == "CustomTheme")?.Value ?? "0:normal";
                var vmSetting = new AutoUpdateSettingsViewModel { Setting = setting, ValidationMessage = vr.Error, CustomTheme = theme };

                return PartialView("_AutoUpdateSingle", vmSetting);
            }

            return Content($"Not implemented for Id: {id}.");
        }

#endif
        [AjaxOnly]
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult ApplyToAllComputers(int authOption, int disconnectedOption)
        {
            // The integers are cast to the enums without a range check, so values outside the enum
            // are passed on unchanged.
            var authenticationOption = (PAAuthenticationOption)authOption;
            _computerService.UpdateAllComputers(authenticationOption, (PADisconnectedOption)disconnectedOption);

            return Json(new
            {
                success = true,
                authenticationOption = authenticationOption
            });
        }

#if CLIENT_SETTINGS_TABLE
        [HttpGet]
        public ActionResult ChangeAutoUpdateDownload()
        {
            var settings = _settingsService.GetAutoUpdateSettings();
            return PartialView("_AutoUpdates", new AutoUpdateSettingsViewModel() { Settings = settings });
        }

        [AjaxOnly]
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult ChangeAutoUpdateDownload(AutoUpdateSettingsViewModel viewModel)
        {
            var cs = _safeSettings(_settingsService.GetListOfSettingsForEdit(PAClientSetting.Type.Setting));
            string computersPendingAuth = null, computersPendingConfig = null;
            foreach (var item in viewModel.Settings)
            {
                var vr = _validateAutoUpdateSetting(item.Id, item);
                if (vr.IsOK)
                {
                    // We need this because the stupid checkbox sends a second value if the first is unchecked.
                    if (item.DownloadLatest)
                        item.AutoUpdateLatest = false;

                    item.ValidationMessage = null;
                    item.PrepareToSetData();
                    item.Set(_settingsService, Convert.ToInt32(User.Identity.GetPASUser().Id));

                    // default version per PAC. If the toggle is on, use latest.
                    BrareTraClient pac = (BrareTraClient)item.Id;
                    Version version = item.DownloadLatest ? _settingsService.GetLatestVersion(pac) : item.SpecifiedVersion;

                    if (pac.IsPAClient())
                    {
                        // Only the last client setting processed decides what computersPendingAuth
                        // and computersPendingConfig hold in the response, because each pass
                        // overwrites them.
                        computersPendingAuth = _computerService.UpdateAllComputerValues("DesiredVersion", version.ToString(), allComputers: false);

                        if (item.AutoUpdateLatest)
                            computersPendingConfig = _computerService.UpdateAllComputerValues("Command", version.ToString(), allComputers: false);
                    } // else, it's the service that needs to be updated - this will be done when assembly files arrive.
                }
            }

            var result = viewModel.Settings.ToDictionary(x => x.Id, x => x.ValidationMessage);
            // Changes are applied once after the loop, so settings stored inside it may not be
            // live until here.
            _settingsService.ApplyChanges();

            return Json(new 
            { 
                valid = result,
                notifications = _settingsService.GetComputersPendingAuthorisationCount(),
                computersPendingAuth,
                computersPendingConfig
            });
        }

        /// <summary>
        /// Anonymous access lets client machines fetch the installer without an admin login, even
        /// though the class requires the admin policy.
        /// </summary>
        [AllowAnonymous]
        [HttpGet]
        public ActionResult DownloadClient()
        {
            var settings = _settingsService.GetListOfSettingsForEdit(PAClientSetting.Type.Setting);
            var pamCustomMsiUrl = settings.FirstOrDefault(x => x.Name == "PamCustomMsiUrl")?.Value;

            // A configured custom installer URL replaces the built-in download entirely, and the
            // revision lookup below is skipped.
            if (pamCustomMsiUrl.IsNotEmpty())
                return Redirect(pamCustomMsiUrl);

            // default MSIs
            var master = AppLogic.CurrentRevision;
            string[] pamMasters = {
                // This is a list of the currently available PAM Masters, keep the oldest at the top so the top will always be overriden by the newest
                "146.01"
            };
            // configure the last available PAM Master name so that installers can follow uniform naming scheme even if the PAM is not changed.
            var lastMaster = (from s in pamMasters orderby Convert.ToDecimal(s.Substring(0, s.IndexOf("."))) select s).First();
            decimal? useMaster = null;
            // The list must stay in ascending order: each master at or below the current revision
            // overwrites useMaster, so the last match, the newest one that applies, wins. With
            // revision 150.2 and masters 146.01 and 148.00, 148.00 is used.
            foreach (var pamMaster in pamMasters)
            { 
                decimal dec = Convert.ToDecimal(pamMaster);
                if (master >= dec)
                    useMaster = dec;
            }

            if (useMaster == null)
                useMaster = Convert.ToDecimal(lastMaster);
            else
                lastMaster = useMaster.ToString();

            // F2 keeps two decimals, so the default of 146.01 yields "PAM146.01" followed by the
            // licence suffix in the installer file name.
            string revision = string.Format("{0:F2}", useMaster);
            return Redirect($"https://downloads.vendor.example/PAM/PAM{revision}{AppLogic.LicenceSuffix}.msi");
        }

#endif
        private string getConnectionStatus()
        {
            try
            {
                // If the licence check throws, a trivial query against the expired connection
                // decides the status instead. The current connection is only restored when that
                // query succeeds.
                return AppLogic.LicenceValid ? "connected" : "not connected";
            }
            catch
            {
                try
                {
                    DBConnection.OpenNewFromCurrent();
                    using (var s = new SqlCommand("select 1").Load(DBConnection.ExpiredInstance))
                        s.ExecuteNonQuery();
                    DBConnection.RevertToCurrent();
                    return "connected";
                }
                catch { return "not connected"; }
            }
        }

        private void _storeComputer(ComputerViewModel toUpdate, bool approve)
        {
            _computerService.Store(toUpdate.GetData(_settingsService), User.Identity, approve);
            // Some stored values only take effect after ApplyChanges.
            _settingsService.ApplyChanges(); // not all values are live
        }

        private ValidateResult _validateComputer(int id, ComputerViewModel vm, bool approve = false) 
            => _settingsService.ValidateComputer(id, vm.AuthenticationCode, vm.TonerCartridgeGuid, vm.PACDisplayName, 
                (PAAuthenticationOption)vm.AuthOption, 
                _computerService.CanAlsoApprove(User.Identity, id) || approve);

        private List<PAAuthenticationOption> _safeAuthenticationOptions(bool clientOnly)
        {
            var options = _settingsService.GetAuthenticationOptions();
            return clientOnly ? options.Where(o => o < PAAuthenticationOption.Standard).ToList() : options;
        }

#if CLIENT_SETTINGS_TABLE
        private ValidateResult _validateAutoUpdateSetting(int id, AutoUpdateSettings viewModel)
        {
            var settings = _settingsService.GetAutoUpdateSettings().FirstOrDefault(s => s.Id == id);
            if (settings != null)
            {
                BrareTraClient type = (BrareTraClient)id;
                string message = null;
                ValidationErrorType? ved = null;

                if (type == BrareTraClient.PAS)
                {
                    // PAS and the client types always have SpecifiedVersion pinned to the current
                    // revision, so any posted version is ignored for them.
                    viewModel.SpecifiedVersion = $"{AppLogic.CurrentRevisionString}".EnsureRevisionVersion();

                    // PAS uses only specified version, which is set to equal the PAM's revision, 
                    // this is to make sure the inline update is forced.
                    if (!viewModel.DownloadLatest)
                        viewModel.DownloadLatest = true;

                    if (!viewModel.AutoUpdateLatest)
                        viewModel.AutoUpdateLatest = true;

                } else if (type.IsPAClient())
                { 
                    viewModel.SpecifiedVersion = $"{AppLogic.CurrentRevisionString}".EnsureRevisionVersion();
                }
                else if (!viewModel.DownloadLatest && viewModel.SpecifiedVersion == ServiceHelpers.Version_0)
                {
                    viewModel.SpecifiedVersion = _settingsService.GetLatestVersion(type);
                }

                // message and ved are never assigned in this method, so PassedValidation is always
                // set to true here.
                viewModel.PassedValidation = message == null && ved == null;
                // This writes to the cached settings instance rather than to the posted one.
                settings.SpecifiedVersion = viewModel.SpecifiedVersion;

                return new ValidateResult(viewModel.ValidationError, message);
            }
            else
                return new ValidateResult(ValidationErrorType.UnknownRevisionError, $"Internal Error: id '{id}' not found.");
        }
#else
        /// <summary>
        /// Saves one automatic update setting (by its name) into the stored settings; id 0 is the
        /// settings of every client.
        /// </summary>
        [AjaxOnly]
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult UpdateAutoUpdateInline(int id, string name, string value)
        {
            if (id == 0)
            {
                var settings = _settingsService.GetAutoUpdateSettings() ?? new AutoUpdateSettings();
                var model = GetAutoUpdateViewModel(settings);
                TryUpdateModel(model, new[] { name }, new NameValueCollectionValueProvider(new NameValueCollection { { name, value } }, CultureInfo.CurrentCulture));
                if (!ModelState.IsValidField(name))
                {
                    Response.StatusCode = (int)HttpStatusCode.Conflict;
                    return Content(string.Join(" ", ModelState[name].Errors.Select(e => e.ErrorMessage)));
                }
                var result = _settingsService.UpdateAutoUpdateSettings(AutoUpdateSettingsOf(model, settings));
                if (!result.Success)
                {
                    Response.StatusCode = (int)HttpStatusCode.Conflict;
                    return Content(string.Join(" ", result.Errors.Select(e => e.Message)));
                }

                return Content(value);
            }

            return Content($"Not implemented for Id: {id}.");
        }

        /// <summary>
        /// The automatic update form: the stored settings (the download hours as dates of today).
        /// </summary>
        [HttpGet]
        public ActionResult ChangeAutoUpdateDownload()
        {
            return PartialView("ChangeAutoUpdateDownload", GetAutoUpdateViewModel());
        }

        /// <summary>
        /// The automatic update form of the settings given, else of the stored ones.
        /// </summary>
        private AutoUpdateSettingsViewModel GetAutoUpdateViewModel(AutoUpdateSettings settings = null)
        {
            settings = settings ?? _settingsService.GetAutoUpdateSettings() ?? new AutoUpdateSettings();
            var viewModel = SafeMapper.Map<AutoUpdateSettings, AutoUpdateSettingsViewModel>(settings);
            viewModel.FromDate = DateTime.Today.AddHours(settings.FromHours);
            viewModel.ToDate = DateTime.Today.AddHours(settings.ToHours);
            return viewModel;
        }

        /// <summary>
        /// Stores the automatic update settings of every client.
        /// </summary>
        [AjaxOnly]
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult ChangeAutoUpdateDownload(AutoUpdateSettingsViewModel viewModel)
        {
            var result = _settingsService.UpdateAutoUpdateSettings(AutoUpdateSettingsOf(viewModel, _settingsService.GetAutoUpdateSettings() ?? new AutoUpdateSettings()));

            return Json(new
            {
                success = result.Success,
                errors = result.Errors.Select(e => e.Message)
            });
        }

        /// <summary>
        /// Sends a client machine to the installer of the client: the download address of the
        /// automatic update settings (none: not found).
        /// </summary>
        [AllowAnonymous]
        [HttpGet]
        public ActionResult DownloadClient()
        {
            var downloadUrl = (_settingsService.GetAutoUpdateSettings() ?? new AutoUpdateSettings()).DownloadUrl;
            if (string.IsNullOrEmpty(downloadUrl))
                return HttpNotFound("No client download address is set.");

            return Redirect(downloadUrl);
        }

        /// <summary>
        /// The form's values on the stored settings (the password only when one was entered).
        /// </summary>
        private static AutoUpdateSettings AutoUpdateSettingsOf(AutoUpdateSettingsViewModel model, AutoUpdateSettings settings)
        {
            settings.Enabled = model.Enabled;
            settings.Version = model.Version;
            settings.FromHours = model.FromDate.Hour;
            settings.ToHours = model.ToDate.Hour;
            settings.DownloadUrl = model.DownloadUrl;
            settings.UseCustomUrl = model.UseCustomUrl;
            settings.CustomUrlUserName = model.CustomUrlUserName;
            if (!string.IsNullOrEmpty(model.CustomUrlPassword?.Password) && model.CustomUrlPassword.Password != ViewModels.Shared.EncryptedPasswordViewModel.DummyPasswordValue)
                settings.CustomUrlPassword = model.CustomUrlPassword.Password;
            return settings;
        }
#endif
    }
}
