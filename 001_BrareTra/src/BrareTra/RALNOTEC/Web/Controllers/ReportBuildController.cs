using Microsoft.CSharp.RuntimeBinder;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Enums;
using BrareTra.RALNOTEC.ImportExport;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Reporting;
using BrareTra.RALNOTEC.Web.ViewModels.ImportExport;
using BrareTra.RALNOTEC.Web.ViewModels.ReportBuild;
using BrareTra.Web.Infrastructure;
using System;
using System.Configuration;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Mvc;

namespace BrareTra.RALNOTEC.Web.Controllers {
    [AuthorizeQUASATOSecurity(RequirePolicy = PAPolicies.CanViewReports, RequireFeature = PALicenseFeatures.Analyze)]
    public class ReportBuildController : BaseTaskController{
        private readonly IReportService _reportService;
        private readonly ISettingsRetrieveService _settingsService;

        public ReportBuildController(IReportService reportService, ISettingsRetrieveService settingsService){
            _reportService = reportService;
            _settingsService = settingsService;
        }

        [AuthorizeQUASATOSecurity(RequirePolicy = PAPolicies.CanManageReports)]
        [AjaxOrChildActionOnly]
        public ActionResult CancelBuild(int buildId){
            ReportBuild build = _reportService.GetReportBuild(buildId);
            if (build == null){
                return Json(new {
                    Message = "No build was found for the supplied identifier",
                    Success = false
                });
            }

            _reportService.CancelBuild(build);
            return Json(new {
                Success = true,
                Status = build.Status.GetDescription()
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
            
            switch (taskStatus.State){
            	case PATaskState.Waiting:
            		return Json(new {
            			ReportBuildId = 0,
            			Status = taskStatus.TaskType.GetDescription()
            		}, JsonRequestBehavior.AllowGet);
            	case PATaskState.Running:
            		return Json(new {
            			ReportBuildId = taskStatus.TargetReportBuildId(),
            			Status = taskStatus.TaskType.GetDescription()
            		}, JsonRequestBehavior.AllowGet);
            	case PATaskState.Complete:
            		var build = _reportService.GetReportBuild(taskStatus.TargetReportBuildId());
            		return Json(new {
            			ReportBuildId = build.ReportBuildId,
            			Status = build.Status.GetDescription()
            		}, JsonRequestBehavior.AllowGet);
            	case PATaskState.Failed:
            		return Json(new {
            			ReportBuildId = 0,
            			Status = taskStatus.TaskClass.GetDescription()
            		}, JsonRequestBehavior.AllowGet);
            	case PATaskState.Aborted:
            		return Json(new {
            			ReportBuildId = 0,
            			Status = taskStatus.TaskClass.GetDescription()
            		}, JsonRequestBehavior.AllowGet);
            	default:
            		return Json(new {
            			ReportBuildId = taskStatus.TargetReportBuildId(),
            			Status = taskStatus.TaskType.GetDescription()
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
            _reportService.DeleteReportBuilds(toDelete.Split(','));
            return Json(new {
                Succes = true
            });
        }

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

            var model = new DeliverReportRunViewModel {
                ReportBuildId = buildId,
                HelpTopic = HelpTopicUrlHelper.GetDitaUrl(Url.Action("Deliver"))
            };

            return PartialView(model);
        }

        [HttpPost]
        [AjaxOrChildActionOnly]
        public ActionResult Deliver(DeliverReportRunViewModel model, PAExportDestinationType destinationType) {
            PATaskStatus taskStatus = Reporting.ExportReport(model.ReportBuildId, model.Destination.CreateExportDestination(), model.Notes);
            Response.TrySkipIisCustomErrors = true;
            return Json(new {
                Success = (taskStatus.State != PATaskState.Failed),
                TaskStatus = taskStatus.State.GetDescription(),
                TaskStatusId = taskStatus.TaskStatusId,
                ErrorMessage = taskStatus.State == PATaskState.Failed ? taskStatus.ErrorMessages : null
            }, JsonRequestBehavior.AllowGet);
        }

        [AjaxOrChildActionOnly]
        [HttpGet]
        public ActionResult DeliveryConfig(PAExportDestinationType destinationType){
            BaseExportDestinationViewModel viewModel = null;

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

            if (build.Status != ReportBuildStatus.Complete) {
                return Json(new {
                    Message = string.Format("The report build \"{0}\" is not yet complete, it is marked as \"{1}\".", build.Name, build.Status.GetDescription()),
                    Success = false
                }, JsonRequestBehavior.AllowGet);
            }

            EvnoNiaType reportType = build.Type.GetReportType();

            string filename = build.Result.FileStoreKey;

            //toss path if present since it fails the file open
            if(filename.IndexOf(@"\") != -1) {
                int i = filename.LastIndexOf(@"\");
                filename = filename.Substring(i + 1);
            }

            //same check for forward slash, toss path if present
            if(filename.IndexOf(@"/") != -1) {
                int i = filename.LastIndexOf(@"/");
                filename = filename.Substring(i + 1);
            }

            string resultFile = Path.Combine(ConfigurationManager.AppSettings["WebFolder"], filename);
            if (!System.IO.File.Exists(resultFile)) {
                return Json(new {
                    Message = string.Format("The report build \"{0}\" is marked as complete, but no result file could be found.", build.Name),
                    Success = false
                }, JsonRequestBehavior.AllowGet);
            }

            const string contentType = "application/zip";

            string downloadFilename =
                build.Name.ReplaceChars("_", Path.GetInvalidFileNameChars())
                    .ReplaceChars("_", Path.GetInvalidPathChars()) + ".zip";

            return File(System.IO.File.ReadAllBytes(resultFile), contentType, downloadFilename);
        }

        [HttpGet]
        public ActionResult HtmlPreview(int buildId) {
            ReportBuild build = _reportService.GetReportBuild(buildId);
            HtmlPreviewModel model = GetModel(build, buildId);
            model.ActionName = "Preview";

            var path = Path.Combine(build.WorkingDirectory, "files", "HTML", build.Name, "Preview.htm");
            model.Content = AddBaseToAnchors(System.IO.File.ReadAllText(path), buildId);
            return View(model);
        }

        [HttpGet]
        public ActionResult HtmlPreviewImage(int buildId, string imageName) {
            ReportBuild build = _reportService.GetReportBuild(buildId);
            HtmlPreviewModel model = GetModel(build, buildId);
            model.ActionName = "GetPreviewImage";

            var path = Path.Combine(build.WorkingDirectory, "files", "HTML", build.Name, Path.GetFileName(imageName));
            return File(path, MimeMapping.GetMimeMapping(path));
        }

        [HttpGet]
        [AjaxOrChildActionOnly]
        public ActionResult HtmlPreviewPage(int buildId, int pageNumber) {
            ReportBuild build = _reportService.GetReportBuild(buildId);
            HtmlPreviewModel model = GetModel(build, buildId);
            model.ActionName = "GetPreviewPage";

            var path = Path.Combine(build.WorkingDirectory, "files", "HTML", build.Name, "Page" + (pageNumber - 1) + ".htm");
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
            PagedCollection<ReportBuild> builds = _reportService.GetIncompleteReportBuilds(pagingInfo);
            var viewModel = new ListViewModel {
                ReportBuilds = builds,
                PagingInfo = pagingInfo
            };
            return View(viewModel);
        }

        [HttpGet]
        public ActionResult InProgressIndex(){
            return View();
        }

        [AjaxOrChildActionOnly]
        public ActionResult InProgressList(PagingInfo pagingInfo){
            PagedCollection<PATaskStatus> inProgressTasks = TaskManager.GetReportTasksByState(
                pagingInfo, PATaskState.Waiting, PATaskState.Running);
            var viewModel = new InProgressListViewModel {
                TaskStatuses = inProgressTasks,
                Runnable = GetRunnableReports(),
                Deliverable = Reporting.GetDeliverableReportBuilds(),
                PagingInfo = pagingInfo
            };
            return View(viewModel);
        }

        [HttpGet]
        public ActionResult PdfPreview(int buildId) {
            return File(Reporting.GetReportBuildPdfPreview(buildId), "application/pdf");
        }

        private string AddBaseToAnchors(string html, int buildId) {
            string url = Url.Action("HtmlPreviewPage", new { buildId, pageNumber = 0 });

            string result = Regex.Replace(html, @"(<a[^>]*>)", m => {
                return m.Value.Contains("http://")
                    ? m.Value
                    : Regex.Replace(m.Value, @"#Page(\d+)", url + "Page$1");
            }, RegexOptions.IgnoreCase);

            return result;
        }

        private HtmlPreviewModel GetModel(ReportBuild build, int buildId) {
            if (build == null) {
                throw new Exception(string.Format("No build was found for the identifier {0}.", buildId));
            }

            //check for empty ReportWorkingDirectoy. \1\HTML - if missing anything return error
            if(!Directory.Exists(Path.Combine(build.WorkingDirectory, "files", "HTML"))) {
                throw new Exception("The report results were not generated correctly. This report will have an Error status.");
            }

            return new HtmlPreviewModel();
        }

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
