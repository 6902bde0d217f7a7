/*
 * Carries scheduled-task search filters: text, an optional task id, a hide-disabled flag and a
 * non-nullable task class.
 */
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.DataLayer
{
    public class TaskScheduledSearchCriteria
    {
        public string SearchText { get; set; }
        public int? TaskId { get; set; }
        public bool HideDisabled { get; set; }

        public PATaskClass SearchClass { get; set; }
    }
}
