/*
 * Record of one job activity: which queue, machine and spool job it involved, and when.
 */
using System;

namespace BrareTra.RALNOTEC.Models
{
    public class JobActivity : IModelValidate
    {
        public int JobActivityId { get; set; }
        public int QueueId { get; set; }
        public string MachineName { get; set; }
        public int SpoolJobId { get; set; }
        public DateTime ActivityDate { get; set; }

        /// <summary>
        /// Returns a new result; no field is checked.
        /// </summary>
        public ValidateResult Validate()
        {
            ValidateResult result = new ValidateResult();

            return result;

        }
    }
}
