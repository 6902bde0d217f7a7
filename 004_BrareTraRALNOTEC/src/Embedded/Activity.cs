/*
 * Holds one activity's settings (its type, a pricing profile, a list of limits, a default paper
 * size id and a tracking flag) and can make a shallow copy of itself.
 */
using System;
using System.Collections.Generic;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Embedded
{
    [Serializable]
    public class Activity : IModelValidate
    {
        public Activity()
        {
        }

        public Activity(ActivityTypes activityType)
        {
            ActivityType = activityType;
        }

        public ActivityTypes ActivityType { get; set; }

        public PriceProfile Pricing { get; set; }

        public List<Limit> Limits { get; set; }

        public int DefaultPaperSizeId { get; set; }

        public bool SimplePricing => true;

        /// <summary>
        /// Each get reads from a newly built PriceProfile, so the value does not follow the Pricing
        /// property.
        /// </summary>
        public decimal BWCost => new PriceProfile().BWUnitCost;

        public decimal ColorCost => new PriceProfile().ColorUnitCost;

        public bool Track { get; set; }

        public PAJobType JobType => PAJobType.Copy;

        public ValidateResult Validate()
        {
            return new ValidateResult(true, "Valid");
        }

        public BasicRulesOwner ToBasicRulesOwner()
        {
            return null;
        }

        public void FromBasicRulesOwner(BasicRulesOwner updateFrom)
        {
        }

        public Activity Clone()
        {
            // The clone shares the same Pricing object and Limits list with the original, so
            // changes made through either one show in both.
            return (Activity)MemberwiseClone();
        }
    }
}
