/*
 * Extends ActivityViewModel with three validated per-page costs. It adds aliases so one object
 * fits a dialog expecting Type, Id and a nested Rules object. Type and Id read and write the
 * inherited ActivityType and DeviceId, and Rules returns the same instance.
 */
using BrareTra.RALNOTEC.WebResources;
using BrareTra.Web.Infrastructure;
using System.ComponentModel.DataAnnotations;

namespace BrareTra.RALNOTEC.Web.ViewModels.CopyAudit
{
    public class SimpleActivityViewModel : ActivityViewModel
    {
        /// <summary>
        /// Each cost is rendered with the Cost editor template and limited by RangeWithType to 0
        /// through 99999.99.
        /// </summary>
        [UIHint("Cost")]
        [RangeWithType(0, 99999.99, false, false, ErrorMessageResourceType = typeof(BasicRulesResource), ErrorMessageResourceName = "InvalidCostError")]
        [Required(ErrorMessageResourceType = typeof(BasicRulesResource), ErrorMessageResourceName = "InvalidCostError")]
        public decimal Cost { get; set; }
        /// <summary>
        /// BWCost and ColorCost have their own required messages but share Cost's range error.
        /// </summary>
        [Required(ErrorMessageResourceType = typeof(BasicRulesResource), ErrorMessageResourceName = "PricingBWUnitCostError")]
        [UIHint("Cost")]
        [RangeWithType(0, 99999.99, false, false, ErrorMessageResourceType = typeof(BasicRulesResource), ErrorMessageResourceName = "InvalidCostError")]
        public decimal BWCost { get; set; }
        [UIHint("Cost")]
        [Required(ErrorMessageResourceType = typeof(BasicRulesResource), ErrorMessageResourceName = "PricingColorUnitCostError")]
        [RangeWithType(0, 99999.99, false, false, ErrorMessageResourceType = typeof(BasicRulesResource), ErrorMessageResourceName = "InvalidCostError")]
        public decimal ColorCost { get; set; }

        // what the EditSimpleCopyActivity dialog shows and posts back: the activity's type, the
        // copier it belongs to, its period and users, and the rules (these costs) its partial edits
        public CopyAuditModels.ActivityTypes Type { get { return ActivityType; } set { ActivityType = value; } }
        /// <summary>
        /// Id writes straight to DeviceId, so assigning either one changes both.
        /// </summary>
        public int Id { get { return DeviceId; } set { DeviceId = value; } }
        public System.DateTime? UpdateDateTime { get; set; }
        public System.DateTime? StartDate { get; set; }
        public System.DateTime? EndDate { get; set; }
        public string Users { get; set; }
        /// <summary>
        /// Returns this, so Rules.Cost and Cost are the same value read through the same object.
        /// </summary>
        public SimpleActivityViewModel Rules { get { return this; } }
    }
}
