/*
 * Checks whether the job's printer sits in any of the selected printer groups, reading the group
 * list from the criteria; Is needs one match and IsNot needs none.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Rules
{
    /// <summary>
    /// Condition checking the Printer Group of the Printer
    /// </summary>
    public partial class RuleConditionPrinterGroup : RuleConditionImplObject 
    {
        internal override bool Evaluate(RuleCriteria criteria)
        {
            // An empty selection passes every job, even one with no printer.
            if (ValidValues.Count == 0)
                return true;
// Device id zero fails under either operator.
if (criteria.Job.DeviceId == 0)
                return false;

            //Get groups this printer is a member of
            List<Group> groups = criteria.PrinterGroups ?? new List<Group>();
            // A null group list counts as empty, so Is then fails and IsNot passes.
            if (Operator == RuleOperatorType.Is)
                return groups.Any(a => CheckValid(a));
            else if (Operator == RuleOperatorType.IsNot)
                return groups.All(a => !CheckValid(a));

            return false;
        }

        private bool CheckValid(Group group)
        {
            return ValidValuesInt.Contains(group.GroupId);
        }

        public RuleConditionPrinterGroup()
            : base()
        {
            ValidObjectType = ValidObjectTypes.Printer;
        }
    }
}
