namespace BrareTra.RALNOTEC.Web.ViewModels.Rule
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.Web.Mvc;

    using Newtonsoft.Json;

    using BrareTra.RALNOTEC.Models;
    using BrareTra.RALNOTEC.Rules;
    using BrareTra.RALNOTEC.WebResources.Rule;
    using BrareTra.Web.Infrastructure;
    using System.Collections.Generic;

    /// <summary>
    /// Class RuleConditionViewModel.
    /// </summary>
    public partial class RuleConditionViewModel
    {
        public int CustomRuleConditionId { get; set; }

        public int CustomRuleId { get; set; }

        public RuleOperatorType Operator { get; set; }

        public PAJobProcessingStage EarliestRuleStage { get; set; }

        public string ConditionName { get; set; }

        /// <summary>
        /// Gets or sets the list of valid operators for this condition type.
        /// </summary>
        /// <value>The valid operators.</value>
        public IEnumerable<SelectListItem> ValidOperators { get; set; }
        /// <summary>
        /// Gets or sets the type of the condition.
        /// </summary>
        /// <value>The type of the condition.</value>
        public RuleConditionType ConditionType { get; set; }

        /// <summary>
        /// DayOne and DayTwo are non-nullable enums. Default binding gives DayOfWeek.Sunday when no
        /// value is posted.
        /// </summary>
        public DayOfWeek DayOne { get; set; }

        public DayOfWeek DayTwo { get; set; }

        /// <summary>
        /// TimeOne and TimeTwo are DateTime values with no validation attribute, so an unset field
        /// binds to DateTime.MinValue rather than failing.
        /// </summary>
        public DateTime TimeOne { get; set; }

        public DateTime TimeTwo { get; set; }

        public PATransactionFrom TransactionFrom { get; set; }

        public PAJobType JobType { get; set; }

        public string StringToMatch { get; set; }

        /// <summary>
        /// The bounds run from 0 to 99999.99, so negative amounts are rejected. The unset default
        /// of 0 is inside the range and passes.
        /// </summary>
        [UIHint("Cost")]
        [RangeWithType(0, 99999.99, ErrorMessageResourceName = "ConditionDecimalValueRangeError", ErrorMessageResourceType = typeof(Edit))]
        public decimal DecimalValueOne { get; set; }

        /// <summary>
        /// This uses the same bounds and error resource as DecimalValueOne. No attribute here
        /// requires DecimalValueTwo to be at least DecimalValueOne.
        /// </summary>
        [UIHint("Cost")]
        [RangeWithType(0, 99999.99, ErrorMessageResourceName = "ConditionDecimalValueRangeError", ErrorMessageResourceType = typeof(Edit))]
        public decimal DecimalValueTwo { get; set; }
        /// <summary>
        /// Gets or sets the integer value one.
        /// </summary>
        /// <value>The integer value one.</value>
        [Range(0, 99999, ErrorMessageResourceName = "ConditionIntegerValueRangeError", ErrorMessageResourceType = typeof(Edit))]
        public int IntegerValueOne { get; set; }
        /// <summary>
        /// Gets or sets the integer value two.
        /// </summary>
        /// <value>The integer value two.</value>
        [Range(0, 99999, ErrorMessageResourceName = "ConditionIntegerValueRangeError", ErrorMessageResourceType = typeof(Edit))]
        public int IntegerValueTwo { get; set; }

        public int ReferencedObjectId { get; set; }

        public string ReferencedObjectString { get; set; }

        /// <summary>
        /// Gets or sets the drop down list items.
        /// </summary>
        /// <value>The drop down list.</value>
        public List<SelectListItem> DropDownList { get; set; }

        /// <summary>The kinds of group (users', printers') a group condition may name.</summary>
        public List<SelectListItem> GroupOptions { get; set; }

        /// <summary>
        /// Gets or sets the text that describes the current condition.
        /// </summary>
        /// <value>The condition display text.</value>
        public string ConditionDisplayText { get; set; }

        /// <summary>The condition's place in the rule's list of conditions (its row in RuleConditionList).</summary>
        public int Index { get; set; }

        /// <summary>The condition types a row can be changed to.</summary>
        public IEnumerable<RuleConditionType> ConditionTypes { get; set; }

        /// <summary>The type the condition is stored with: its fields are shown only while the row keeps it.</summary>
        public RuleConditionType OriginalConditionType { get; set; }

        /// <summary>The partial view holding the fields of the condition's type.</summary>
        public string ConditionTemplate { get; set; }

        /// <summary>The day a day-of-week condition matches (DayOne).</summary>
        public DayOfWeek DaysOfWeek { get { return DayOne; } set { DayOne = value; } }

        public IEnumerable<DayOfWeek> DaysOfWeekOfChoices
        {
            get { return (DayOfWeek[])Enum.GetValues(typeof(DayOfWeek)); }
        }

        /// <summary>Whether a driver colour mode condition matches jobs the driver prints in colour.</summary>
        public bool ColorMode { get; set; }

        public IEnumerable<KeyValuePair<bool, string>> ColorModeChoices
        {
            get { return new Dictionary<bool, string> { { true, "Color" }, { false, "Monochrome" } }; }
        }

        /// <summary>The condition's values as its type's fields show them (a job-from condition: where the job came from).</summary>
        public List<string> Parameters { get; set; } = new List<string>();

        /// <summary>The values a type's value field offers.</summary>
        public IEnumerable<object> ConditionValues { get; set; } = new object[0];
    }
}
