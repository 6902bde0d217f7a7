using BrareTra.RALNOTEC.Models;
using System;

namespace BrareTra.RALNOTEC.Rules
{
    /// <summary>
    /// Changes the price profile associated with the incoming job.
    /// </summary>
    public class RuleActionSetPriceProfile : RuleActionImpl
    {
        PriceProfile priceProfile;

        /// <summary>
        /// The latest stage at which this rule will be evaluated.
        /// </summary>
        public override PAJobProcessingStage LatestRuleStage
        {
            get
            {
                // Input is the latest stage, so this action never runs after the job has left the
                // input stage.
                return PAJobProcessingStage.Input;
            }
        }

        /// <summary>
        /// Create a new empty instance of the RuleActionSetPriceProfile rule.
        /// </summary>
        public RuleActionSetPriceProfile()
        {
            DisplayName = "Set Price Profile";
            Description = "Changes the price profile associated with the incoming job.";
            Version = "8.0.6.26993";
        }

        /// <summary>
        /// Indicates whether this rule should require execution at each rule stage
        /// regardless of the presence of job events or of explicit stage requests
        /// on the rule.
        /// </summary>
        public override bool ExecuteAtEveryStage
        {
            // Set Price Profile is a special case whereby the rule intentionally
            // sets values on the job passed in (and so affects subsequent job
            // execution).  This avoids undermining this important feature.
            get { return true; }
        }

        internal override bool Execute(RuleResults result, RuleCriteria criteria)
        {
            // All we have to do is set the value in the job to do what we need
            PAJob job = criteria.Job;
            bool changed = false;

            // A null profile leaves the job's profile untouched rather than clearing it. The
            // reference comparison skips the assignment when the job already holds this same
            // object.
            if (priceProfile != null && job.PriceProfile != priceProfile)
            {
                job.PriceProfile = priceProfile;
                changed = true;
            }

            // A log entry is written only when the profile actually changed, so running again at
            // later stages adds no repeated log lines.
            if (changed)
            {
                PAJobProcessingStage stage = criteria.JobProcessingStage;
                string stageLogName = job.RuleSystem.GetProcessingStageLogName(stage);
                // Safe to use the name here because priceProfile was checked for null before
                // changed was set.
                result.Post(stageLogName, PA7Resx.Format(PA7Resx.stringRSA_PRICEPROFILE_SET, Name, priceProfile.Name), Models.PALogSeverity.Debug);
            }

            // Always returns true, so this action never stops rule processing.
            return true;
        }

        /// <summary>
        /// The price profile to set on the job.
        /// </summary>
        public PriceProfile PriceProfile
        {
            get { return priceProfile; }
            set { priceProfile = value; }
        }


        /// <summary>
        /// Validate this rule action, returning true if it is valid.
        /// </summary>
        /// <returns>A ValidateResult object that will indicate the validation problems encountered.</returns>
        public override ValidateResult Validate()
        {
            ValidateResult result = base.Validate();

            // A missing profile is marked as a job-causing error at warning level; at execution
            // time the action then does nothing.
            if (priceProfile == null)
            {
                string problemText = PA7Resx.Format(PA7Resx.stringRSA_PRICEPROFILE_REQUIRED, Name);
                result.Warning(problemText, this, "PriceProfile", ValidationErrorType.JobCausingError);
            }
            
            return result;
        }
    }
}
