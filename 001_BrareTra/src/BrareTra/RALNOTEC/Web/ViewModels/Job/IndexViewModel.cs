namespace BrareTra.RALNOTEC.Web.ViewModels.Job
{
    using BrareTra.RALNOTEC.Web.ViewModels.Shared;
    using System.Collections.Generic;

    /// <summary>
    /// Page model for the job list: the active search plus the searches the current user has saved.
    /// </summary>
    public class IndexViewModel
    {
        /// <summary>
        /// A plain int, so when no view has been recorded it reads as 0 rather than null.
        /// </summary>
        private int lastUsedJobDataViewId;
        private JobSearchCriteriaViewModel activeSearchCriteria;
        private List<JobSearchCriteriaViewModel> savedJobSearchCriteriaForUser;
        public int LastUsedJobDataViewId
        {
            get
            {
                return this.lastUsedJobDataViewId;
            }

            set
            {
                this.lastUsedJobDataViewId = value;
            }
        }

        public JobSearchCriteriaViewModel ActiveSearchCriteria
        {
            get
            {
                return this.activeSearchCriteria;
            }

            set
            {
                this.activeSearchCriteria = value;
            }
        }

        /// <summary>
        /// Unset until assigned; null and an empty list are both possible and should be handled
        /// alike by readers.
        /// </summary>
        public List<JobSearchCriteriaViewModel> SavedJobSearchCriteriaForUser
        {
            get
            {
                return this.savedJobSearchCriteriaForUser;
            }

            set
            {
                this.savedJobSearchCriteriaForUser = value;
            }
        }
    
        /// <summary>
        /// A saved search run again (JobController.Edit): the search as the page runs it, the first page
        /// of the jobs it finds, the saved search and its name, and the result view it asks for.
        /// </summary>
        public Models.JobSearch Search { get; set; }
        public Models.PaginatedResults<Models.JobListItem> SearchResult { get; set; }
        public Models.JobSearchCriteria SearchCriteria { get; set; }
        public string SearchCriteriaName { get; set; }
        public JobListView ResultView { get; set; }
    }

    /// <summary>
    /// How a search's jobs are listed: each job (the job search's detail list) or summed up.
    /// </summary>
    public enum JobListView
    {
        Detail,
        Summary
    }
}
