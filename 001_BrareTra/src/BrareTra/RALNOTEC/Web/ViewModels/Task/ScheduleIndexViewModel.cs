/*
 * Holds the schedule list's search text, optional task filter and hide-disabled switch, plus
 * ShcedulableTasksExist.
 */
namespace BrareTra.RALNOTEC.Web.ViewModels.Task
{
    public class ScheduleIndexViewModel
    {
        public string SearchText { get; set; }

        public int? TaskId { get; set; }

        public bool HideDisabled { get; set; }

        public bool ShcedulableTasksExist { get; set; }
    }
}
