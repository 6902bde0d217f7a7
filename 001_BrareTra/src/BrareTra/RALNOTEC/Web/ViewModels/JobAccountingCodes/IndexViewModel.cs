using System;
using System.Collections.Generic;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Web.ViewModels.JobAccountingCodes
{
    /// <summary>
    /// Index view model for the job accounting codes
    /// </summary>
    public class IndexViewModel
    {
        /// <summary>
        /// Consists of list of job accounting code
        /// </summary>
        public List<JobAccountingCodeViewModel> AccountingCodeList { get; set; }

        /// <summary>
        /// The constructor leaves AccountingCodeList null, so callers must assign the list before
        /// the view enumerates it.
        /// </summary>
        public IndexViewModel()
        {

        }
    }
}
