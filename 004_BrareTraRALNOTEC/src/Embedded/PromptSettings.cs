/*
 * Holds four prompt flags and an optional list of custom field ids; Clone returns a copy that
 * shares no list with the original.
 */
using System.Collections.Generic;

namespace BrareTra.RALNOTEC.Embedded
{
    public class PromptSettings
    {
        public PromptSettings()
        {
        }

        public bool AllowComments { get; set; }
        public bool ShowSummary { get; set; }
        public bool UseUserCustomFields { get; set; }
        public bool DisableExactMatch { get; set; }
        public List<int> CustomFieldIds { get; set; }

        public PromptSettings Clone()
        {
            PromptSettings ps = new PromptSettings();
            ps.AllowComments = this.AllowComments;
            ps.ShowSummary = this.ShowSummary;
            ps.UseUserCustomFields = this.UseUserCustomFields;
            ps.DisableExactMatch = this.DisableExactMatch;

            // A null id list stays null in the copy rather than becoming empty.
            if (this.CustomFieldIds != null)
            {
                // A fresh list means adding or removing ids on the copy leaves the original's list
                // unchanged.
                ps.CustomFieldIds = new List<int>();
                ps.CustomFieldIds.AddRange(this.CustomFieldIds);
            }

            return ps;
        }
    }
}
