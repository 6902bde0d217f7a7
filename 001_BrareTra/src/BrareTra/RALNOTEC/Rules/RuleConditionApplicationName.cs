using BrareTra.RALNOTEC.Models;
using System.Data.Entity.Core.Objects;
using System.Linq;

namespace BrareTra.RALNOTEC.Rules
{
    public class RuleConditionApplicationName : RuleConditionImplString
    {
        public RuleConditionApplicationName()
        {
            ConditionType = NorlaRiaConditionType.ApplicationName;
        }

        internal override bool Evaluate(RuleCriteria criteria)
        {
            // A missing provider or match value never matches.
            if (criteria.DataProvider == null || MatchToValue == null)
                return false;
            GenericRealm genericRealm = new GenericRealm();
            IObjectSet<Application> objectSet = genericRealm.CreateObjectSet<Application>();
            PAHelper.ChangeRealmOwnership<Application>(objectSet, criteria.Realm);
            // The name is read from the realm's application table, not taken from the job's own
            // application object.
            string s = objectSet.Where(j => j.ApplicationId == criteria.DataProvider.CurrentJob.Application.ApplicationId).Select(j => j.ApplicationName).FirstOrDefault();
            if (s == null)
                return false; // job shows here with no app name somehow so return that the condition does not match
            // Compared case-insensitively by default.
            return EvaluateString(s);
        }
    }
}
