/*
 * Records one job accounting run: its date, the count of jobs accounted, whether it succeeded and
 * an optional task status.
 */
using System;
using System.Web;

namespace BrareTra.RALNOTEC.Models
{
    //Model
    public class JobAccountingRun : IModelValidate
    {
        //Properties
        public DateTime AccountedDate {get;set;}
        public int AccountedJobCount {get;set;}
        public int JobAccountingRunId {get;set;}
        public int? TaskStatusId { get; set; }
        public bool Success { get; set; }

        //Constructors
        public JobAccountingRun() { }

        public ValidateResult Validate()
        {
            // Validation reads no property, so every run yields a default ValidateResult.
            return new ValidateResult();
        }
    }
}
