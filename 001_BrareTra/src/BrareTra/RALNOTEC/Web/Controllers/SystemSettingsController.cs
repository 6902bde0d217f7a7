/*
 * Serves the admin settings page and the AJAX actions behind it. Load builds one view model from
 * the stored settings groups, the two logos, the system ID and the database connection string. The
 * page then edits one field at a time: each inline action hands a field name and value to Update,
 * which reloads that model, binds and validates just that field, and lets a section-specific
 * delegate copy the model onto its settings group and save it. Other actions store uploaded logos
 * or device package zips and report package versions by scanning folders under the application
 * root.
 */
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
using BrareTra.Common.Exceptions;
using BrareTra.RALNOTEC.Web.ViewModels.SystemSettings;
using System.Collections.Specialized;
using System.Globalization;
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
        /// <summary>
        /// Reads and writes every settings group and both logos; Load, Update and the logo actions
        /// all go through it.
        /// </summary>
        private readonly ISettingsService _systemSettingsService;
        /// <summary>
        /// Used only by SendTestEmail, to send the test message and to fetch the reason when it
        /// fails.
        /// </summary>
        private readonly INotificationService _notificationService;
        private static readonly Logger Logger = LogManager.GetLogger("SystemSettings");

        public SystemSettingsController(
            ISettingsService systemSettingsService,
            INotificationService notificationService)
        {
            _systemSettingsService = systemSettingsService;
            _notificationService = notificationService;
        }

        public ActionResult Edit()
        {
            // The page's sections are the general, e-mail and task settings groups and the logos.
            return View(Load());
        }

        /// <summary>
        /// The view model of the stored settings (each group's defaults while none are stored).
        /// </summary>
        private SystemSettingsViewModel Load()
        {
            // A null result becomes an empty SystemSettings, and each null group below is replaced
            // with a new one, so the mappers never receive null.
            var settings = _systemSettingsService.GetAllSettings(false) ?? new SystemSettings();
            var model = new SystemSettingsViewModel();
            new GeneralSettingsMapper().MapToModel(model, settings.GeneralSettings ?? new GeneralSettings());
            new EmailSettingsMapper().MapToModel(model, settings.EmailSettings ?? new EmailServerSettings());
            new TaskSettingsMapper().MapToModel(model, settings.TaskSettings ?? new TaskSettings());
            // The logos are mapped as the service returns them; no default is substituted here.
            new EmailLogoMapper().MapToModel(model, _systemSettingsService.GetEmailLogo());
            new ReportLogoMapper().MapToModel(model, _systemSettingsService.GetReportLogo());
            model.InitDateTimeLists();
            model.SystemID = _systemSettingsService.GetSystemId();
            // A server database names its server and catalog; a file database (SQLite) is the
            // file on this machine.
            var connection = new System.Data.Common.DbConnectionStringBuilder { ConnectionString = System.Configuration.ConfigurationManager.ConnectionStrings["BrareTraEntities"]?.ConnectionString ?? "" };
            // Keys are matched without regard to case. For example, "Data Source=srv;Initial
            // Catalog=db" gives server "srv" and name "db", while "Data Source=app.db" has no
            // catalog, so the server is this machine's name and the name is "app.db".
            var catalog = (connection.TryGetValue("Initial Catalog", out var c) || connection.TryGetValue("Database", out c)) ? (string)c : null;
            connection.TryGetValue("Data Source", out var source);
            // With no connection string at all, the builder is empty, so the server is the machine
            // name and the database name stays null.
            model.DatabaseServer = catalog != null ? (string)source : Environment.MachineName;
            model.DatabaseName = catalog ?? (string)source;
            // Without a "User ID" entry the user is left null.
            model.DatabaseUser = connection.TryGetValue("User ID", out var user) ? (string)user : null;
            return model;
        }

        /// <summary>
        /// Turns a service ValidateResult into the JSON shape the page reads: Success plus the
        /// error messages as plain strings. Without AllowGet, MVC refuses to return this JSON to a
        /// GET request.
        /// </summary>
        private ActionResult Result(ValidateResult result)
        {
            return Json(new { result.Success, Errors = result.Errors.Select(e => e.Message) });
        }

        /// <summary>
        /// The package folder must exist; otherwise Directory.GetFileSystemEntries throws
        /// DirectoryNotFoundException, which the upload action's catch returns as its message.
        /// </summary>
        private void PopulateRicohSettings(RicohEmbeddedPackageInfoViewModel model)
        {
            // The package folder is rooted at the application root ("~"). Only ".zip" entries are
            // considered, matched without regard to case.
            foreach (var path in Directory.GetFileSystemEntries(Server.MapPath("~/ZipPackages/ricoh")))
            {
                if (!path.EndsWith(".zip", StringComparison.CurrentCultureIgnoreCase)) continue;
                var fileName = Path.GetFileName(path);
                // The version comes from the file name alone; an empty result marks the zip as
                // unversioned.
                var version = RicohEmbeddedPackageInfoViewModel.TryReadVersion(fileName);
                if (String.IsNullOrEmpty(version))
                    continue; // error, invalid anyway so will not be populated properly by the package admin
                model.AvailablePackages.Add(fileName);
                // Versions are compared part by part numerically, so LatestVersion ends up as the
                // greatest version among the valid zips.
                if (EmbeddedPackageVersion.Compare(version, model.LatestVersion) > 0)
                    model.LatestVersion = version;
            }
            // The ServerStatus folder is optional. When it is present, the first zip in the order
            // the file system returns gives the installed version: its name minus the
            // four-character extension, so "2.1.0.zip" and "2.1.0.ZIP" both give "2.1.0".
            if (Directory.Exists(Server.MapPath("~/Controllers/Ricoh/ServerStatus")))
            {
                foreach (var path in Directory.GetFileSystemEntries(Server.MapPath("~/Controllers/Ricoh/ServerStatus")))
                {
                    if (!path.EndsWith(".zip", StringComparison.CurrentCultureIgnoreCase)) continue;
                    var fileName = Path.GetFileName(path);
                    model.ServerStatusInstalledVersion = fileName.Substring(0, fileName.Length - ".zip".Length);
                    break;
                }
            }
        }

        /// <summary>
        /// Follows the same steps as PopulateRicohSettings, over the lexmark folders and with the
        /// Lexmark version reader.
        /// </summary>
        private void PopulateLexmarkSettings(LexmarkEmbeddedPackageInfoViewModel model)
        {
            foreach (var path in Directory.GetFileSystemEntries(Server.MapPath("~/ZipPackages/lexmark")))
            {
                if (!path.EndsWith(".zip", StringComparison.CurrentCultureIgnoreCase)) continue;
                var fileName = Path.GetFileName(path);
                var version = LexmarkEmbeddedPackageInfoViewModel.TryReadVersion(fileName);
                if (String.IsNullOrEmpty(version))
                    continue; // error, invalid anyway so will not be populated properly by the package admin
                model.AvailablePackages.Add(fileName);
                if (EmbeddedPackageVersion.Compare(version, model.LatestVersion) > 0)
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
            // The test message goes to the notification addresses of the stored e-mail settings.
            if (_notificationService.TestMessage())
                return Json(new { Success = true, Errors = new string[0] }, JsonRequestBehavior.AllowGet);
            // The failure reply appends the service's last error to a fixed sentence, in the same
            // Success/Errors shape as the success reply.
            return Json(new { Success = false, Errors = new[] { "The test e-mail was not sent. " + _notificationService.GetLastError() } }, JsonRequestBehavior.AllowGet);
        }

        [AjaxOnly, HttpPost, ValidateAntiForgeryToken]
        public ActionResult UpdateLexmarkPackage(HttpPostedFileBase file)
        {
            try
            {
                // A zero-length upload is rejected by throwing, so it reaches the same catch and
                // reply shape as a save or folder error.
                if (file.ContentLength <= 0)
                    throw new BrareTraException("No file uploaded");
                // Path.GetFileName drops any directory part sent by the client, so the zip lands
                // directly in the lexmark package folder and replaces any file with the same name.
                var targetPath = Server.MapPath("~/ZipPackages/lexmark/" + Path.GetFileName(file.FileName));
                file.SaveAs(targetPath);
                // The model is seeded with the uploaded name, and the folder scan then runs after
                // the save, so rebuildNeeded and latestVersion reflect the folder including the
                // new zip.
                var model = new LexmarkEmbeddedPackageInfoViewModel { AvailablePackages = { Path.GetFileName(file.FileName) } };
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
                // Errors are answered with PJson, a message and ValidateFailed, rather than the
                // Success/Errors shape used by the logo and inline actions.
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
                // Follows the same steps as the Lexmark upload, with the ricoh folder and the
                // Ricoh model.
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
            // A missing or empty file is answered in the Success/Errors shape before any bytes are
            // read or the service is called.
            if (file == null || file.ContentLength <= 0)
                return Json(new { Success = false, Errors = new[] { "No file uploaded" } });
            return Result(_systemSettingsService.UpdateEmailLogo(GetPNG(file)));
        }

        [AjaxOnly, HttpPost, ValidateAntiForgeryToken]
        public ActionResult UpdateReportLogo(HttpPostedFileBase file)
        {
            if (file == null || file.ContentLength <= 0)
                return Json(new { Success = false, Errors = new[] { "No file uploaded" } });
            return Result(_systemSettingsService.UpdateReportLogo(GetPNG(file)));
        }

        /// <summary>
        /// Copies the upload stream, from its current position, into a byte array. The bytes are
        /// passed on exactly as uploaded; nothing here checks or converts the image format.
        /// </summary>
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
            // Back to the product's logo.
            return Result(_systemSettingsService.ResetEamilLogo());
        }

        [AjaxOnly, HttpPost, ValidateAntiForgeryToken]
        public ActionResult ResetReportLogo()
        {
            return Result(_systemSettingsService.ResetReportLogo());
        }

        [AjaxOnly, HttpPost, ValidateAntiForgeryToken]
        public ActionResult UpdateInlineTaskSettings(string name, string value)
        {
            // Each section saves its own settings group.
            return Update(name, value, (model, settings) =>
            {
                // The mapper writes the model's task fields onto the stored group, or onto a new
                // one. Because the model came from Load, the saved group carries the one changed
                // field plus the values already stored.
                var tasks = settings.TaskSettings ?? new TaskSettings();
                new TaskSettingsMapper().MapToDomain(tasks, model);
                return _systemSettingsService.UpdateTaskSettings(tasks);
            });
        }


        [AjaxOnly, HttpPost, ValidateAntiForgeryToken]
        public ActionResult UpdateInlineEmail(int id, string name, string value)
        {
            return Update(name, value, (model, settings) =>
            {
                var email = settings.EmailSettings ?? new EmailServerSettings();
                new EmailSettingsMapper().MapToDomain(email, model);
                return _systemSettingsService.UpdateEmailSettings(email);
            });
        }

        [AjaxOnly, HttpPost, ValidateAntiForgeryToken]
        public ActionResult UpdateDateTimeInline(int id, string name, string value)
        {
            // Forwards to UpdateInline, so date-time fields are validated and saved through the
            // general settings group.
            return UpdateInline(1, name, value);
        }

        [AjaxOnly, HttpPost, ValidateAntiForgeryToken]
        public ActionResult UpdateInline(int id, string name, string value)
        {
            // For example, "2" or "six" is answered with only a message and nothing is saved,
            // while "3" or more goes on to Update. This rejection has no Success field, unlike the
            // replies from Update.
            if (name == "system-retain-toner-utilisation-history-months")
            {
                int months;
                if (!int.TryParse(value, out months) || months < 3)
                    return PJson(new {
                                         message =
                                             "Insufficient history requested, please enter at least 3 months of history."
                                 });
            }

            return Update(name, value, (model, settings) =>
            {
                var general = settings.GeneralSettings ?? new GeneralSettings();
                new GeneralSettingsMapper().MapToDomain(general, model);
                return _systemSettingsService.UpdateGeneralSettings(general);
            });
        }

        /// <summary>
        /// Sets the field named on the stored settings' view model, checks it, and saves the
        /// section's settings group.
        /// </summary>
        private ActionResult Update(string name, string value, Func<SystemSettingsViewModel, SystemSettings, ValidateResult> save)
        {
            // Because the model starts from the stored values, mapping the whole model back
            // changes only the named field.
            var model = Load();
            // Binds just the one named property from a single-entry value provider, parsed with
            // the current culture, so a decimal such as "1,5" is read according to the server's
            // culture settings.
            TryUpdateModel(model, new[] { name }, new NameValueCollectionValueProvider(new NameValueCollection { { name, value } }, CultureInfo.CurrentCulture));
            // Only this field's model-state errors are checked; if there are any, they are
            // returned and nothing is saved.
            if (!ModelState.IsValidField(name))
                return Json(new { Success = false, Errors = ModelState[name].Errors.Select(e => e.ErrorMessage) });

            // The settings are fetched again rather than reused from Load, and the delegate picks
            // its group and calls the matching service update. The settings cache is then
            // refreshed whether or not the save succeeded.
            var result = save(model, _systemSettingsService.GetAllSettings(false) ?? new SystemSettings());
            // The site's settings cache reads them again.
            CachedSettings.RefreshSettings();
            return Result(result);
        }
    }
}
