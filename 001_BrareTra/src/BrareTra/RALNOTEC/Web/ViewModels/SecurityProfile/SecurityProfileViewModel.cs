/*
 * Backs both the profile edit form and the profile list page. It holds the name, description,
 * permission flags and modification info, plus the list rows and paging. Assigning ExistingProfile
 * copies that profile's identity, text and Policies into the matching properties.
 */
using System;
using System.Collections.Generic;
using BrareTra.RALNOTEC.WebResources.SecurityProfile;

namespace BrareTra.RALNOTEC.Web.ViewModels.SecurityProfile
{
    public class SecurityProfileViewModel
    {
        public int Id { get; set; }

        /// <summary>
        /// Validation fails on an empty name, and the message is NameError from the Edit resources.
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

        /// <summary>
        /// The screen's names: the profile's name and policies, the stored profile shown (which
        /// sets them), and the page of the profile list.
        /// </summary>
        public string ProfileName { get { return Name; } set { Name = value; } }

        public Models.PAPolicies Policies { get; set; }

        public Models.SecurityProfile ExistingProfile
        {
            get { return _existingProfile; }
            // The stored reference is always replaced. Null returns early, so the previously
            // copied Id, Name, Description and Policies stay as they were.
            set
            {
                _existingProfile = value;
                if (value == null)
                    return;
                // Id is copied from SecurityProfileId, so saving the form targets the same
                // profile.
                Id = value.SecurityProfileId;
                Name = value.Name;
                Description = value.Description;
                Policies = value.Policies;
            }
        }
        private Models.SecurityProfile _existingProfile;

        /// <summary>
        /// Rows for the profile list, paged according to PagingInfo.
        /// </summary>
        public List<SecurityProfileListItemViewModel> SecurityProfiles { get; set; }

        public Models.PagingInfo PagingInfo { get; set; }
    }
}
