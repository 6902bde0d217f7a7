using System.Collections.Generic;

namespace BrareTra.RALNOTEC.Models
{
    /// <summary>
    /// Defines basic copier credit rules.
    /// </summary>
    public class BasicRules
    {

        /// <summary>
        /// Gets or sets the basic rule identifier.
        /// </summary>
        /// <value>
        /// The basic rule identifier.
        /// </value>
        public int BasicRuleId { get; set; }

        /// <summary>
        /// Gets or sets the color options.
        /// </summary>
        /// <value>
        /// The color options.
        /// </value>
        public PABasicColorOptions ColorOptions { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [require duplex].
        /// </summary>
        /// <value>
        /// <c>true</c> if [require duplex]; otherwise, <c>false</c>.
        /// </value>
        public bool RequireDuplex { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [require n up].
        /// </summary>
        /// <value>
        /// <c>true</c> if [require n up]; otherwise, <c>false</c>.
        /// </value>
        public bool RequireNUp { get; set; }

        /// <summary>
        /// Gets or sets the price profile.
        /// </summary>
        /// <value>
        /// The price profile.
        /// </value>
        public PriceProfile PriceProfile { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [ignore all limits].
        /// </summary>
        /// <value>
        /// <c>true</c> if [ignore all limits]; otherwise, <c>false</c>.
        /// </value>
        public bool IgnoreAllLimits { get; set; }

        /// <summary>
        /// Gets or sets the limits.
        /// </summary>
        /// <value>
        /// The limits.
        /// </value>
        public List<Limit> Limits { get; set; }

        /// <summary>
        /// Gets or sets the custom field set.
        /// </summary>
        /// <value>
        /// The custom field set.
        /// </value>
        internal string CustomFieldSet
        {
            // Reads are built by GetCustomFieldSet rather than stored, so the value read back
            // depends only on what that method returns, not on what was last assigned.
            get { return GetCustomFieldSet(); }
            // Assignment is passed straight to ParseCustomFieldSet; no copy of the string is kept
            // on this class.
            set { ParseCustomFieldSet(value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [custom fields overridden].
        /// </summary>
        /// <value>
        /// <c>true</c> if [custom fields overridden]; otherwise, <c>false</c>.
        /// </value>
        public bool CustomFieldsOverridden { get; set; }

        /// <summary>
        /// Gets or sets the custom field list.
        /// </summary>
        /// <value>
        /// The custom field list.
        /// </value>
        public List<int> CustomFieldList { get; set; }

        /// <summary>
        /// A legacy (PA6) rule's settings as the migration wizard reads them (BasicRulesMigrator):
        /// its colours and print options, whether it came from PA6, its group and page size (ID and
        /// description), its sides, notification address and thresholds, whether it prints
        /// concurrently and enforces zero limits. They are not columns of the BasicRules table.
        /// </summary>
        public string Color { get; set; }
        public bool FromPA6 { get; set; }
        public string Group { get; set; }
        public int GroupID { get; set; }
        public string NotificationEmail { get; set; }
        public string NotificationThresholds { get; set; }
        public string PageSize { get; set; }
        public int PageSizeID { get; set; }
        public bool PrintConcurrently { get; set; }
        public string PrintOptions { get; set; }
        public int SidesID { get; set; }
        public bool ZeroLimitsEnabled { get; set; }

        /// <summary>
        /// Takes the text form of the custom field set. As shown, it changes neither
        /// CustomFieldList nor CustomFieldsOverridden, so both keep their previous values after an
        /// assignment.
        /// </summary>
        private void ParseCustomFieldSet(string value)
        {

        }

        /// <summary>
        /// Produces the text form of the custom field set from this instance's state.
        /// </summary>
        private string GetCustomFieldSet()
        {
            // Always null, whatever CustomFieldList holds, so callers reading CustomFieldSet must
            // accept a null string.
            return null;
        }

        /// <summary>
        /// Validates this instance.
        /// </summary>
        /// <returns></returns>
        public ValidateResult Validate()
        {
            // Always returns null, so callers must handle a null ValidateResult rather than expect
            // a success or failure object.
            return null;
        }
    }
}
