using System.Collections.Generic;
using System.Linq;
using BrareTra.RALNOTEC.CopyAuditModels;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Validation
{
    /// <summary>
    /// Why a network copier audit activity's limits are refused.
    /// </summary>
    public enum ReturnCode
    {
        NoLimitsSetInManual,
        NegativeLimit,
        DuplicateLimitPeriod
    }

    /// <summary>
    /// A failed result that names its return code as its message.
    /// </summary>
    public class ValidateSimpleResult : ValidateResult
    {
        public ValidateSimpleResult(ReturnCode code)
            : base(false, code.ToString())
        {
            Code = code;
        }

        public ReturnCode Code { get; private set; }
    }

    /// <summary>
    /// Checks the limits a network copier audit terminal enforces: no negative sheet count or period, and
    /// one limit per period.
    /// </summary>
    public static class ActivityLimitsHelpers
    {
        public static ValidateResult Validate(NCAActivity activity, List<Limit> limits)
        {
            if (limits == null)
                return new ValidateResult();
            if (limits.Any(l => l.limit < 0 || l.period < 0))
                return new ValidateSimpleResult(ReturnCode.NegativeLimit);
            if (limits.GroupBy(l => l.period).Any(g => g.Count() > 1))
                return new ValidateSimpleResult(ReturnCode.DuplicateLimitPeriod);
            return new ValidateResult();
        }
    }
}
