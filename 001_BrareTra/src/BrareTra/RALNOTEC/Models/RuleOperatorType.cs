using System.ComponentModel.DataAnnotations;

namespace BrareTra.RALNOTEC.Models
{
    public enum RuleOperatorType
    {
        //rules on simple values (job size, jobtype etc.)
        Is = 0,
        IsNot,
        IsGreaterThan,
        IsGreaterThanOrEqual,
        IsLessThan,
        IsLessThanOrEqual,

        //rules on strings (job name, etc.)
        Contains,
        DoesNotContain,
        StartsWith,
        EndsWith,

        //rules on ranges (values or dates)
        IsInRange,
        IsNotInRange
    }
}
