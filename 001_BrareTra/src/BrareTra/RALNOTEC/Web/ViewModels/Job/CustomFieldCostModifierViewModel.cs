/*
 * Holds a cost modifier for one custom field value, adding list position and field and value ids
 * to the shared cost-modifier data.
 */
using BrareTra.RALNOTEC.Web.ViewModels.Shared;

namespace BrareTra.RALNOTEC.Web.ViewModels.Job
{
    public class CustomFieldCostModifierViewModel : Common.CostModifierViewModel
    {
        public int ListPosition { get; set; }

        public int CustomFieldValueId { get; set; }

        public int CustomFieldId { get; set; }

        /// <summary>
        /// Starts true, so a new instance counts as non-validated until set false.
        /// </summary>
        public bool IsNonValidated { get; set; } = true;
    }
}
