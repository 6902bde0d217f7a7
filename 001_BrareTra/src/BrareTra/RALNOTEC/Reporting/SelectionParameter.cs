/*
 * Builds a report parameter that picks one option from a keyed list. AddOption fills three maps
 * together: key to raw value, key to display text and display text back to key. SelectedOptionKey
 * then picks both the value used in the argument name and the element passed as its value.
 */
using System.Collections.Generic;
using BrareTra.RALNOTEC.Models;
namespace BrareTra.RALNOTEC.Reporting
{
    public partial class SelectionParameter : ReportParameter
    {
        public string SelectedOptionKey { get; set; }
        public Dictionary<string, string> OptionElements { get; set; }
        /// <summary>
        /// Both lookups use SelectedOptionKey as a dictionary key, so a key missing from OptionKeys
        /// or OptionElements throws KeyNotFoundException, and a null key throws
        /// ArgumentNullException.
        /// </summary>
        public override List<KeyValuePair<string, object>> GenerateParameterList()
        {
            var parmList = new List<KeyValuePair<string, object>>
                {
                    new KeyValuePair<string, object>(Key + "_" + SelectedValue, SelectedElement)
                };
            return parmList;
        }
        public override ReportParameter Clone()
        {
            var param = new SelectionParameter();
            this.AssignProperties(param);
            return param;
        }
        /// <summary>
        /// Copies the source's properties onto this instance, the reverse direction of Clone.
        /// </summary>
        public override void Merge(ReportParameter sourceParameter)
        {
            sourceParameter.AssignProperties(this);
        }
        public void AddOption(string optionKey, string optionValue, bool optionIsLocalized)
        {
            // All three maps are created together on the first call.
            if (OptionKeys == null)
            {
                OptionKeys = new Dictionary<string, string>();
                OptionValueLookup = new Dictionary<string, string>();
                InvertedOptionKeys = new Dictionary<string, string>();
            }
            // A repeated option key throws here, before any map is changed.
            this.OptionKeys.Add(optionKey, optionValue);
            this.OptionValueLookup.Add(optionKey, optionValue);
            if (optionIsLocalized)
            {
                this.OptionValueLookup[optionKey] = this.Localize(optionValue);
            }
            // For example, AddOption("a", "Alpha", false) stores a→Alpha twice and Alpha→a here;
            // two options with the same display text throw at this point, after the first two maps
            // were already updated.
            this.InvertedOptionKeys.Add(this.OptionValueLookup[optionKey], optionKey);
        }
        public string SelectedValue
        {
            get { return OptionKeys[SelectedOptionKey]; }
        }
        public string SelectedElement
        {
            get { return OptionElements[SelectedOptionKey]; }
        }
        protected Dictionary<string, string> OptionValueLookup { get; set; }
    }
}
