using BrareTra.RALNOTEC.Models;
using System;
using System.Xml.Serialization;

namespace BrareTra.RALNOTEC.Rules
{
    /// <summary>
    /// Changes the tracking option for the job.
    /// </summary>
    public class RuleActionSetTrackOption : RuleActionImpl
    {
        /// <summary>
        /// Instantiate a new empty instance of the RuleActionSetTrackOption rule action.
        /// </summary>
        public RuleActionSetTrackOption()
        {
            DisplayName = "Set Track Option";
            Description = "Sets the job tracking option";
            Version = "6.2.13.14247";
        }

        /// <summary>
        /// Execute this rule and return the result of rule processing.
        /// </summary>
        /// <param name="result">The results object to which processing reports will be posted.</param>
        /// <param name="criteria">The criteria with which to evaluate the rules.</param>
        /// <returns>Returns true if rule processing should continue, false if processing should stop.</returns>
        internal override bool Execute(RuleResults result, RuleCriteria criteria)
        {
            // The value is assigned even when it is NoChange, so whatever TrackOption holds is
            // written to the job.
            criteria.Job.TrackOption = TrackOption;
            return true;
        }

        /// <summary>
        /// The latest stage at which this rule will be evaluated.
        /// </summary>
        public override PAJobProcessingStage LatestRuleStage
        {
            get
            {
                // Input is the latest stage at which this action is evaluated, so the tracking
                // option can only be changed while the job is still in input.
                return PAJobProcessingStage.Input;
            }
        }

        /// <summary>
        /// The track option.
        /// </summary>
        public PATrackOption TrackOption { get; set; }

        /// <summary>
        /// Validates the rule action.
        /// </summary>
        /// <returns>A ValidateResult describing any validation issues.</returns>
        public override ValidateResult Validate()
        {
            ValidateResult result = base.Validate();
            
            // NoChange is reported as a warning only, so the action remains usable.
            if (TrackOption == PATrackOption.NoChange)
                result.Warning(PA7Resx.stringRSA_INCLUDEPAGES_REQUIRED, this, "TrackOption");

            return result;
        }

    }
}
