using System;
using BrareTra.RALNOTEC.WebResources.SecurityProfile;

namespace BrareTra.RALNOTEC.Web.ViewModels.SecurityProfile
{
    /// <summary>
    /// Edit form for one profile; the flags mirror the stored PAPolicies, and UserModified is
    /// display text rather than an id.
    /// </summary>
    public class SecurityProfileViewModel
    {
        public int Id { get; set; }

        /// <summary>
        /// Name is required; the error text comes from the Edit resource entry NameError.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Required(ErrorMessageResourceName = "NameError", ErrorMessageResourceType = typeof(Edit))]
        public string Name { get; set; }

        public string Description { get; set; }

        public bool BrareTraAdmin { get; set; }

        public bool CanLoginToSite { get; set; }

        public bool CanManageCustomFields { get; set; }

        public bool CanManageUsers { get; set; }

        public bool CanViewReports { get; set; }

        public bool CanManageReports { get; set; }

        public bool CanManageSecureJobs { get; set; }

        public bool CanManageJobAccounting { get; set; }

        public DateTime DateModified { get; set; }

        public string UserModified { get; set; }
    }
}
