using AutoMapper;
using BrareTra.RALNOTEC.Models;


namespace BrareTra.RALNOTEC.DataLayer
{
    /// <summary>
    /// Provides criteria for searching for tasks
    /// </summary>
    public class TaskSearchCriteria
    {
        /// <summary>
        /// Nullable, so null means no class was set, unlike the non-nullable SearchClass in
        /// TaskScheduledSearchCriteria.
        /// </summary>
        private PATaskClass? _taskClass;
        private string _filterText;

        /// <summary>
        /// The task class of tasks to search for [Notification, Release, Report, etc.]
        /// </summary>
        public PATaskClass? TaskClass
        {
            get => _taskClass;
            set => _taskClass = value;

        }

        /// <summary>
        /// Used to perform a partial match search on several text fields within the tasks
        /// </summary>
        public string FilterText
        {
            get => _filterText;
            // Stored as given with no trimming, so null and empty text stay distinct.
            set => _filterText = value;
        }
    }
}
