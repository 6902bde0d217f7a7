using System.Web;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Rules
{
    /// <summary>
    /// Holds the authentication option chosen by a rule. Execute changes nothing, so callers must
    /// read AuthOption themselves.
    /// </summary>
    public class RuleActionSetAuthType : RuleActionImpl
    {
        public PAAuthenticationOption AuthOption { get; set; }

        public override bool CanCombine { get { return true; } }

        internal override bool Execute(RuleResults result, RuleCriteria criteria)
        {
            //NOOP
            return true;
        }

        public override ValidateResult Validate()
        {
            return null;
        }
    }
}
