/*
 * Carries one custom rule for its edit form: its name, enabled and stop-processing flags, order
 * and type, its conditions and actions, and the drop-down choices the form offers. IsActive and
 * OrderOptions keep no storage of their own, so setting either name of a pair changes the value
 * read through both.
 */
namespace BrareTra.RALNOTEC.Web.ViewModels.Rule
{
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.Web.Mvc;

    using BrareTra.RALNOTEC.WebResources.Rule;

    public class RuleViewModel
    {
        public int CustomRuleId { get; set; }

        /// <summary>
        /// Validation rejects a null, empty or whitespace-only name. The error text is read from
        /// the RuleNameError resource of the Edit resource class, so it follows the current UI
        /// culture.
        /// </summary>
        [Required(ErrorMessageResourceName = "RuleNameError", ErrorMessageResourceType = typeof(Edit))]
        public string Name { get; set; }

        public bool Enabled { get; set; }

        /// <summary>Enabled under the name the rule screen (RuleController) gives it.</summary>
        public bool IsActive { get { return Enabled; } set { Enabled = value; } }

        public bool StopProcessing { get; set; }

        /// <summary>
        /// Choices for the rule's position among the rules.
        /// </summary>
        public List<SelectListItem> RuleOrderOptions { get; set; }

        /// <summary>RuleOrderOptions under the name the rule screen (RuleController) gives it.</summary>
        public List<SelectListItem> OrderOptions { get { return RuleOrderOptions; } set { RuleOrderOptions = value; } }

        /// <summary>The print settings a rule's actions can set (QUASATOSettingsManager modes) and the print profiles as presets.</summary>
        public List<SelectListItem> ColorModeOptions { get; set; }
        /// <summary>
        /// Each of these lists gives the drop-down choices for one setting in the form.
        /// </summary>
        public List<SelectListItem> DuplexModeOptions { get; set; }
        public List<SelectListItem> OrientationOptions { get; set; }
        public List<SelectListItem> PresetOptions { get; set; }
        public List<SelectListItem> PaperTypeOptions { get; set; }
        public List<SelectListItem> PersonalMessageOptions { get; set; }
        public List<SelectListItem> Use4LineMessagesOptions { get; set; }
        public List<SelectListItem> HoldJobOptions { get; set; }
        public List<SelectListItem> HoldSendJobOptions { get; set; }

        public int RuleOrder { get; set; }

        public int RuleType { get; set; }

        /// <summary>
        /// The rule's actions, each with its own view model.
        /// </summary>
        public List<RuleActionViewModel> Actions { get; set; }

        /// <summary>
        /// The conditions the rule checks, each with its own view model.
        /// </summary>
        public List<RuleConditionViewModel> Conditions { get; set; }

        public bool IsCompletedRule { get; set; }
    }
}
