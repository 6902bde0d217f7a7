/*
 * An ASP.NET MVC controller for managing user profiles: picking the default profile, listing,
 * creating, inline and allowance editing, deleting, moving users between profiles and listing a
 * profile's members. Every read and write goes through the injected IUserProfileService, while two
 * mappers convert between the domain UserProfile and the view models. Create, Delete, allowance
 * edits and inline edits other than the reset option then reset the
 * "CoreAdminCache_GetUserProfileSelectList" cache item, so a cached profile select list is
 * rebuilt. AJAX posts answer with JSON objects carrying success and responseText, and the last
 * region lets the base controller load and save a profile as a rules owner.
 */
using NLog;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Web.ViewModels.Common;
using BrareTra.RALNOTEC.Web.ViewModels.UserProfile;
using BrareTra.Web.Infrastructure;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;


namespace BrareTra.RALNOTEC.Web.Controllers
{
    /// <summary>
    /// Placed on the class, so the policy and licence-feature requirements are attached to every
    /// action of this controller.
    /// </summary>
    [AuthorizeQUASATOSecurity(
        RequirePolicy = PAPolicies.CanManageUsers,
        RequireFeature = PALicenseFeatures.Analyze)]
    public class UserProfileController : BasicRulesController
    {
        /// <summary>
        /// Set only by the constructor and used by every action and helper below.
        /// </summary>
        IUserProfileService profileSvc;
        /// <summary>
        /// Both mappers are created per controller instance; profileMapper handles single profiles
        /// in both directions, while the list-item mapper only builds picker entries.
        /// </summary>
        UserProfileMapper profileMapper = new UserProfileMapper();
        UserProfileListItemMapper profileListItemMapper = new UserProfileListItemMapper();

        /// <summary>
        /// Static, so one logger is shared by all controller instances.
        /// </summary>
        private static Logger Logger = LogManager.GetCurrentClassLogger();

        public UserProfileController(IUserProfileService profileSvc)
        {
            this.profileSvc = profileSvc;
        }

        [HttpGet]
        public ActionResult Index()
        {
            UserProfileListViewModel viewModel = new UserProfileListViewModel()
            {
                DefaultProfileList = GetDefaultProfileList()
            };

            // Request.Params also searches form, cookie and server variables, not just the query
            // string; UpdateDefaultProfile redirects here with defaultprofileid set.
            if (this.HttpContext.Request.Params["defaultprofileid"] != null)
            {
                // Convert.ToInt32 throws a FormatException on a non-numeric value, which this
                // action does not catch.
                viewModel.DefaultProfileId = Convert.ToInt32(this.HttpContext.Request.Params["defaultprofileid"]);
            }

            // The page (the default-profile picker, the list and the create form) on the picker's model.
            var stored = this.profileSvc.GetDefault();
            // The explicit request value wins over the stored default. Example: defaultprofileid=7
            // gives 7; with no parameter and a stored default of 3 it gives 3; with neither it
            // gives 0.
            int defaultId = viewModel.DefaultProfileId != 0 ? viewModel.DefaultProfileId : stored == null ? 0 : stored.UserProfileId;
            // Null when the id is not in the list, which drives the "No default profile" label and
            // a SelectedDefaultProfile of 0.
            var defaultProfile = viewModel.DefaultProfileList.FirstOrDefault(p => p.UserProfileId == defaultId);
            return View(new IndexViewModel
            {
                DefaultUserProfile = viewModel.DefaultProfileList.Select(p => new SelectListItem { Value = p.UserProfileId.ToString(), Text = p.Name, Selected = p == defaultProfile }).ToList(),
                SelectedDefaultProfile = defaultProfile == null ? 0 : defaultProfile.UserProfileId,
                Menu = new IndexMenuViewModel { resInfoLabel = defaultProfile == null ? "No default profile" : "Default profile: " + defaultProfile.Name }
            });
        }

        [AjaxOrChildActionOnly]
        public ActionResult UserProfileList(PagingInfo pagingInfo)
        {
            // The PagingInfo is passed through to the partial unchanged; the full list from GetAll
            // is handed over without being cut down here.
            UserProfileListViewModel viewModel = new UserProfileListViewModel()
            {
                ShowPrepaidBalance = PAConfiguration.GetWebConfigurationParamBool("ShowPrepaidBalance"),

                UserProfileList = this.profileSvc.GetAll(),
                DeleteForm = new DeleteViewModel(),
                PagingInfo = pagingInfo,

                DefaultProfileList = GetDefaultProfileList()
            };

            return PartialView("_UserProfileList", viewModel);
        }

        /// <summary>
        /// Maps each profile to a list item and sorts by Name ascending; Index, UserProfileList and
        /// DeleteDefaultModal all use it for their pickers.
        /// </summary>
        List<ProfileListItemViewModel> GetDefaultProfileList()
        {
            return this.profileSvc.ListUserProfiles()
                .Select(new Func<UserProfile, ProfileListItemViewModel>(profileListItemMapper.MapObject))
                .OrderBy(a => a.Name).ToList();
        }

        /// <summary>
        /// Returns null instead of mapping when the service finds no profile, so Edit and
        /// EditAllowances can show ItemNotFound.
        /// </summary>
        UserProfileViewModel GetListItem(int id)
        {
            UserProfile item = this.profileSvc.GetUserProfile(id);

            if (item == null)
            {
                return null;
            }

            return this.profileMapper.MapObject(item);
        }

        [AjaxOnly]
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult UpdateDefaultProfile(int value)
        {
            // The existence check runs first, so SetDefaultUserProfile is only called with an id
            // that the service could load.
            UserProfile item = this.profileSvc.GetUserProfile(value);

            if (item == null)
            {
                return View("ItemNotFound");
            }

            try
            {
                this.profileSvc.SetDefaultUserProfile(value);

                // Passing the id on the redirect makes Index preselect it through the request
                // parameter rather than depending on GetDefault.
                return RedirectToAction("Index", new { defaultprofileid = value });
            }
            catch (Exception ex)
            {
                return View("Error", new HandleErrorInfo(ex, "Home", "UpdateDefaultProfile"));
            }
        }

        [HttpGet]
        public ActionResult Edit(int id = 0)
        {
            // An id missing from the request binds to 0 and is looked up like any other id.
            UserProfileViewModel viewModel = GetListItem(id);

            if (viewModel == null)
            {
                return View("ItemNotFound");
            }

            viewModel.IsReadOnly = false;

            return View(viewModel);
        }

        [HttpGet]
        [AjaxOrChildActionOnly]
        public ActionResult Create()
        {
            // A blank model, so the create form starts with the view model's default values.
            UserProfileViewModel viewModel = new UserProfileViewModel();

            return PartialView("_Create", viewModel);
        }

        [AjaxOnly]
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult Create(UserProfileViewModel toCreate)
        {
            if (ModelState.IsValid)
            {
                try
                {
                    // check for existing profile with same name
                    var itemWithSameName = this.profileSvc.ListUserProfiles(new UserProfileListOptions() { Name = toCreate.Name });
                    // A null or empty result counts as no duplicate; any match returns a warning
                    // without creating anything.
                    if (itemWithSameName != null && itemWithSameName.Count > 0)
                    {
                        return Json(new { success = false, responseText = PAStrings.WARNING_PROFILE_ALREADY_EXIST });
                    }

                    //we don't want users to be able to set some fields at crotion
                    //they are values that only the billing system can touch
                    toCreate.Balance = 0;
                    // Balance, PostpaidBalance and IsDefault are overwritten whatever the client
                    // posted, so a new profile starts with zero balances and is never created as
                    // the default.
                    toCreate.PostpaidBalance = 0;
                    toCreate.IsDefault = false;

                    UserProfile modelItem = this.profileMapper.CreateFrom(toCreate);
                    // Set on the domain object after mapping, so the audit name comes from the
                    // authenticated identity and not from the posted form.
                    modelItem.UserModified = this.HttpContext.User.Identity.Name;

                    this.profileSvc.CreateUserProfile(modelItem);

                    //reset the cache
                    PAConfiguration.ResetPACacheItem("CoreAdminCache_GetUserProfileSelectList");

                    return Json(new { success = true, message = PAStrings.MSG_USER_PROFILE_ADDED_TITLE() });
                }
                catch (Exception ex)
                {
                    Logger.Error(ex);
                    // The exception message is logged and also shown to the user, followed by the
                    // generic add/delete error text.
                    return Json(new { success = false, responseText = ex.Message + ". " + PAStrings.ERR_ADD_DEL_SERVICE(PAEnum.Capitalize(PAStrings.LABEL_USER_PROFILE)) });
                }
            }

            // Reached only when model binding or validation failed; nothing is saved.
            return Json(new { success = false, responseText = PAStrings.VALIDATION_EXPLANATION_TITLE });
        }

        [AjaxOnly]
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult UpdateInline(int id, string name, string value)
        {
            // name is the field being edited and value its new text, as posted by the inline
            // editor; only the seven listed field names get past the check below.
            try
            {
                //This is designed to work with bootstrap-x-editable input mode.
                if (string.IsNullOrEmpty(name)
                    || name.Equals("value", StringComparison.InvariantCultureIgnoreCase)
                    ||
                    (
                        !name.Equals(UserProfileViewModel.FIELD_NAME_SESSIONLIMIT, StringComparison.InvariantCultureIgnoreCase)
                        && !name.Equals(UserProfileViewModel.FIELD_NAME_ROLLOVER_UNUSED, StringComparison.InvariantCultureIgnoreCase)
                        && !name.Equals(UserProfileViewModel.FIELD_NAME_ROLLOVER_LIMIT, StringComparison.InvariantCultureIgnoreCase)
                        && !name.Equals(UserProfileViewModel.FIELD_NAME_ROLLOVER_PERIOD, StringComparison.InvariantCultureIgnoreCase)
                        && !name.Equals(UserProfileViewModel.FIELD_NAME_XPRESSCOPY, StringComparison.InvariantCultureIgnoreCase)
                        && !name.Equals(UserProfileViewModel.FIELD_NAME_SCANSEND, StringComparison.InvariantCultureIgnoreCase)
                        && !name.Equals(UserProfileViewModel.FIELD_NAME_RESETOPTION, StringComparison.InvariantCultureIgnoreCase)
                    )
                )
                {
                    return Json(new { success = false, responseText = "Invalid field. No action taken." });
                }

                UserProfile item = this.profileSvc.GetUserProfile(id);

                if (item != null)
                {
                    if (name.Equals(UserProfileViewModel.FIELD_NAME_SESSIONLIMIT, StringComparison.InvariantCultureIgnoreCase))
                    {
                        // Convert.ToInt32 and Convert.ToBoolean return 0 or false for null but
                        // throw on an empty or malformed string; the catch below turns that into a
                        // failure response.
                        item.SessionLimit = Convert.ToInt32(value);
                    }
                    else if (name.Equals(UserProfileViewModel.FIELD_NAME_ROLLOVER_UNUSED, StringComparison.InvariantCultureIgnoreCase))
                    {
                        item.RolloverUnused = Convert.ToBoolean(value);
                    }
                    else if (name.Equals(UserProfileViewModel.FIELD_NAME_ROLLOVER_PERIOD, StringComparison.InvariantCultureIgnoreCase))
                    {
                        if (String.IsNullOrEmpty(value))
                        {
                            // An empty rollover period falls back to Monthly instead of failing
                            // the Int32 conversion.
                            item.RolloverPeriod = (int)PABudgetPeriodType.Monthly;
                        }
                        else
                        {
                            item.RolloverPeriod = Convert.ToInt32(value);
                        }
                    }
                    else if (name.Equals(UserProfileViewModel.FIELD_NAME_ROLLOVER_LIMIT, StringComparison.InvariantCultureIgnoreCase))
                    {
                        if (String.IsNullOrEmpty(value))
                        {
                            // Likewise, an empty rollover limit becomes 0.
                            item.RolloverLimit = 0;
                        }
                        else
                        {
                            item.RolloverLimit = Convert.ToDecimal(value);
                        }
                    }
                    else if (name.Equals(UserProfileViewModel.FIELD_NAME_XPRESSCOPY, StringComparison.InvariantCultureIgnoreCase))
                    {
                        item.TrackAllowanceForXpressCopy = Convert.ToBoolean(value);
                    }
                    else if (name.Equals(UserProfileViewModel.FIELD_NAME_SCANSEND, StringComparison.InvariantCultureIgnoreCase))
                    {
                        item.TrackAllowanceForScanSend = Convert.ToBoolean(value);
                    }
                    else if (name.Equals(UserProfileViewModel.FIELD_NAME_RESETOPTION, StringComparison.InvariantCultureIgnoreCase))
                    {
                        // The integer is cast straight to the enum, so a number with no named
                        // member is still stored.
                        item.AllowanceResetOption = (PABalanceResetOption)Convert.ToInt32(value);
                    }

                    // The reset option goes through UpdateUserAllowance, and that path skips the
                    // cache reset. Every other field is saved with UpdateUserProfile, which gets
                    // just the edited field name.
                    if (name.Equals(UserProfileViewModel.FIELD_NAME_RESETOPTION, StringComparison.InvariantCultureIgnoreCase) == false)
                    {
                        this.profileSvc.UpdateUserProfile(item, new[] { name });

                        //reset the cache
                        PAConfiguration.ResetPACacheItem("CoreAdminCache_GetUserProfileSelectList");

                        return Json(new { success = true, responseText = "Inline editing successfull." });
                    }
                    else
                    {
                        // After this call control falls through to the final success response with
                        // an empty responseText.
                        this.profileSvc.UpdateUserAllowance(item);
                    }
                }
                else
                {
                    // No update is attempted when the id is unknown.
                    return Json(new { success = false, responseText = "Id not found."});
                }
            }
            catch (Exception ex) { return Json(new { success = false, responseText = ex.ToString() }); }

            // Only the reset-option path reaches this line.
            return Json(new { success = true, responseText = "" });
        }

        [AjaxOnly]
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult Delete(int id)
        {
            // An id of 0 is rejected before the service is called.
            if (id != 0)
            {
                try
                {
                    // Loaded first both to reject unknown ids and to keep its Name for the success
                    // message after the row is deleted.
                    UserProfile profile = this.profileSvc.GetUserProfile(id);
                    if (profile == null)
                    {
                        return Json(new { success = false, responseText = PAStrings.ERR_DELETE_OBJECT_GENERAL });
                    }

                    this.profileSvc.DeleteUserProfile(id);

                    //reset the cache
                    PAConfiguration.ResetPACacheItem("CoreAdminCache_GetUserProfileSelectList");

                    return Json(new { success = true, responseText = PAStrings.DELETED_SUCCESS_MSG(PAEnum.Capitalize(PAStrings.LABEL_USER_PROFILE), profile.Name) });
                }
                catch (Exception exception)
                {
                    Logger.Error(exception);
                    // The exception is only logged; the user sees the generic add/delete error
                    // text.
                    return Json(new { success = false, responseText = PAStrings.ERR_ADD_DEL_SERVICE(PAEnum.Capitalize(PAStrings.LABEL_USERS))});
                }
            }

            return Json(new { success = false, responseText = PAStrings.ERR_DELETE_OBJECT_GENERAL });
        }

        [AjaxOnly]
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult UpdateAndDelete(DeleteViewModel toDelete)
        {
            // UseRecordCheck, converted to an int, is the profile that users are moved to.
            // Example: deleting 5 with UseRecordCheck 2 calls RemoveProfileFromUsers(5, 2);
            // deleting 5 with UseRecordCheck 5 is refused.
            if (toDelete.RecordIdToDelete != Convert.ToInt32(toDelete.UseRecordCheck))
            {
                // Read before the service call so its name is still available for the message; an
                // unknown id gives an empty name.
                UserProfile p = this.profileSvc.GetUserProfile(toDelete.RecordIdToDelete);

                //remove from list of users.
                this.profileSvc.RemoveProfileFromUsers(toDelete.RecordIdToDelete, Convert.ToInt32(toDelete.UseRecordCheck));

                // This action has no try/catch, so a service exception is not turned into a JSON
                // failure here.
                return Json(new
                {
                    success = true,
                    message = string.Format("Successfully DELETED user profile '{0}'.", p != null ? p.Name : ""),
                    responseText = ""
                });
            }
            else
            {
                return Json(new { success = false, responseText = "You must specify a different profile to move users to." });
            }
        }

        [AjaxOrChildActionOnly]
        [HttpGet]
        public ActionResult EditAllowances(int id)
        {
            // Loads the same single-profile view model as Edit but renders only the allowance
            // partial.
            UserProfileViewModel viewModel = GetListItem(id);

            if (viewModel == null)
            {
                return View("ItemNotFound");
            }

            viewModel.IsReadOnly = false;

            return PartialView("_EditAllowances", viewModel);
        }

        [AjaxOnly]
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult EditAllowances(int id, UserProfileViewModel toUpdate)
        {
            if (ModelState.IsValid)
            {
                try
                {                    
                    // Both the stored profile and the posted model must be present; otherwise the
                    // not-found message is returned.
                    UserProfile item = this.profileSvc.GetUserProfile(id);

                    if (item != null && toUpdate != null)
                    {
                        string[] fieldsToUpdate = { "ResetOption", "AutoAllowance", "AllowanceType", "AllowanceMono", "AllowanceColour", "TrackAllowanceForXpressCopy", "TrackAllowanceForScanSend" };

                        //If auto allowance is not check then reset fields to default
                        if (toUpdate.AutoAllowance == false)
                        {
                            // With AutoAllowance off, the type is forced to Cost and both amounts
                            // and both tracking flags are cleared, so stale allowance values are
                            // not saved. Example: a post with AutoAllowance false and
                            // AllowanceMono 50 stores 0.
                            toUpdate.AllowanceType = (int)PAAllowanceType.Cost;
                            toUpdate.AllowanceMono = 0;
                            toUpdate.AllowanceColour = 0;
                            toUpdate.TrackAllowanceForXpressCopy = false;
                            toUpdate.TrackAllowanceForScanSend = false;
                        }

                        // The posted values are copied onto the loaded entity, and that entity,
                        // not a new one, is what Update saves.
                        this.profileMapper.MapToDomain(item, toUpdate);
                        this.profileSvc.Update(item);

                        //reset the cache
                        PAConfiguration.ResetPACacheItem("CoreAdminCache_GetUserProfileSelectList");

                        return Json(new { success = true, responseText = "" });
                    }
                    else
                    {
                        return Json(new { success = false, responseText = PAStrings.MSG_OBJECT_NOT_FOUND(PAStrings.LABEL_USER_PROFILE) });
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error(ex);
                    return Json(new { success = false, responseText = ex.Message + ". " + PAStrings.ERR_UPDATE_DELETE_SERVICE(PAEnum.Capitalize(PAStrings.LABEL_USER_PROFILE)) });
                }
            }

            return Json(new { success = false, responseText = "Invalid input. Please check and try again." });
        }

        [AjaxOrChildActionOnly][HttpGet]
        public ActionResult DeleteDefaultModal()
        {
            // Supplies the same sorted profile list as Index, used by the modal for choosing a
            // profile.
            UserProfileListViewModel viewModel = new UserProfileListViewModel()
            {
                DefaultProfileList = GetDefaultProfileList(),
            };

            return PartialView("_DeleteDefaultModal", viewModel);
        }

        [HttpGet]
        public ActionResult ProfileMembers(int profileId, string profileName = "")
        {
            // ViewBag.ProfileName is left unset when the name is blank or whitespace.
            if(!string.IsNullOrWhiteSpace(profileName))
            {
                ViewBag.ProfileName = profileName;
            }

            // The members are plain strings from the service; profileId is not checked against
            // existing profiles here.
            List<string> result = this.profileSvc.GetMembersInProfile(profileId);

            return View("_ViewMembers", result);
        }

        #region Implement BasicRulesController abstract methods
        /// <summary>
        /// The key argument is ignored; profiles are found by id alone.
        /// </summary>
        protected override BasicRulesOwner GetRulesOwner(int id, string key = "")
        {
            return this.profileSvc.GetUserProfile(id);
        }

        protected override ValidateResult UpdateRulesOwner(BasicRulesOwner updated, int id, string key = "")
        {
            UserProfile m = updated as UserProfile;
            // A non-profile owner gives a failed ValidateResult carrying an ArgumentException
            // instead of throwing.
            if (m == null)
            {
                return new ValidateResult(exception: new ArgumentException("updated is not instance of UserProfile."));
            }

            return this.profileSvc.Update(m);
        }

        protected override BasicRulesOwner GetRulesOwnerAndModifier(int id, out CostModifier modifier, string key = "")
        {
            CostModifier cm;
            // The service fills the cost modifier through its own out argument, which is then
            // copied to the caller's modifier.
            var itemInterface = this.profileSvc.GetUserProfile(id, out cm);
            modifier = cm;
            return itemInterface;
        }
        #endregion
    }
}
