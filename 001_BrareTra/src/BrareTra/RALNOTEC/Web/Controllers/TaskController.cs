using System.Linq;
using System.Web.Mvc;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Tasks;
using BrareTra.RALNOTEC.Web.ViewModels.Task;
using BrareTra.Web.Infrastructure;

namespace BrareTra.RALNOTEC.Web.Controllers
{
    /// <summary>
    /// The task screens: the running tasks, the history of the runs, a schedule edited. The views
    /// ~/Views/Task/* and Url.Action("Virtual_HistoryList", "Task") name it; only those actions are here.
    /// </summary>
    [AuthorizeQUASATOSecurity(RequirePolicy = PAPolicies.BrareTraAdmin)]
    public class TaskController : BaseTaskController
    {
        public TaskController(IPATaskService taskService, INotifyTaskService notifyService, ISettingsRetrieveService settingsService)
            : base(taskService, notifyService, settingsService)
        {
        }

        [HttpGet]
        public ActionResult RunningIndex()
        {
            return View(new RunningIndexViewModel());
        }

        /// <summary>
        /// The runs of all tasks, or of the task taskId, one page.
        /// </summary>
        [HttpGet]
        public ActionResult HistoryList(int? taskId, PagingInfo pagingInfo)
        {
            return View(HistoryPage(taskId, pagingInfo));
        }

        /// <summary>
        /// The rows the history grid reloads (its data url).
        /// </summary>
        [HttpGet]
        public ActionResult Virtual_HistoryList(int? taskId, PagingInfo pagingInfo)
        {
            PA7WebGridPage page = HistoryPage(taskId, pagingInfo);
            return Json(new { items = page.Items, total = page.TotalItemCount }, JsonRequestBehavior.AllowGet);
        }

        [HttpGet]
        public ActionResult ScheduleEdit(int id)
        {
            PATaskSchedule schedule = _taskService.GetSchedule(id);
            if (schedule == null)
                return HttpNotFound();
            ScheduleEditViewModel model = new ScheduleEditMapper().MapToModel(schedule);
            model.TasksList = _taskService.ListSchedulableTasks().Select(t => new ListItemMapper().MapToModel(t)).ToList();
            return View(model);
        }

        /// <summary>
        /// Saves the schedule's name, task, enabled flag and timing (ScheduleEditMapper).
        /// </summary>
        [HttpPost]
        public ActionResult ScheduleEdit(ScheduleEditViewModel model)
        {
            PATaskSchedule schedule = _taskService.GetSchedule(model.TaskScheduleId);
            if (schedule == null)
                return HttpNotFound();
            if (ModelState.IsValid)
            {
                new ScheduleEditMapper().MapToDomain(schedule, model);
                ValidateResult result = _taskService.UpdateSchedule(schedule);
                if (result.Success)
                    return RedirectToAction("ScheduleEdit", new { id = model.TaskScheduleId });
                foreach (var error in result.Errors)
                    ModelState.AddModelError(error.Field ?? string.Empty, error.Message);
            }
            model.TasksList = _taskService.ListSchedulableTasks().Select(t => new ListItemMapper().MapToModel(t)).ToList();
            return View(model);
        }
    }
}
