namespace BrareTra.RALNOTEC.Reporting
{
    using Models;
    using System.Collections.Generic;
    
    /// <summary>
    /// Encapsulates a parameter for a <see cref="Reports.ReportQueryTask">report execution</see> operation whose associated value may be one of a set of predetermined values.
    /// </summary>
    public class ParameterSelectable : ReportParameter
    {
        /// <summary>
        /// Key of the chosen option; it stays null until a key is assigned, meaning nothing is
        /// selected.
        /// </summary>
        private string selectedOptionKey;
        /// <summary>
        /// Keyed by option key; a Dictionary holds one entry per key, so a key cannot stand for two
        /// options at once.
        /// </summary>
        private Dictionary<string, string> optionElements;
        /// <summary>
        /// Lookup kept beside the option elements; it is exposed only as protected, so derived
        /// parameters may read or replace it.
        /// </summary>
        private Dictionary<string, string> optionValueLookup;

        /// <summary>
        /// Gets/sets the value for the selected option in the current parameter.
        /// </summary>
        public string SelectedOptionKey
        {
            // The key is stored as given; nothing here checks it against the registered options.
            get { return this.selectedOptionKey; }
            set { this.selectedOptionKey = value; }
        }

        /// <summary>
        /// Gets the option elements available for this parameter.
        /// </summary>
        public Dictionary<string, string> OptionElements
        {
            get { return this.optionElements; }
            // The setter replaces the whole map instead of merging into it, and a null map is
            // accepted.
            set { this.optionElements = value; }
        }

        #region Method overrides

        public override List<KeyValuePair<string, object>> GenerateParameterList() { return null; }

        /// <summary>
        /// Generates a clone of the implementing <see cref="ReportParameter"/> object.
        /// </summary>
        /// <returns></returns>
        public override ReportParameter Clone() { return null; }

        /// <summary>
        /// Merges key source data from the provided object into itself.
        /// </summary>
        public override void Merge(ReportParameter sourceParameter) {  }
        #endregion

        #region Method methods
        /// <summary>
        /// Registers an option element with the report parameter.
        /// </summary>
        /// <param name="optionKey">The key value associated with the option.</param>
        /// <param name="optionValue">The value associated with the option.</param>
        /// <param name="optionIsLocalized">Boolean indicating whether the option value is to be localized or is literally displayed.</param>
        public void AddOption(string optionKey, string optionValue, bool optionIsLocalized) {  }
        #endregion

        /// <summary>
        /// Gets the value for the current option.
        /// </summary>
        public string SelectedValue
        {
            get { return null; }
        }

        /// <summary>
        /// Produces the currently selected option's element.
        /// </summary>
        public string SelectedElement
        {
            get { return null; }
        }

        #region Value lookup
        /// <summary>
        /// Gets the value lookup for the available options.
        /// </summary>
        protected Dictionary<string, string> OptionValueLookup
        {
            get { return this.optionValueLookup; }
            set { this.optionValueLookup = value; }
        }
        #endregion
    }
}
