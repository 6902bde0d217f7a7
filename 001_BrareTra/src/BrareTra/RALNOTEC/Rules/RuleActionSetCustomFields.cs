using System.Collections.Generic;
using System.Web;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Rules
{
    public class RuleActionSetCustomFields : RuleActionImpl
    {
        /// <summary>
        /// Ids of custom fields to include; Validate accepts null or an empty list without
        /// complaint.
        /// </summary>
        List<int> _selectedCustomFields;

        public List<int> IncludedCustomFields { get { return _selectedCustomFields; } set { _selectedCustomFields = value; } }

        /// <summary>
        /// Does nothing and always returns true; consumers read IncludedCustomFields directly.
        /// </summary>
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
