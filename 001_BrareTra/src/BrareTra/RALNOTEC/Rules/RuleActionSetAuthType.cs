using System.Web;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Rules
{
    /// <summary>
    /// Holds the authentication option chosen by a rule; Execute puts it on the results.
    /// </summary>
    public partial class RuleActionSetAuthType : RuleActionImpl
    {
        public PAAuthenticationOption AuthOption { get { return (PAAuthenticationOption)Parameter3; } set { Parameter3 = (int)value; } }

        public override bool CanCombine { get { return true; } }

        internal override bool Execute(RuleResults result, RuleCriteria criteria)
        {
            result.AuthenticationOption = AuthOption;
            result.AuthenticationOptionSet = true;
            return true;
        }

        public override ValidateResult Validate()
        {
            return null;
        }
    }
}
