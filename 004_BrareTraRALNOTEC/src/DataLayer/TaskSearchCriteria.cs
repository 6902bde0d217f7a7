/*
 * Carries task search filters: an optional task class and filter text.
 */
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.DataLayer
{
    public class TaskSearchCriteria
    {
        public PATaskClass? TaskClass { get; set; }
        public string FilterText { get; set; }
    }
}
