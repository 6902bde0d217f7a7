/*
 * Records one job activity: the queue, machine and spool job it concerns, and when it happened.
 */
using System;
using System.Web;
using System.ComponentModel.DataAnnotations;

namespace BrareTra.RALNOTEC.Models
{
    public class JobActivity : IModelValidate
    {
        //Properties
        public int JobActivityId { get; set; }
        public int QueueId { get; set; }
        public string MachineName { get; set; }
        public int SpoolJobId { get; set; }
        public DateTime ActivityDate { get; set; }

        public ValidateResult Validate()
        {
            // Validation reads no property, so every activity yields a default ValidateResult.
            return new ValidateResult();
        }
    }
}
