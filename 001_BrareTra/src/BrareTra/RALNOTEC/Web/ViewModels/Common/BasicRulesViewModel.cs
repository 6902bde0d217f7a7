/*
 * Plain holder for one basic rule's settings in the web layer, with no logic of its own; callers
 * fill every property directly.
 */
using System.Collections.Generic;

namespace BrareTra.RALNOTEC.Web.ViewModels.Common
{
    public class BasicRulesViewModel
    {
        #region Constructor
        /// <summary>
        /// The constructor sets nothing, so Limits, CustomFields and PriceProfile stay null until a
        /// caller assigns them, and views must allow for that.
        /// </summary>
        public BasicRulesViewModel()
        {

        }
        #endregion

        #region Public Properties
        public int BasicRuleId { get; set; }

        public int SelectedJobOptionColor { get; set; }

        public bool RequireDuplex { get; set; }
        public bool RequireNUp { get; set; }
        public bool IgnoreAllLimits { get; set; }

        public List<PrintingLimitsListItem> Limits { get; set; }

        public bool CustomFieldsOverridden { get; set; }

        public List<Web.ViewModels.CustomField.ListItemViewModel> CustomFields { get; set; }

        public PriceProfileViewModel PriceProfile { get; set; }
        #endregion
    }
}
