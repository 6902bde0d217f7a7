/*
 * Carries the form for creating a schedule, on top of the shared fields of BaseScheduleViewModel.
 * Name and TaskId have Required checks whose error text comes from the ScheduleCreate resources
 * InvalidName and InvalidTask. TasksList supplies the task choices.
 */
namespace BrareTra.RALNOTEC.Web.ViewModels.Task
{
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using BrareTra.RALNOTEC.Web.ViewModels.Shared;
    using BrareTra.RALNOTEC.WebResources.Task;

    public class ScheduleCreateViewModel : BaseScheduleViewModel
    {
        public ScheduleCreateViewModel()
        {
        }

        public bool CanChangeTask { get; set; }

        [Required(ErrorMessageResourceType = typeof(ScheduleCreate), ErrorMessageResourceName = "InvalidName")]
        public string Name { get; set; }

        [Required(ErrorMessageResourceType = typeof(ScheduleCreate), ErrorMessageResourceName = "InvalidTask")]
        public int TaskId { get; set; }

        public List<ListItemViewModel> TasksList { get; set; }
        public bool Enabled { get; set; }
    }
}
