using System;

namespace BrareTra.RALNOTEC.Models
{
    /// <summary>
    /// Represents one application row in the RALNOTEC.AppTrackable table. The "ProcessName" is the application identifier.
    /// </summary>
    public class Application : BasicRulesOwner, IModelValidate
    {
        public int ApplicationId { get; set; }

        public string ProcessName { get; set; }

        //optional friendly name/description
        public override string Description { get; set; }

        // options:  opt-in, opt-out
        public PATrackOption TrackOption { get; set; }

        public PAAppBehaviorFlags BehaviorFlags { get; set; }

        /// <summary>
        /// The setter is internal, so only this assembly can assign the cost modifier.
        /// </summary>
        public CostModifier CostModifier { get; internal set; }

        /// <summary>
        /// No checks are made yet; the result is always new and unchanged.
        /// </summary>
        public ValidateResult Validate()
        {
            ValidateResult result = new ValidateResult();



            return result;
        }
    }
}
