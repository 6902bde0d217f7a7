/*
 * Carries what the profile delete screen needs. It holds the id of the profile being deleted and
 * the ids of the profiles that take over its users, its groups and, when needed, its default
 * status, along with the captions and messages to display. IsDeletingDefault and
 * RequiresMovingUsers mark which extra choices apply, and Updates builds the default-profile
 * change from IsDeletingDefault.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using BrareTra.RALNOTEC.WebResources;
using System.Web.Mvc;
using System.Web.Routing;
using System.Xml.Serialization;

namespace BrareTra.RALNOTEC.Web.ViewModels.Common
{
    public class DeleteViewModel
    {
        #region VM Properties
        public IEnumerable<SelectListItem> AvailableUserProfilesToSelect { get; set; }

        public int ProfileToDelete { get; set; }
        public int NewDefaultProfile { get; set; }
        public int AssignUsersToProfile { get; set; }
        public int AssignGroupsToProfile { get; set; }

        /// <summary>
        /// ProfileToDelete and AssignUsersToProfile under the names the user profiles screen reads them by.
        /// </summary>
        public int RecordIdToDelete { get { return ProfileToDelete; } set { ProfileToDelete = value; } }
        /// <summary>
        /// The getter gives the id as decimal text, and the setter parses it with Convert.ToInt32,
        /// so a null string stores 0 and text such as "abc" throws FormatException.
        /// </summary>
        public string UseRecordCheck { get { return AssignUsersToProfile.ToString(); } set { AssignUsersToProfile = System.Convert.ToInt32(value); } }
        public bool IsDeletingDefault { get; set; }
        public bool RequiresMovingUsers { get; set; }
        public string DeleteTitle { get; set; }
        public string DeleteMoveTitle { get; set; }
        public string AlertMessage { get; set; }
        public string DeleteProfileMsg { get; set; }
        public string MoveUserMsg { get; set; }
        public string NewProfileLabel { get; set; }
        public string AssignUserLabel { get; set; }
        public string UpdateGroupLabel { get; set; }
        public string UpdateGroupsMsg { get; set; }
        public string DeleteGroupTitle { get; set; }

        /// <summary>
        /// The change that goes with the delete: a new default profile when the default is deleted.
        /// </summary>
        public object Updates
        {
            // For IsDeletingDefault true and NewDefaultProfile 7 the result is { Id = 7, IsDefault
            // = true }; the type is anonymous, so outside code sees only object.
            get { return IsDeletingDefault ? new { Id = NewDefaultProfile, IsDefault = true } : null; }
        }
        public bool IsDeletePossible
        {
            get
            {
                return true;
            }
        }
        #endregion

        #region Public Methods
        public string GetTitleCaption()
        {

            return "All";
        }

        #endregion
    }
}
