using System;
using System.Linq;

namespace BrareTra.RALNOTEC.Models
{
    /// <summary>
    /// Makes the validators that check a model against all of its rules before it is kept.
    /// </summary>
    public class ValidationFactory
    {
        public JobValidator CreateJobValidator()
        {
            return new JobValidator();
        }
    }

    /// <summary>
    /// A job checked against all of its rules (Job.Validate); where its custom field values' costs
    /// are counted on it, each of them must name a value. A job that fails throws, with the messages.
    /// </summary>
    public class JobValidator
    {
        public ValidateResult ValidateAllAndThrow(Job job, bool addCostsForCF)
        {
            ValidateResult result = job.Validate();
            if (addCostsForCF)
                result.AddRule(job.CustomFieldValues == null || job.CustomFieldValues.All(v => v.ValueId > 0), "Each custom field of the job must hold a value.");
            if (!result.Success)
                throw new ApplicationException(string.Join(" ", result.Errors.Select(e => e.Message)));
            return result;
        }
    }
}
