/*
 * Holds one job's details for an edit page, extending NavigationHeaderViewModel: who printed it,
 * on which printer, when, its units, cost and comments, and its custom fields. Nothing here checks
 * input, so the controller that fills it decides what each value holds.
 */
namespace BrareTra.RALNOTEC.Web.ViewModels.MyJobs
{
    using System;
    using System.ComponentModel.DataAnnotations;

    using BrareTra.RALNOTEC.Web.ViewModels.Common;
    using BrareTra.RALNOTEC.Web.ViewModels.Shared;

    public class EditViewModel : NavigationHeaderViewModel
    {
        public int JobId { get; set; }

        public DateTime DateModified { get; set; }

        public string UserModified { get; set; }

        public bool ShowEditLink { get; set; }

        public string UserDisplayName { get; set; }

        public int UserId { get; set; }

        public string Printer { get; set; }

        public int PrinterId { get; set; }

        public string DocumentName { get; set; }

        public DateTime DatePrinted { get; set; }

        public string Comments { get; set; }

        public int TotalUnits { get; set; }

        public string TotalUnitLabel { get; set; }

        /// <summary>
        /// MVC picks the template named "Cost" to display or edit JobCost, not the default decimal
        /// template.
        /// </summary>
        [UIHint("Cost")]
        public decimal JobCost { get; set; }

        public string TrackedAs { get; set; }

        public bool PoppedEarly { get; set; }

        public ChangeCustomFieldsViewModel CustomFields;
    }
}
