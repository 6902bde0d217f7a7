/*
 * Carries the process edit form: a required process name, an optional description and a
 * submit-tracking flag, on top of the inherited basic rules.
 */
using System.ComponentModel.DataAnnotations;
using BrareTra.RALNOTEC.Web.ViewModels.Common;
using BrareTra.RALNOTEC.WebResources.Application;

namespace BrareTra.RALNOTEC.Web.ViewModels.Application
{
    /// <summary>
    /// Represents an edit view model
    /// </summary>
    public class EditViewModel : BasicRulesOwnerViewModel
    {
        /// <summary>
        /// Null or empty names fail validation and show the Edit resource's ProcessNameError text.
        /// </summary>
        [Required(AllowEmptyStrings = false, ErrorMessageResourceName = "ProcessNameError", ErrorMessageResourceType = typeof(Edit))]
        public string ProcessName { get; set; }
        public string Description { get; set; }
        public bool TrackSubmit { get; set; }
    }
}
