using System.ComponentModel.DataAnnotations;
using System.Web;
using System;
using System.Web.Mvc;
using NLog;
using Newtonsoft.Json;
using System.Linq;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Models;
using BrareTra.Web.Infrastructure;
using BrareTra.Web.Models;
using BrareTra.RALNOTEC.Notifications;
using System.IO;

namespace BrareTra.RALNOTEC.Web.Controllers
{
    /// <summary>
    /// Every action here requires the BrareTra admin policy, including the AJAX file uploads and
    /// the logo resets.
    /// </summary>
    [AuthorizeQUASATOSecurity(RequirePolicy = PAPolicies.BrareTraAdmin)]
    public class SystemSettingsController : InlineUpdateController
    {
        private readonly ISettingsService _systemSettingsService;
        private readonly INotificationService _notificationService;
        private static readonly Logger Logger = LogManager.GetLogger("SystemSettings");

        public SystemSettingsController(
            ISettingsService systemSettingsService,
            INotificationService notificationService,
            IUserService userService) 
            : base(userService)
        {
            _systemSettingsService = systemSettingsService;
            _notificationService = notificationService;
        }

        public ActionResult Edit()
        {
            // Each of the three page sections is built from its own settings group: "system",
            // "email" and "tasks".
            var systemSettings = _systemSettingsService.GetAllChildren("system");
            var isDefaultPinUsed = _systemSettingsService.IsDefaultPinUsed();
            var generalSettingsViewModel = new GeneralSettingsViewModel(systemSettings.ToArray(), isDefaultPinUsed);

            var emailSettings = _systemSettingsService.GetAllChildren("email");
            var emailSettingsViewModel = new EmailServerSettingsViewModel(emailSettings.ToArray());

            var taskSettings = _systemSettingsService.GetAllChildren("tasks");
            var taskSettingsViewModel = new TasksSettingsViewModel(taskSettings.ToArray());

            return View(
                new PageLayoutViewModel<SystemSettingsViewModel>(
                    new SystemSettingsViewModel(generalSettingsViewModel, emailSettingsViewModel, taskSettingsViewModel),
                    MenuType.Settings));
        }

        private void PopulateRicohSettings(RicohEmbeddedPackageInfoViewModel model)
        {
            // The package folder is rooted at the site root, not at "~". Only ".zip" entries are
            // considered, matched without regard to case.
            foreach (var path in Directory.GetFileSystemEntries(Server.MapPath("/ZipPackages/ricoh")))
            {
                if (!path.EndsWith(".zip", StringComparison.CurrentCultureIgnoreCase)) continue;
                var fileName = Path.GetFileName(path);
                var version = RicohEmbeddedPackageInfoViewModel.TryReadVersion(fileName);
                // A zip whose name yields no version is left out of both AvailablePackages and
                // LatestVersion.
                if (String.IsNullOrEmpty(version))
                    continue; // error, invalid anyway so will not be populated properly by the package admin
                model.AvailablePackages.Add(fileName);
                // Versions are compared as strings, so LatestVersion ends up as the greatest
                // version string among the valid zips.
                if (version.CompareTo(model.LatestVersion) > 0)
                    model.LatestVersion = version;
            }
            // The ServerStatus folder is optional. Without it, ServerStatusInstalledVersion stays
            // at the model's default.
            if (Directory.Exists(Server.MapPath("~/Controllers/Ricoh/ServerStatus")))
            {
                foreach (var path in Directory.GetFileSystemEntries(Server.MapPath("~/Controllers/Ricoh/ServerStatus")))
                {
                    if (!path.EndsWith(".zip", StringComparison.CurrentCultureIgnoreCase)) continue;
                    var fileName = Path.GetFileName(path);
                    // The installed version is the first zip's name without ".zip"; for example,
                    // "2.1.0.zip" gives "2.1.0". Any later zips in the folder are ignored.
                    model.ServerStatusInstalledVersion = fileName.Substring(0, fileName.Length - ".zip".Length);
                    break;
                }
            }
        }

        private void PopulateLexmarkSettings(LexmarkEmbeddedPackageInfoViewModel model)
        {
            foreach (var path in Directory.GetFileSystemEntries(Server.MapPath("/ZipPackages/lexmark")))
            {
                if (!path.EndsWith(".zip", StringComparison.CurrentCultureIgnoreCase)) continue;
                var fileName = Path.GetFileName(path);
                var version = LexmarkEmbeddedPackageInfoViewModel.TryReadVersion(fileName);
                if (String.IsNullOrEmpty(version))
                    continue; // error, invalid anyway so will not be populated properly by the package admin
                model.AvailablePackages.Add(fileName);
                if (version.CompareTo(model.LatestVersion) > 0)
                    model.LatestVersion = version;
            }
            if (Directory.Exists(Server.MapPath("~/Controllers/Lexmark/ServerStatus")))
            {
                foreach (var path in Directory.GetFileSystemEntries(Server.MapPath("~/Controllers/Lexmark/ServerStatus")))
                {
                    if (!path.EndsWith(".zip", StringComparison.CurrentCultureIgnoreCase)) continue;
                    var fileName = Path.GetFileName(path);
                    model.ServerStatusInstalledVersion = fileName.Substring(0, fileName.Length - ".zip".Length);
                    break;
                }
            }
        }

        [AjaxOnly, HttpPut]
        public ActionResult SendTestEmail()
        {
            var email = Request["recipient"];
            // The recipient is checked against the shared e-mail pattern before any settings are
            // loaded or mail is sent.
            if (!ValidationExtensions.EmailRegex.IsMatch(email))
                return Json(new {
                                    message = "The email address entered is invalid",
                                    result = AjaxResultType.ValidateFailed,
                                    key = ""
                                }, JsonRequestBehavior.AllowGet);

            var setting = _systemSettingsService.GetAllChildren("system");
            var settingsViewModel = new GeneralSettingsViewModel(setting.ToArray());

            var subject = Replacements.ReplaceSystemKeys(settingsViewModel.EmailSubject, settingsViewModel);
            var content = settingsViewModel.GetEmailContents(settingsViewModel.TestEmailContent);

            // The logo is embedded under the name "Logo" so that the message content can refer to
            // it inline.
            _notificationService.Embed("Logo", settingsViewModel.EmailLogo.GetEmailContents()).For(email).Send(
                subject,
                content);

            return PJson(new {
                message = "Email has been sent to " + email,
                result = AjaxResultType.Success,
                key = ""
            }, JsonRequestBehavior.AllowGet);

        }

        [AjaxOnly, HttpPost, ValidateAntiForgeryToken]
        public ActionResult UpdateLexmarkPackage(HttpPostedFileBase file)
        {
            try
            {
                // A zero-length upload is turned into an exception so that it takes the same
                // ValidateFailed path as other errors.
                if (file.ContentLength <= 0)
                    throw new BrareTraException("No file uploaded");
                var targetPath = Server.MapPath("~/ZipPackages/lexmark/" + Path.GetFileName(file.FileName));
                file.SaveAs(targetPath);
                // The model is seeded with the uploaded file name before the folder scan, and the
                // scan then adds every valid zip, including the one just saved.
                var model = new LexmarkEmbeddedPackageInfoViewModel { AvailablePackages = { Path.GetFileName(file.FileName) } };
                // The scan runs after SaveAs, so the new package is counted when LatestVersion and
                // the rebuild flag are worked out.
                PopulateLexmarkSettings(model);
                return PJson(new
                {
                    message = JsonResultType.Success,
                    rebuildNeeded = model.LexmarkLatestUpdateRequired,
                    latestVersion = model.LatestVersion
                });
            }
            catch (Exception e)
            {
                // Any failure, including an empty upload, is returned to the client as a
                // ValidateFailed message rather than an error status.
                return PJson(new { message = e.Message, result = AjaxResultType.ValidateFailed });
            }
        }

        [AjaxOnly, HttpPost, ValidateAntiForgeryToken]
        public ActionResult UpdateRicohPackage(HttpPostedFileBase file)
        {
            try
            {
                if (file.ContentLength <= 0)
                    throw new BrareTraException("No file uploaded");
                var targetPath = Server.MapPath("~/ZipPackages/ricoh/" + Path.GetFileName(file.FileName));
                file.SaveAs(targetPath);
                var model = new RicohEmbeddedPackageInfoViewModel { AvailablePackages = { Path.GetFileName(file.FileName) } };
                PopulateRicohSettings(model);
                return PJson(new { message = JsonResultType.Success, rebuildNeeded = model.RicohLatestUpdateRequired, latestVersion = model.LatestVersion });
            }
            catch (Exception e)
            {
                return PJson(new { message = e.Message, result = AjaxResultType.ValidateFailed });

            }
        }

        [AjaxOnly, HttpPost, ValidateAntiForgeryToken]
        public ActionResult UpdateEmailLogo(HttpPostedFileBase file)
        {
            try
            {
                if (file.ContentLength <= 0)
                    throw new BrareTraException("No file uploaded");

                var targetPath = Server.MapPath("~/Controllers/System/Images/email-logo.png");
                file.SaveAs(targetPath);
                return PJson(new {message = JsonResultType.Success });
            }
            catch (Exception e)
            {
                return PJson(new {message = e.Message, result = AjaxResultType.ValidateFailed});
            }
        }

        [AjaxOnly, HttpPost, ValidateAntiForgeryToken]
        public ActionResult UpdateReportLogo(HttpPostedFileBase file)
        {
            try
            {
                if (file.ContentLength <= 0)
                    throw new BrareTraException("No file uploaded");

                // Path.GetFileName drops any client-side directory part, so the file always lands
                // directly in Report/Assets.
                var safeName = Path.GetFileName(file.FileName);
                var targetPath = Server.MapPath("~/Report/Assets/" + safeName);
                file.SaveAs(targetPath);
                // This is the file name stored in settings before this upload. It is read before
                // the setting is overwritten below.
                var oldFile = Server.MapPath("~/Report/Assets/" + _systemSettingsService.ReportLogoFileName);
                // The old logo is deleted only if its name does not start with the new file's base
                // name. For example, uploading "logo.png" over a stored "logo.png" keeps the file
                // just written; "logo-old.png" would also be kept.
                if (!Path.GetFileName(oldFile).StartsWith(Path.GetFileNameWithoutExtension(safeName), StringComparison.InvariantCultureIgnoreCase))
                    try
                    {
                        System.IO.File.Delete(oldFile);
                    }
                    catch { }
                // The setting is saved only after the new file is on disk, so the stored name
                // always points at a file that was written.
                _systemSettingsService.ReportLogoFileName = safeName;
                _systemSettingsService.Save();
                
                return PJson(new { message = JsonResultType.Success });
            }
            catch (Exception e)
            {
                return PJson(new { message = e.Message, result = AjaxResultType.ValidateFailed });
            }
        }

        private byte[] GetPNG(HttpPostedFileBase file)
        {
            using (var ms = new MemoryStream())
            {
                file.InputStream.CopyTo(ms);
                return ms.ToArray();
            }
        }

        [AjaxOnly, HttpPost, ValidateAntiForgeryToken]
        public ActionResult ResetEmailLogo()
        {
            var targetPath = Server.MapPath("~/Controllers/System/Images/email-logo.png");
            var original = Server.MapPath("~/Controllers/System/Images/email-logo.png.original");
            // The ".original" copy overwrites the current logo. The copy throws if the ".original"
            // file is absent, because this action has no try/catch.
            System.IO.File.Copy(original, targetPath, true);
            return PJson(new { message = JsonResultType.Success });
        }

        [AjaxOnly, HttpPost, ValidateAntiForgeryToken]
        public ActionResult ResetReportLogo()
        {
            var safeName = "braretra.png";
            var targetPath = Server.MapPath("~/Report/Assets/" + safeName);
            var original = Server.MapPath("~/Controllers/System/Images/braretra.png.original");
            System.IO.File.Copy(original, targetPath, true);
            // This is the logo name stored before the reset. The same prefix rule as in
            // UpdateReportLogo applies, so any stored name starting with "braretra" is left in
            // place.
            var oldFile = Server.MapPath("~/Report/Assets/" + _systemSettingsService.ReportLogoFileName);
            if (!Path.GetFileName(oldFile).StartsWith(Path.GetFileNameWithoutExtension(safeName), StringComparison.InvariantCultureIgnoreCase))
                try
                {
                    System.IO.File.Delete(oldFile);
                }
                catch { }
            _systemSettingsService.ReportLogoFileName = safeName;
            _systemSettingsService.Save();
            return PJson(new { message = JsonResultType.Success });
        }

        [AjaxOnly, HttpPost, ValidateAntiForgeryToken]
        public ActionResult UpdateInlineTaskSettings(string name, string value)
        {
            // Task, e-mail and date-time inline edits all go through the retention-months check in
            // UpdateInline before the base update.
            return UpdateInline(1, name, value);
        }


        [AjaxOnly, HttpPost, ValidateAntiForgeryToken]
        public ActionResult UpdateInlineEmail(int id, string name, string value)
        {
            return UpdateInline(1, name, value);
        }

        [AjaxOnly, HttpPost, ValidateAntiForgeryToken]
        public ActionResult UpdateDateTimeInline(int id, string name, string value)
        {
            return UpdateInline(1, name, value);
        }

        [AjaxOnly, HttpPost, ValidateAntiForgeryToken]
        public ActionResult UpdateInline(int id, string name, string value)
        {
            if (name == "system-retain-toner-utilisation-history-months")
            {
                int months;
                // A non-numeric value is rejected the same way as a value below 3. The lowest
                // value accepted is 3 months.
                if (!int.TryParse(value, out months) || months < 3)
                    return PJson(new {
                                         message =
                                             "Insufficient history requested, please enter at least 3 months of history."
                                 });
            }

            // Every other setting name goes straight to the base inline update without extra
            // checks.
            return base.UpdateInline(id, name, value);
        }

        protected override ValidateResult InlineValidate(IModelValidate model, string fieldName = null)
        {
            // Only object keys that name an IntegerLimitType get a range check here. All other
            // keys use the base validation.
            if (!EnumerationParam<IntegerLimitType>.Instance.HasKeyValue(model.ObjectKey))
                return base.InlineValidate(model, fieldName);
            switch ((IntegerLimitType)Enum.Parse(typeof(IntegerLimitType), model.ObjectKey))
            {
                case IntegerLimitType.SystemSettings:
                {
                    // Enum.Parse throws if PropertyKey is not a SettingKeyType name.
                    var key = (SettingKeyType)Enum.Parse(typeof (SettingKeyType), model.PropertyKey);
                    int limit;
                    // The upper limit is the stored setting, with "0" as the default. With that
                    // default, the only value accepted in the range check is 0. If the stored
                    // value does not parse as an integer, validation falls back to the base rule.
                    return int.TryParse(_systemSettingsService.GetSetting(model.ObjectKey, key, "0").Value, out limit)
                               ? model.ValidateRange(SettingKeyType.SystemTonerTrackingData.ToString(), 0, limit)
                               : base.InlineValidate(model, fieldName);
                }

                default:
                    return base.InlineValidate(model, fieldName);
            }
        }

        private TaskSettings GetTasksSettingsFromForm(int id)
        {
            var formGetter = new FormValueProvider(ControllerContext);

            // Every task flag starts as "false", and the run times start at 03:00 AM for reports
            // and 02:00 AM for quota resets. No form value is read into this object.
            var taskSettings = new TaskSettings()
                {
                    printQuotaLimits = "false",

                    lexmarkFirmware = "false",
                    lexmarkBackup = "false",

                    ricohDbBackup = "false",
                    ricohFirmwareCheckInterval = "false",
                    ricohFirmwareCheckUpdate = "false",

                    printkeyDbBackup = "false",

                    emulationReports = "false",

                    tonerCheck = "false",
                    lowTonerCheck = "false",
                    securitySyncUsers = "false",

                    schedReportsAll = "false",
                    schedReportDay = "false",
                    schedReportWeek = "false",
                    schedReportMonth = "false",
                    schedReportMonthEnd = "false",
                    schedReportQuarter = "false",
                    schedReportExecuteTime = "03:00 AM",
                    schedReportContinue = "false",

                    printQuotaReset = "false",
                    printQuotaReport = "false",
                    printQuotaLimitWarning = "false",
                    printQuotaResetOverLimits = "false",
                    printQuotaResetNoBudget = "false",
                    schedReportTimeChanges = "false",

                    printQuotaResetExecuteTime = "02:00 AM",
                    printQuotaResetDay = "false",
                    printQuotaResetWeek = "false",
                    printQuotaResetMonth = "false",
                    printQuotaResetMonthEnd = "false",
                    printQuotaResetQuarter = "false",
                    resetPrintQuota = "false"
                };
            return taskSettings;
        }


        private EmailServerSettings GetEmailSettingsFromForm(int id)
        {
            var formGetter = new FormValueProvider(ControllerContext);

            // Each field is the raw AttemptedValue string. GetValue returns null for a missing
            // key, so reading AttemptedValue on it throws.
            var emailSettings = new EmailServerSettings()
            {
                From = formGetter.GetValue("site-email-from").AttemptedValue,
                EmailServer = formGetter.GetValue("site-email-server").AttemptedValue,
                EmailServerPort = formGetter.GetValue("site-email-port").AttemptedValue,
                UserName = formGetter.GetValue("site-email-username").AttemptedValue,
                Password = formGetter.GetValue("site-email-password").AttemptedValue,
                TLSConnection = formGetter.GetValue("site-email-tls").AttemptedValue,
                Subject = formGetter.GetValue("site-email-subject").AttemptedValue,
                EmailFooter = formGetter.GetValue("site-email-html-footer").AttemptedValue,
                UnregisteredUserResponse = formGetter.GetValue("site-unregistered-user-email").AttemptedValue
            };

            return emailSettings;
        }

        private GeneralSettings GetGeneralSettingsFromForm(int id)
        {
            var formGetter = new FormValueProvider(ControllerContext);

            var generalSettings = new GeneralSettings()
            {
                Culture = formGetter.GetValue("site-culture").AttemptedValue,
                DateFormat = formGetter.GetValue("site-date-format").AttemptedValue,
                CompanyName = formGetter.GetValue("site-company-name").AttemptedValue,
                CompanyAddress = formGetter.GetValue("site-company-address").AttemptedValue,
                SecurityPin = formGetter.GetValue("site-security-pin").AttemptedValue,
                KpiStartDate = formGetter.GetValue("site-kpi-start-date").AttemptedValue,
                KpiEndDate = formGetter.GetValue("site-kpi-finish-date").AttemptedValue,
                CurrencySymbolFormat = formGetter.GetValue("site-currency-format").AttemptedValue,
                CurrencySymbolFormatMap = formGetter.GetValue("site-currency-format-map").AttemptedValue,
                ExportLimit = int.Parse(formGetter.GetValue("site-export-limit").AttemptedValue),
                AllowImportExternal = formGetter.GetValue("allow-import-external").AttemptedValue,
                AllowImportOfHierarchies = formGetter.GetValue("allow-import-hierarchies").AttemptedValue,
                EmailEnableSecurity = formGetter.GetValue("site-email-security-enabled").AttemptedValue,
                EmailSecurityRecipient = formGetter.GetValue("site-email-recipient").AttemptedValue,
                DisplayHierarchyName = formGetter.GetValue("site-display-hierarchy-name") != null,
                HierarchyTreeLabel = formGetter.GetValue("site-hierarchy-label").AttemptedValue,
                LoginTokenExpirationHours = int.Parse(formGetter.GetValue("site-token-expiration-hours").AttemptedValue),
                LogTonerTrackingData = formGetter.GetValue("site-enable-toner-logging")?.AttemptedValue == "on",
                TonerTrackingDataMaxMonths = int.Parse(formGetter.GetValue("site-store-toner-history-max-months").AttemptedValue),
                UseTonersForDevicesWithNoData = formGetter.GetValue("site-use-toners-for-no-history").AttemptedValue,
                HideUntrackedDevices = formGetter.GetValue("site-hide-devices-without-utilisation-history")?.AttemptedValue == "on",
                TonerWarningPercent = formGetter.GetValue("site-toner-warning-percent").AttemptedValue
            };

            return generalSettings;
        }
    }
}
