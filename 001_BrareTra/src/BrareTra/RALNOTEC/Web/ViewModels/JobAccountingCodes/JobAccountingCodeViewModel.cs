using System;
using System.ComponentModel.DataAnnotations;
using BrareTra.RALNOTEC.WebResources.Job;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Web.ViewModels.JobAccountingCodes
{
    /// <summary>
    /// Represents the JobAccountingCodeViewModel for a job accounting code
    /// </summary>
    public class JobAccountingCodeViewModel
    {
        /// <summary>
        /// Consists of function of the job code 
        /// </summary>
        public PAJobType JobType { get; set; }

        /// <summary>
        /// Consists of the job code description
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Consists of the job accounting code
        /// </summary>
        [MaxLength(50, ErrorMessageResourceName="AccountingCodeTooLong", ErrorMessageResourceType=typeof(Index))] // The value must not exceed 50
        public string AccountingCode { get; set; }

        /// <summary>
        /// The constructor leaves JobType at its default enum value and leaves Description and
        /// AccountingCode null until they are mapped or bound.
        /// </summary>
        public JobAccountingCodeViewModel()
        {

        }
    }
}
