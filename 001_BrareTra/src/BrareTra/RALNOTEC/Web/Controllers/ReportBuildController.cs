/*
 * Serves the pages and JSON endpoints for report builds. It lists complete, incomplete and
 * in-progress builds, polls and cancels build tasks, and delivers a finished build to an export
 * destination. It also downloads a build's PDF and HTML results as one zip and previews its HTML
 * or PDF. Build records come from the report service, and task states come from the task service
 * held by the base controller. The HTML preview actions share GetModel for their checks and
 * AddBaseToAnchors to turn in-page links into HtmlPreviewPage requests, while the two index pages
 * keep the "show mine only" choice in TempData.
 */
using Microsoft.CSharp.RuntimeBinder;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Enums;
using BrareTra.RALNOTEC.ImportExport;
using BrareTra.RALNOTEC.Localization;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Reporting;
using BrareTra.RALNOTEC.Tasks;
using BrareTra.RALNOTEC.Web.ViewModels.ImportExport;
using BrareTra.RALNOTEC.Web.ViewModels.ReportBuild;
using BrareTra.Web.Infrastructure;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Mvc;

namespace BrareTra.RALNOTEC.Web.Controllers {
    /// <summary>
    /// Every action needs the report-viewing policy and the Analyze feature; actions that change
    /// builds add the CanManageReports policy on top of these.
    /// </summary>
    [AuthorizeQUASATOSecurity(RequirePolicy = PAPolicies.CanViewReports, RequireFeature = PALicenseFeatures.Analyze)]
    public class ReportBuildController : BaseTaskController{
        private readonly IReportService _reportService;
        private readonly ISettingsRetrieveService _settingsService;

        /// <summary>
        /// _taskService, used throughout, is held by the base controller; the settings service is
        /// passed to the base and also kept here, while the base's second argument is given as
        /// null.
        /// </summary>
        public ReportBuildController(IReportService reportService, ISettingsRetrieveService settingsService, IPATaskService taskService)
            : base(taskService, null, settingsService){
            _reportService = reportService;
            _settingsService = settingsService;
        }

        [AuthorizeQUASATOSecurity(RequirePolicy = PAPolicies.CanManageReports)]
        [AjaxOrChildActionOnly]
        public ActionResult CancelBuild(int buildId){
            PATaskStatus build = _taskService.GetStatusById(buildId);
            if (build == null){
                return Json(new {
                    Message = "No build was found for the supplied identifier",
                    Success = false
                });
            }

            // The status is read again after cancelling, so the reply shows the state that follows
            // the cancel rather than the one fetched before it.
            _taskService.CancelStatus(buildId);
            return Json(new {
                Success = true,
                Status = _taskService.GetStatusById(buildId).State.ToString()
            });
        }

        [AjaxOrChildActionOnly]
        public ActionResult CancelDelivery(int taskStatusId){
            PATaskStatus taskStatus = TaskManager.GetTaskStatus(taskStatusId);
            if (taskStatus == null){
                return Json(new {
                    Message = "No delivery task was found for the supplied identifier",
                    Success = false
                });
            }

            TaskManager.CancelTaskStatus(taskStatus);
            // Status is read from the same object that was passed to CancelTaskStatus rather than
            // refetched as in CancelBuild, and it uses the description text instead of the enum
            // name.
            return Json(new {
                Success = true,
                Status = taskStatus.State.GetDescription()
            });
        }

        [HttpGet]
        [AjaxOrChildActionOnly]
        public ActionResult CheckBuildStatus(int taskStatusId){
            PATaskStatus taskStatus = TaskManager.GetTaskStatus(taskStatusId);
            if (taskStatus == null){
                return Json(new{
                    Message = "No build task was found for the supplied identifier",
                    Success = false
                }, JsonRequestBehavior.AllowGet);
            }
            
            // Only a finished task (Successful or SuccessfulWithErrors) has its build loaded.
            // Waiting, failed and cancelled tasks report id 0, so a poller knows no build is
            // ready, and running or other states report the target id without loading the build.
            // For example, a Running task targeting build 17 returns ReportBuildId 17 with Status
            // "Running".
            switch (taskStatus.State){
            	case PATaskState.WaitingToRun:
            		return Json(new {
            			ReportBuildId = 0,
            			Status = taskStatus.State.ToString()
            		}, JsonRequestBehavior.AllowGet);
            	case PATaskState.Running:
            		return Json(new {
            			ReportBuildId = taskStatus.TargetReportBuildId(),
            			Status = taskStatus.State.ToString()
            		}, JsonRequestBehavior.AllowGet);
            	case PATaskState.Successful:
            	case PATaskState.SuccessfulWithErrors:
            		// Here Status comes from the build record's own description, not from the task
            		// state.
            		var build = _reportService.GetReportBuild(taskStatus.TargetReportBuildId());
            		return Json(new {
            			ReportBuildId = build.ReportBuildId,
            			Status = build.Status.GetDescription()
            		}, JsonRequestBehavior.AllowGet);
            	case PATaskState.Unsuccessful:
            		return Json(new {
            			ReportBuildId = 0,
            			Status = taskStatus.State.ToString()
            		}, JsonRequestBehavior.AllowGet);
            	case PATaskState.Cancelled:
            		return Json(new {
            			ReportBuildId = 0,
            			Status = taskStatus.State.ToString()
            		}, JsonRequestBehavior.AllowGet);
            	default:
            		return Json(new {
            			ReportBuildId = taskStatus.TargetReportBuildId(),
            			Status = taskStatus.State.ToString()
            		}, JsonRequestBehavior.AllowGet);
            }
        }

        [HttpGet]
        public ActionResult CompleteIndex(bool? showMineOnly = null) {
            var viewModel = new IndexViewModel {
                ShowMineOnly = ShowMineOnly(showMineOnly)
            };
            return View(viewModel);
        }

        [AjaxOrChildActionOnly]
        public ActionResult CompleteList(PagingInfo pagingInfo){
            // The same PagingInfo instance goes to the view, so the pager shows the page that was
            // queried.
            var builds = _reportService.GetCompleteReportBuilds(pagingInfo);
            var viewModel = new ListViewModel {
                ReportBuilds = builds,
                PagingInfo = pagingInfo
            };
            return View(viewModel);
        }

        [AuthorizeQUASATOSecurity(RequirePolicy = PAPolicies.CanManageReports)]
        [AjaxOnly]
        [HttpPost]
        public ActionResult Delete(int buildId){
            ReportBuild build = _reportService.GetReportBuild(buildId);
            if (build == null){
                return Json(new {
                    Message = "No build was found for the supplied identifier",
                    Success = false
                });
            }

            // The reply's Status is taken from the object loaded before the delete, so it is the
            // status the build had at that time.
            _reportService.DeleteReportBuild(build);

            return Json(new {
                Success = true,
                Status = build.Status.GetDescription()
            });
        }

        [ValidateAntiForgeryToken]
        [AjaxOnly]
        [AuthorizeQUASATOSecurity(RequirePolicy = PAPolicies.CanManageReports)]
        [HttpPost]
        public ActionResult BulkDeleteCompletedReportBuilds(string toDelete)
        {
            // The ids arrive as one comma-separated string and are handed on as strings, without
            // trimming or parsing.
            _reportService.DeleteReportBuilds(toDelete.Split(','));
            return Json(new {
                Succes = true
            });
        }

        /// <summary>
        /// The report builds: their runs, files and deliveries.
        /// </summary>
        private IReportService Reporting => _reportService;

        /// <summary>
        /// The tasks: their statuses and their cancelling.
        /// </summary>
        private IPATaskService TaskManager => _taskService;

        [HttpGet]
        [AjaxOrChildActionOnly]
        public ActionResult Deliver(int buildId, PAExportDestinationType destinationType = PAExportDestinationType.Email) {
            ReportBuild build = _reportService.GetReportBuild(buildId);
            if (build == null) {
                return Json(new {
                    Message = "No build was found for the supplied identifier",
                    Success = false
                }, JsonRequestBehavior.AllowGet);
            }

            // The form is built for the requested destination type, which is Email when none is
            // given, and it shows the build's report name.
            var model = new DeliverReportRunViewModel(destinationType) {
                ReportBuildId = buildId,
                ReportDocumentName = build.ReportName
            };

            return PartialView(model);
        }

        [HttpPost]
        [AjaxOrChildActionOnly]
        public ActionResult Deliver(DeliverReportRunViewModel model, PAExportDestinationType destinationType) {
            // the destination's fields (DeliverTo.*) bound to the form of its kind
            model.DestinationModel = new ExportDestinationViewModelFactory().Create(destinationType);
            // The dynamic cast makes TryUpdateModel bind against the destination's concrete type
            // at runtime rather than the base type, so the fields of that kind are filled.
            TryUpdateModel((dynamic)model.DestinationModel, "DeliverTo");
            // Only an Unsuccessful task counts as failure and returns the task's message; the
            // returned TaskStatusId lets the client poll the task or cancel it through
            // CancelDelivery.
            PATaskStatus taskStatus = Reporting.ExportReport(model.ReportBuildId, model.Destination.CreateExportDestination(), model.Notes);
            // This stops IIS from replacing the JSON body with its own error page when the
            // response carries an error status code.
            Response.TrySkipIisCustomErrors = true;
            return Json(new {
                Success = (taskStatus.State != PATaskState.Unsuccessful),
                TaskStatus = taskStatus.State.GetDescription(),
                TaskStatusId = taskStatus.TaskStatusId,
                ErrorMessage = taskStatus.State == PATaskState.Unsuccessful ? taskStatus.Message : null
            }, JsonRequestBehavior.AllowGet);
        }

        [AjaxOrChildActionOnly]
        [HttpGet]
        public ActionResult DeliveryConfig(PAExportDestinationType destinationType){
            BaseExportDestinationViewModel viewModel = null;

            // Only Email gets a prefilled model: the EmailSubjectLine setting is formatted with an
            // empty first argument and the current date and time, and the body comes from
            // EmailBody. Other types render with a null model, in the partial view named
            // "DeliveryConfig_" plus the enum name, such as DeliveryConfig_Email.
            switch (destinationType){
                case PAExportDestinationType.Email:
                    viewModel = new EmailDestinationViewModel {
                        SubjectLine = string.Format(ConfigurationManager.AppSettings.Get("EmailSubjectLine"), string.Empty,
                            DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToShortTimeString()),
                        Body = ConfigurationManager.AppSettings.Get("EmailBody")
                    };
                    break;
            }

            return PartialView("DeliveryConfig_" + destinationType, viewModel);
        }

        [HttpGet]
        public ActionResult Download(int buildId) {
            ReportBuild build = _reportService.GetReportBuild(buildId);
            if (build == null) {
                return Json(new {
                    Message = "No build was found for the supplied identifier",
                    Success = false
                }, JsonRequestBehavior.AllowGet);
            }

            // The checks run in order: missing build, then not Complete, then result files absent.
            // Each one returns JSON rather than a file, so the client must inspect the response.
            if (build.Status != ReportBuildStatus.Complete) {
                return Json(new {
                    Message = string.Format("The report build \"{0}\" is not yet complete, it is marked as \"{1}\".", build.Name, build.Status.GetDescription()),
                    Success = false
                }, JsonRequestBehavior.AllowGet);
            }

            // Its result is the PDF and HTML payload it names.
            if (!build.PathsExist()) {
                return Json(new {
                    Message = string.Format("The report build \"{0}\" is marked as complete, but no result file could be found.", build.Name),
                    Success = false
                }, JsonRequestBehavior.AllowGet);
            }

            const string contentType = "application/zip";

            // Characters that Path reports as invalid in file names and in paths are given to
            // ReplaceChars with "_", and ".zip" is appended.
            string downloadFilename =
                build.Name.ReplaceChars("_", Path.GetInvalidFileNameChars())
                    .ReplaceChars("_", Path.GetInvalidPathChars()) + ".zip";

            using (var zipped = new MemoryStream()) {
                // leaveOpen true keeps the MemoryStream usable after the archive is disposed.
                // Disposing the archive writes its directory, so ToArray must come after the inner
                // using ends. Entries use bare file names, which puts both files at the zip's
                // root.
                using (var zip = new ZipArchive(zipped, ZipArchiveMode.Create, true)) {
                    zip.CreateEntryFromFile(build.PdfPayloadPath, Path.GetFileName(build.PdfPayloadPath));
                    zip.CreateEntryFromFile(build.HtmlPayloadPath, Path.GetFileName(build.HtmlPayloadPath));
                }
                return File(zipped.ToArray(), contentType, downloadFilename);
            }
        }

        [HttpGet]
        public ActionResult HtmlPreview(int buildId) {
            ReportBuild build = _reportService.GetReportBuild(buildId);
            // GetModel throws when the build is missing or its HTML payload file is absent, so the
            // preview actions fail with an exception instead of a JSON message.
            HtmlPreviewModel model = GetModel(build, buildId);
            model.ActionName = "Preview";

            var path = build.HtmlPayloadPath;
            // the build's HTML is rendered into a zip: the page is its entry
            using (var zip = ZipFile.OpenRead(path))
            using (var html = new StreamReader(zip.Entries.First().Open()))
                model.Content = AddBaseToAnchors(html.ReadToEnd(), buildId);
            return View(model);
        }

        [HttpGet]
        public ActionResult HtmlPreviewImage(int buildId, string imageName) {
            ReportBuild build = _reportService.GetReportBuild(buildId);
            HtmlPreviewModel model = GetModel(build, buildId);
            model.ActionName = "GetPreviewImage";

            // Path.GetFileName drops any directory part of imageName, so the image is looked up
            // beside the HTML payload. The model is built only for GetModel's checks and is not
            // used in the response.
            var path = Path.Combine(Path.GetDirectoryName(build.HtmlPayloadPath), Path.GetFileName(imageName));
            return File(path, MimeMapping.GetMimeMapping(path));
        }

        [HttpGet]
        [AjaxOrChildActionOnly]
        public ActionResult HtmlPreviewPage(int buildId, int pageNumber) {
            ReportBuild build = _reportService.GetReportBuild(buildId);
            HtmlPreviewModel model = GetModel(build, buildId);
            model.ActionName = "GetPreviewPage";
            model.CurrentPage = pageNumber;

            // Requested pages count from 1 while the files count from 0: pageNumber 3 reads
            // Page2.htm from the HTML payload's directory.
            var path = Path.Combine(Path.GetDirectoryName(build.HtmlPayloadPath), "Page" + (pageNumber - 1) + ".htm");
            model.Content = AddBaseToAnchors(System.IO.File.ReadAllText(path), buildId);
            return PartialView(model);
        }

        [HttpGet]
        public ActionResult IncompleteIndex(bool? showMineOnly = null) {
            var viewModel = new IndexViewModel {
                ShowMineOnly = ShowMineOnly(showMineOnly)
            };
            return View(viewModel);
        }

        [AjaxOrChildActionOnly]
        public ActionResult IncompleteList(PagingInfo pagingInfo){
            int count;
            // Incomplete means Unsuccessful or Cancelled; the total count that comes out is not
            // used.
            List<PATaskStatus> builds = _reportService.GetReportBuildHistory(
                new List<PATaskState> { PATaskState.Unsuccessful, PATaskState.Cancelled }, pagingInfo, out count);
            var viewModel = new ListViewModel {
                ReportBuilds = new IncompleteListItemMapper().MapToModel(builds),
                PagingInfo = pagingInfo
            };
            return View(viewModel);
        }

        [HttpGet]
        public ActionResult InProgressIndex(){
            // the page reads the session's province (none in this program: 0)
            if (Session[ASP.PA7Session.SelectedProvince] == null)
                Session[ASP.PA7Session.SelectedProvince] = 0L;
            return View();
        }

        [AjaxOrChildActionOnly]
        public ActionResult InProgressList(PagingInfo pagingInfo){
            int count;
            List<PATaskStatus> inProgressTasks = _reportService.GetReportBuildHistory(
                new List<PATaskState> { PATaskState.WaitingToRun, PATaskState.Running }, pagingInfo, out count);
            var viewModel = new InProgressListViewModel {
                TaskStatuses = new InProgressListItemMapper().MapToModel(inProgressTasks),
                PagingInfo = pagingInfo
            };
            return View(viewModel);
        }

        [HttpGet]
        public ActionResult PdfPreview(int buildId) {
            // The PDF bytes come straight from the report service and are sent with no download
            // file name.
            return File(Reporting.GetReportBuildPdfPreview(buildId), "application/pdf");
        }

        private string AddBaseToAnchors(string html, int buildId) {
            // The base is the HtmlPreviewPage address with pageNumber 0, so each rewritten link
            // appends its page marker to that address.
            string url = Url.Action("HtmlPreviewPage", new { buildId, pageNumber = 0 });

            string result = Regex.Replace(html, @"(<a[^>]*>)", m => {
                return m.Value.Contains("http://")
                    ? m.Value
                    : Regex.Replace(m.Value, @"#Page(\d+)", url + "Page$1");
            }, RegexOptions.IgnoreCase);

            return result;
        }

        private HtmlPreviewModel GetModel(ReportBuild build, int buildId) {
            // Both failures throw plain Exceptions carrying a message, so a preview request ends
            // in an error response rather than JSON.
            if (build == null) {
                throw new Exception(string.Format("No build was found for the identifier {0}.", buildId));
            }

            //check for the HTML payload - if missing return error
            if(!System.IO.File.Exists(build.HtmlPayloadPath)) {
                throw new Exception("The report results were not generated correctly. This report will have an Error status.");
            }

            // The display name comes from ReportName, not from the build's Name.
            return new HtmlPreviewModel { ReportBuildId = buildId, Name = build.ReportName };
        }

        /// <summary>
        /// An explicit argument wins and is stored in TempData. Otherwise a stored value is read
        /// and written back, because TempData drops an entry once it is read, and with neither the
        /// result is true. Visiting with showMineOnly=false and later with no argument still gives
        /// false.
        /// </summary>
        private bool ShowMineOnly(bool? showMineOnly) {
            if (showMineOnly.HasValue) {
                TempData["ShowMineOnly"] = showMineOnly;
                return showMineOnly.Value;
            }

            if (TempData["ShowMineOnly"] != null) {
                bool value = (bool) TempData["ShowMineOnly"];
                TempData["ShowMineOnly"] = value;
                return value;
            }
            return true;
        }
        
    }
}
