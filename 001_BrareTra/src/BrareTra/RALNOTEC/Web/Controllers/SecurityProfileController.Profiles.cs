using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Web.ViewModels.Common;
using BrareTra.RALNOTEC.Web.ViewModels.SecurityProfile;

namespace BrareTra.RALNOTEC.Web.Controllers
{
    /// <summary>
    /// The security profile screen's reads and writes on ISecurityProfileService.
    /// </summary>
    public partial class SecurityProfileController
    {
        /// <summary>
        /// The profile a row of the list links to: its edit page, with the profiles its users may be moved to
        /// when it is deleted.
        /// </summary>
        [HttpGet]
        public ActionResult Details(int id)
        {
            ViewBag.OtherProfiles = _securityProfileService.GetAll().Where(p => p.SecurityProfileId != id).ToList();
            return Edit(id);
        }

        private SecurityProfileViewModel ObtainSecurityProfileViewModel()
        {
            return new SecurityProfileViewModel
            {
                SecurityProfiles = _securityProfileService.GetAll()
                    .Select(p => new SecurityProfileListItemViewModel { Id = p.SecurityProfileId, Name = p.Name, Description = p.Description })
                    .ToList()
            };
        }

        /// <summary>
        /// The result of a change and the first page of the profiles after it.
        /// </summary>
        private ActionResult GetSecurityProfileViewModelAsJson(ValidateResult result)
        {
            return Json(new
            {
                Success = result.Success,
                Message = result.ToString(),
                SecurityProfiles = GetSecurityProfileViewModel(pageSize: PagingInfoJson.DEFAULT_PAGE_SIZE).SecurityProfiles
            });
        }

        /// <summary>
        /// Moves the profile's users to the profile chosen for them when the delete requires it,
        /// then deletes the profile.
        /// </summary>
        private ValidateResult DeleteProfile(DeleteViewModel toDelete)
        {
            if (toDelete.RequiresMovingUsers)
                _securityProfileService.MoveUsersToNewProfile(toDelete.ProfileToDelete, toDelete.AssignUsersToProfile, User.Identity.Name);
            return _securityProfileService.Delete(toDelete.ProfileToDelete);
        }

        /// <summary>
        /// Applies an update (Id and the members to change) to the stored profile; IsDefault
        /// makes the profile the default.
        /// </summary>
        private ValidateResult UpdateSecurityProfile(object changes)
        {
            var profile = _securityProfileService.GetById((int)changes.GetType().GetProperty("Id").GetValue(changes));
            foreach (var change in changes.GetType().GetProperties().Where(p => p.Name != "Id"))
            {
                if (change.Name == "IsDefault")
                    _securityProfileService.SetDefault(profile.Id);
                else
                    typeof(SecurityProfile).GetProperty(change.Name).SetValue(profile, change.GetValue(changes));
            }
            profile.ModifiedBy = User.Identity.Name;
            return _securityProfileService.Update(profile);
        }

        private static IEnumerable<string> GetErrorListFromModelState(ModelStateDictionary modelState)
        {
            return modelState.Values.SelectMany(v => v.Errors).Select(e => e.ErrorMessage);
        }
    }
}
