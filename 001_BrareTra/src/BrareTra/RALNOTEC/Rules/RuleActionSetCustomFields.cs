using System.Collections.Generic;
using System.Linq;
using System.Web;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Rules
{
    public class RuleActionSetCustomFields : RuleActionImpl
    {
        /// <summary>
        /// Ids of custom fields to include, stored comma-separated; Validate accepts null or an
        /// empty list without complaint.
        /// </summary>
        public List<int> IncludedCustomFields
        {
            get { return string.IsNullOrEmpty(Parameter1) ? new List<int>() : Parameter1.Split(',').Select(int.Parse).ToList(); }
            set { Parameter1 = value == null ? null : string.Join(",", value); }
        }

        /// <summary>
        /// Adds the included fields to the results (RuleService fills in the fields themselves);
        /// always returns true.
        /// </summary>
        internal override bool Execute(RuleResults result, RuleCriteria criteria)
        {
            if (result.CustomFieldList == null)
                result.CustomFieldList = new List<CustomField>();
            foreach (int id in IncludedCustomFields)
                if (!result.CustomFieldList.Any(f => f.FieldId == id))
                    result.CustomFieldList.Add(new CustomField { FieldId = id });
            result.CustomFieldsAreSet = true;
            return true;
        }

        public override ValidateResult Validate()
        {
            return null;
        }
    }
}
