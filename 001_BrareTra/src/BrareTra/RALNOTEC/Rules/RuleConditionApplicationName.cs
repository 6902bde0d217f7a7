using BrareTra.RALNOTEC.Models;
using System.Data.Entity.Core.Objects;
using System.Linq;

namespace BrareTra.RALNOTEC.Rules
{
    public class RuleConditionApplicationName : RuleConditionImplString
    {
        public RuleConditionApplicationName()
        {
            ConditionType = RuleConditionType.ApplicationName;
        }

        internal override bool Evaluate(RuleCriteria criteria)
        {
            // A missing match value never matches.
            if (MatchToValue == null)
                return false;

            // The application is the process the job was printed from.
            string s = criteria.Job.ProcessName;
            if (s == null)
                return false; // job shows here with no app name somehow so return that the condition does not match
            // Compared case-insensitively by default.
            return EvaluateString(s);
        }
    }
}
