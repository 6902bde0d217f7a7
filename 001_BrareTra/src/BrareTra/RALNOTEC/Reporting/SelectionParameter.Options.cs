using System.Collections.Generic;

namespace BrareTra.RALNOTEC.Reporting
{
    public partial class SelectionParameter
    {
        /// <summary>The options added (AddOption): each option's key and its value.</summary>
        public Dictionary<string, string> OptionKeys { get; set; }

        /// <summary>The options by their shown (localized) value, back to their key.</summary>
        public Dictionary<string, string> InvertedOptionKeys { get; set; }
    }
}
