/*
 * Record of one job accounting run: its date, job count, id, optional task status and success
 * flag.
 */
using System;

namespace BrareTra.RALNOTEC.Models
{
    public class JobAccountingRun : IModelValidate
    {
        public DateTime AccountedDate { get; set; }
        public int AccountedJobCount { get; set; }
        public int JobAccountingRunId { get; set; }
        public int? TaskStatusId { get; set; }
        public bool Success { get; set; }

        /// <summary>
        /// Returns a new result without examining any field.
        /// </summary>
        public ValidateResult Validate()
        {
            ValidateResult result = new ValidateResult();

            return result;

        }
    }
}
