using BrareTra.RALNOTEC.Models;
using System;
using System.DirectoryServices;

namespace BrareTra.RALNOTEC.Rules
{
    /// <summary>
    /// Changes the authentication option for the job.
    /// </summary>
    public class RuleActionSetAuthType : RuleActionImpl
    {
        /// <summary>
        /// The latest stage at which this rule will be evaluated.
        /// </summary>
        public override PAJobProcessingStage LatestRuleStage
        {
            get
            {
                // Finalize is the latest stage allowed, so this action can still override an auth
                // option set by rules at earlier stages.
                return PAJobProcessingStage.Finalize;
            }
        }

        /// <summary>
        /// Instantiate a new empty instance of the Set Authentication Type rule action.
        /// </summary>
        public RuleActionSetAuthType()
        {
            DisplayName = "Set Authentication Type";
            Description = "Changes the authentication policy for the print job.";
            Version = "6.2.13.14247";
            // NoChange is the default, so a newly created action triggers the validation warning
            // until an option is chosen.
            AuthOption = PAAuthenticationOption.NoChange;
        }

        /// <summary>
        /// The authentication option to set on the job.
        /// </summary>
        public PAAuthenticationOption AuthOption { get; set; }

        /// <summary>
        /// Indicates whether this rule may be combined with others of the same rule type;
        /// </summary>
        public override bool CanCombine
        {
            get { return true; }
        }

        /// <summary>
        /// Execute this rule and return the result of rule processing.
        /// </summary>
        /// <param name="result">The results object to which processing reports will be posted.</param>
        /// <param name="criteria">The criteria with which to evaluate the rules.</param>
        /// <returns>Returns true if rule processing should continue, false if processing should stop.</returns>
        internal override bool Execute(RuleResults result, RuleCriteria criteria)
        {
            // The value is copied even when it is NoChange, so that option is written onto the job
            // as it stands.
            criteria.Job.AuthOption = AuthOption;
            return true;
        }

        /// <summary>
        /// Validates the rule action.
        /// </summary>
        /// <returns>A ValidateResult describing any validation issues.</returns>
        public override ValidateResult Validate()
        {
            ValidateResult result = new ValidateResult(true);

            // NoChange produces only a warning, so a rule with this setting still validates and
            // can run.
            if (AuthOption == PAAuthenticationOption.NoChange)
                result.Warning(PA7Resx.Format(PA7Resx.stringRSA_SETAUTH_NOCHANGE, Name), this, "AuthOption");

            return result;
        }
    }
}
