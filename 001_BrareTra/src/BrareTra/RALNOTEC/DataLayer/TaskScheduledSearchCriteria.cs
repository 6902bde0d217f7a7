using System.Data.Entity;
using System.Linq;
using AutoMapper;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.DataLayer
{
    /// <summary>
    /// Provides the criteria for performing a task schedule search
    /// </summary>
    public class TaskScheduledSearchCriteria
    {
        private string _searchText;
        /// <summary>
        /// Nullable, so null means no task id was set, while zero remains a real value.
        /// </summary>
        private int? _taskId;
        /// <summary>
        /// Defaults to false when not set.
        /// </summary>
        private bool _hideDisabled;
        /// <summary>
        /// Unlike TaskSearchCriteria.TaskClass this is not nullable, so an unset class takes the
        /// enum's zero member.
        /// </summary>
        private PATaskClass _searchClass;

        /// <summary>
        /// The search text used to perform a partial match on in several task fields
        /// </summary>
        public string SearchText
        {
            get => _searchText;
            set => _searchText = value;
        }

        /// <summary>
        /// Narrows a search down to a specific task by it's id
        /// </summary>
        public int? TaskId
        {
            get => _taskId;
            set => _taskId = value;
        }

        /// <summary>
        /// Tasks that have been disabled, will be excluded from lists if true
        /// </summary>
        public bool HideDisabled
        {
            get => _hideDisabled;
            set => _hideDisabled = value;
        }

        /// <summary>
        /// Search by the task class assigned [Release, Notify, Report]
        /// </summary>
        public PATaskClass SearchClass
        {
            get => _searchClass;
            // A plain enum, so there is no null state here.
            set => _searchClass = value;
        }
    }
}
