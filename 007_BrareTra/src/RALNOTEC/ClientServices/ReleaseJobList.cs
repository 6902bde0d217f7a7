using System;
using System.Collections.Generic;

namespace BrareTra.RALNOTEC.ClientServices
{
    /// <summary>
    /// A list of jobs that are waiting to release
    /// </summary>
    [Serializable()]
    public class ReleaseJobList
    {
        /// <summary>
        /// Gets or sets the index of the current page
        /// </summary>
        public int PageIndex { get; set; }

        /// <summary>
        /// Gets or sets the count of pages that the paging control would produce
        /// </summary>
        public int PageCount { get; set; }

        /// <summary>
        /// Gets or sets the paged list of jobs
        /// </summary>
        public List<BrareTra.RALNOTEC.Models.SecureQueueJob> PagedList { get; set; }
    }
}
