/*
 * Extends the activity settings model with NCA settings, a flag for taking limits from the user
 * profile, and the rules owner.
 */
using BrareTra.RALNOTEC.Web.ViewModels.Common;

namespace BrareTra.RALNOTEC.Web.ViewModels.CopyAudit
{
    public class NCAActivityViewModel : ActivityViewModel
    {
        public NCASettingsViewModel NCASettings { get; set; }
        public bool UseLimitsFromUserProfile { get; set; }
        public BasicRulesOwnerViewModel RulesOwner { get; set; }
    }
}
