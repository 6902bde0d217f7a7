using BrareTra.RALNOTEC.Models;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace BrareTra.RALNOTEC.Rules
{
    /// <summary>
    /// Saves the selected custom fields with the incoming job.
    /// </summary>
    public class RuleActionSetCustomFields : RuleActionImpl
    {
        List<int> includedSourceFieldIds;

        /// <summary>
        /// The latest stage at which this rule will be evaluated.
        /// </summary>
        public override PAJobProcessingStage LatestRuleStage
        {
            get
            {
                return PAJobProcessingStage.Input;
            }
        }

        /// <summary>
        /// Create a new empty instance of the RuleActionSetCustomFields rule.
        /// </summary>
        public RuleActionSetCustomFields()
        {
            DisplayName = "Set Custom Fields";
            Description = "Saves custom user-entered fields that were provided earlier to the incoming job.";
            Version = "7.3.4.18923";
        }

        /// <summary>
        /// The custom fields that are included here will be saved with the job.
        /// </summary>
        public List<int> IncludedCustomFields
        {
            // The list object itself is handed over, not a copy, so any change a caller makes to
            // it also changes this action.
            get { return includedSourceFieldIds; }
            set { includedSourceFieldIds = value; }
        }

        internal override bool Execute(RuleResults result, RuleCriteria criteria)
        {
            // All we have to do is set the value in the job to do what we need
            PAJob job = criteria.Job;
            List<CustomField> destFields = new List<CustomField>();
            
            // A list that was never set is treated as empty; Validate flags a null or empty list but does
            // not stop Execute.
            foreach (int val in this.includedSourceFieldIds ?? new List<int>())
            {
                try
                {
                    // Find returns null for an unknown id, and that null is still added to the
                    // list. The catch only swallows exceptions from the database lookup.
                    CustomField field = PADbContext.GetDb().CustomFields.Find(val);
                    destFields.Add(field);
                }
                catch
                {
                    // Ignore errors here
                }
            }

            // The job's existing custom fields are replaced completely, not merged. An empty id
            // list leaves the job with no custom fields.
            job.CustomFields = destFields;

            return true;
        }

        /// <summary>
        /// Validate this rule action, returning true if it is valid.
        /// </summary>
        /// <returns>A ValidateResult object that will indicate the validation problems encountered.</returns>
        public override ValidateResult Validate()
        {
            ValidateResult result = base.Validate();

            if (this.includedSourceFieldIds == null || this.includedSourceFieldIds.Count == 0)
            {
                string problemText = PA7Resx.Format(PA7Resx.stringRSA_CUSTOMFIELDS_REQUIRED, Name);
                result.Warning(problemText, this, "IncludedCustomFields", ValidationErrorType.JobCausingError);
            }

            return result;
        }
    }
}
