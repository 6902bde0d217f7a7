using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using BrareTra.Web.Infrastructure;
using BrareTra.RALNOTEC.Embedded.Resources;
using BrareTra.RALNOTEC.Web.ViewModels.Common;

namespace BrareTra.RALNOTEC.Web.ViewModels.Embedded
{
    /// <summary>
    /// The view model for a list of limits
    /// </summary>
    public class LimitsViewModel
    {
        /// <summary>
        /// The primary key of the owner of the limits
        /// </summary>
        public int OwnerId { get; set; }

        /// <summary>
        /// A string reference to the ObjectId of the profile that have this owner Id
        /// </summary>
        public string SecondaryKey { get; set; }

        /// <summary>
        /// Whether or not the limits from the profile are used instead of the user defined ones
        /// </summary>
        public bool UseLimitsFromProfile { get; set; }

        /// <summary>
        /// The limits allowed
        /// </summary>
        public List<PrintingLimitsListItem> Limits { get; set; }

        /// <summary>
        /// Copies this page's values into a new owner model for the rules screens. The same Limits
        /// list instance is shared rather than copied, so changing its items through either object
        /// shows in both.
        /// </summary>
        public BasicRulesOwnerViewModel ToRulesOwnerViewModel()
        {
            return new BasicRulesOwnerViewModel
                {
                    OwnerId = OwnerId,
                    Limits = Limits,
                    SecondaryKey = SecondaryKey,
                    UseLimitsFromProfile = UseLimitsFromProfile
                };
        }
    }
}
