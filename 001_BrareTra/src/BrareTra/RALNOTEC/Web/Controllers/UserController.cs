using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.RemotePrintIntegration.Requests;
using BrareTra.RALNOTEC.Web.ViewModels.User;
using BrareTra.Web.Infrastructure;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Mvc;


namespace BrareTra.RALNOTEC.Web.Controllers
{
    [AuthorizeQUASATOSecurity(RequirePolicy = PAPolicies.CanManageUsers, RequireFeature = PALicenseFeatures.Analyze)]
    public class UserController : InlineUpdateController
    {
        private static NLog.Logger _logger = NLog.LogManager.GetCurrentClassLogger();

        ISecurityProfileService _securityProfileService;

        IUserService _userService;
        IQueueService _queueService;
        IGroupService _groupService;

        ISettingsRetrieveService _settingsService;
        IUserProfileService _userProfileService;

        public UserController(IUserService userService, IUserProfileService userProfileService, ISecurityProfileService securityProfileService, ISettingsRetrieveService settingsService, IQueueService queueService, IGroupService groupService)
        {
            _userService = userService;
            _userProfileService = userProfileService;
            _securityProfileService = securityProfileService;
            _settingsService = settingsService;
            _queueService = queueService;
            _groupService = groupService;
        }

        #region Create Action Methods
        [HttpGet]
        [AjaxOrChildActionOnly]
        public ActionResult Create()
        {
            CreateViewModel createViewModel = new CreateViewModel();

            return PartialView("Create", createViewModel);
        }

        [AjaxOnly]
        [ValidateAntiForgeryToken]
        [HttpPost]
        public ActionResult Create(CreateViewModel toCreate)
        {
            if (ModelState.IsValid)
            {
                // The network name is the user's log-in name; a new user is active and starts
                // with the balances of their profile.
                var userToCreate = new Models.User
                {
                    UserName = toCreate.NetworkName,
                    NetworkName = toCreate.NetworkName,
                    DisplayName = string.IsNullOrWhiteSpace(toCreate.DisplayName) ? toCreate.NetworkName : toCreate.DisplayName,
                    NetworkType = toCreate.NetworkType,
                    IsActive = true,
                    UserModified = User.Identity.Name
                };

                ValidateResult result = _userService.CreateUser(userToCreate);

                if (result.Success)
                {
                    return Json(new { Success = true, userToCreate.UserId });
                }

                foreach (var error in result.Errors)
                {
                    ModelState.AddModelError(error.Field ?? "", error.Message);
                }
            }

            return PartialView("Create", toCreate);
        }
        #endregion


        #region Delete Action Methods
        [AjaxOnly]
        [ValidateAntiForgeryToken]
        [HttpPost]
        public ActionResult Delete(int id)
        {
            // A refusal (unknown user, last administrator) comes back in the result.
            ValidateResult result = _userService.DeleteUser(id);
            return Json(new { result.Success, Errors = result.Errors.Select(e => e.Message) });
        }
        #endregion


        #region Bulk Delete Action Methods
        [HttpGet]
        [AjaxOrChildActionOnly]
        public ActionResult BulkUserDelete()
        {
            var vm = new BulkUserDeleteViewModel();

            return PartialView("BulkUserDelete", vm);
        }

        [AjaxOrChildActionOnly]
        [ActionName("BulkUserDelete")]
        [HttpPost]
        public ActionResult BulkUserDelete(BulkUserDeleteViewModel toDelete)
        {
            if (ModelState.IsValid && toDelete.UsersToDelete != null)
            {
                // Each user is handled on its own: users with jobs are kept unless all are to be
                // deleted, and a failure on one does not stop the rest.
                foreach (var id in toDelete.UsersToDelete)
                {
                    try
                    {
                        if (toDelete.InactivateAllUsers)
                        {
                            toDelete.InactiveUsers += _userService.DeactivateUser(id, User.Identity.Name).Success ? 1 : 0;
                        }
                        else if (toDelete.DeleteAllUsers || (toDelete.DeleteUsersWithNoJobs && _userService.GetJobCountForUser(id) == 0))
                        {
                            if (_userService.DeleteUser(id).Success)
                                toDelete.DeletedUsers++;
                            else
                                toDelete.FailedUsers++;
                        }
                    }
                    catch (Exception ex)
                    {
                        _logger.Error(ex);
                        toDelete.FailedUsers++;
                    }
                }
                toDelete.CompletedAction = true;
            }

            return PartialView("BulkUserDelete", toDelete);
        }
        #endregion


        #region Edit Action Methods
        [HttpGet]
        public ActionResult Edit(int id = 0)
        {
            EditViewModel editViewModel = GetEditViewModel(id);
            if (editViewModel == null)
            {
                return HttpNotFound();
            }

            return View("Edit", editViewModel);
        }

        /// <summary>
        /// The edit page's tabs (loaded into it by its layout's script): the user's details and PIN, the groups
        /// the user is in, and the security profile.
        /// </summary>
        [AjaxOnly]
        [HttpGet]
        public ActionResult DetailsTabContent(int id)
        {
            return TabContent("DetailsTabContent", id);
        }

        [AjaxOnly]
        [HttpGet]
        public ActionResult GroupsTabContent(int id)
        {
            ViewBag.Groups = _groupService.ListMembershipsForUser(id);
            return TabContent("GroupsTabContent", id);
        }

        [AjaxOnly]
        [HttpGet]
        public ActionResult PermissionsTabContent(int id)
        {
            return TabContent("PermissionsTabContent", id);
        }

        private ActionResult TabContent(string view, int id)
        {
            EditViewModel editViewModel = GetEditViewModel(id);
            if (editViewModel == null)
                return HttpNotFound();
            editViewModel.SecurityProfileList = _securityProfileService.GetAll().Select(p => new SelectListItem
            {
                Value = p.SecurityProfileId.ToString(),
                Text = p.Name,
                Selected = p.SecurityProfileId == editViewModel.SelectedSecurityProfile
            }).ToList();
            return PartialView(view, editViewModel);
        }

        private EditViewModel GetEditViewModel(int id)
        {
            // The security profile is loaded with the user; the result is null when the id does
            // not exist.
            BrareTra.RALNOTEC.Models.User user = _userService.GetById(id, true);
            if (user == null)
            {
                return null;
            }

            EditViewModel editViewModel = new EditViewModel
            {
                UserId = user.UserId,
                DisplayName = user.DisplayName,
                NetworkName = user.NetworkName,
                DomainName = user.Domain,
                NetworkType = user.NetworkType,
                UniqueKey = user.UniqueKey,
                AccountNo = user.AccountNo,
                IsActive = user.IsActive,
                PINCode = user.PIN,
                CardData = user.CardData,
                BWAllowanceBalance = user.BWAllowanceBalance,
                BWAdditionalBalance = user.BWAdditionalBalance,
                ColorAllowanceBalance = user.ColorAllowanceBalance,
                ColorAdditionalBalance = user.ColorAdditionalBalance,
                PrimaryEmailAddress = user.PrimaryEmailAddress,
                GoogleEmailAddresses = user.GoogleEmailAddresses,
                DateLastPrinted = user.DateLastPrint ?? DateTime.MinValue,
                UserModified = user.UserModified,
                DateModified = user.DateModified,
                SelectedSecurityProfile = user.SecurityProfileId,
                PINPasswordLabel = _settingsService.GetNetworkSettings().PINPasswordLabel
            };

            return editViewModel;
        }
        #endregion


        #region Generate PIN Action Methods
        [AjaxOnly]
        [HttpGet]
        public ActionResult GeneratePin(int userId)
        {
            GeneratePINViewModel vm = new GeneratePINViewModel { UserId = userId, PINLength = 4 };
            vm.ShowOverWrite = _userService.GetById(userId, false)?.HasPINOrCard == true;
            return PartialView("GeneratePin", vm);
        }

        [AjaxOnly]
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult GeneratePin(GeneratePINViewModel viewModel)
        {
            ValidateResult result = new ValidateResult();

            if (ModelState.IsValid)
            {
                var user = _userService.GetById(viewModel.UserId, false);
                if (user == null)
                {
                    result.AddError("The user does not exist.", "UserId");
                }
                else if (!string.IsNullOrEmpty(user.PIN) && !viewModel.OverWrite)
                {
                    result.AddError("The user has a PIN already.", "OverWrite");
                }
                else
                {
                    // The generated PIN is one no other user has.
                    user.PIN = _userService.GenerateUniquePin(viewModel.PINLength, viewModel.AlphaNumeric);
                    user.UserModified = User.Identity.Name;
                    result = _userService.UpdateUser(user);
                    if (result.Success)
                    {
                        return Json(new { Success = true, user.PIN });
                    }
                }
            }

            return Json(new { result.Success, Errors = result.Errors.Select(e => e.Message) });
        }
        #endregion


        #region Set PIN Action Methods
        [BrareTra.Web.Infrastructure.AuthorizeQUASATOSecurity( RequireFeature = PALicenseFeatures.Analyze)]
        [AjaxOnly]
        [HttpGet]
        public ActionResult SetPINPassword(int userId = 0)
        {
            PINPasswordViewModel viewModel = new PINPasswordViewModel
            {
                UserId = userId,
                PINPasswordLabel = _settingsService.GetNetworkSettings().PINPasswordLabel
            };

            return PartialView("SetPINPassword", viewModel);
        }

        [AjaxOnly]
        [HttpPost]
        [BrareTra.Web.Infrastructure.AuthorizeQUASATOSecurity(RequireFeature = PALicenseFeatures.Analyze)]
        [ValidateAntiForgeryToken]
        public ActionResult SetPINPassword(PINPasswordViewModel passwordInfo)
        {
            if (ModelState.IsValid)
            {
                // The password is stored encoded, and the user is not made to change it.
                ValidateResult result = _userService.SetPINPassword(passwordInfo.UserId, passwordInfo.PINPassword, false);

                if (result.Success)
                {
                    return Json(new { Success = true, passwordInfo.UserId });
                }

                foreach (var error in result.Errors)
                {
                    ModelState.AddModelError(error.Field ?? "", error.Message);
                }
            }

            return PartialView("SetPINPassword", passwordInfo);
        }
        #endregion

        #region Index Action Methods
        [HttpGet]
        public ActionResult Index()
        {
            //flag to indicate whether to show licensing alert or not
            ViewData["ResetLicensing"] = false;

            var criteria = new UserSearchViewModel { ForMemberList = false, ActiveOption = UserActiveSearchOption.All };
            return View("Index", criteria);
        }
        #endregion


        #region Inline edit Action Method
        [ValidateAntiForgeryToken]
        [AjaxOnly]
        [HttpPost]
        public ActionResult UpdateInline(int id, string name, string value)
        {
            try
            {
                var user = _userService.GetById(id, false);
                switch (name)
                {
                    case "DisplayName":
                        user.DisplayName = value;
                        break;
                    case "NetworkName":
                        user.NetworkName = value;
                        break;
                    case "PrimaryEmailAddress":
                        user.PrimaryEmailAddress = value;
                        break;
                    case "GoogleEmailAddresses":
                        user.GoogleEmailAddresses = value;
                        break;
                    case "AccountNo":
                        user.AccountNo = value;
                        break;
                    case "CardData":
                        user.CardData = value;
                        break;
                    case "PINCode":
                        user.PIN = value;
                        break;
                    case "IsActive":
                        user.IsActive = bool.Parse(value);
                        break;
                    case "SelectedSecurityProfile":
                        user.SecurityProfileId = int.Parse(value);
                        break;
                    default:
                        throw new Exception("field did not map in UserController.UpdateInline");
                }

                user.UserModified = User.Identity.Name;
                var valResult = _userService.UpdateUser(user);

                return Json(new { valResult.Success, Value = value, Errors = valResult.Errors.Select(e => e.Message) });
            }
            catch (Exception ex)
            {
                // Any failure, including a missing user or an unmapped field, comes back as a
                // message rather than as a validation form.
                return Json(new { Success = false, Errors = new[] { "An unexpected error occurred." + Environment.NewLine + ex.Message } });
            }
        }
        #endregion


        #region Update Network Info Warning UI
        [HttpGet]
        [AjaxOrChildActionOnly]
        public ActionResult UpdateNetworkNameWarning(int id)
        {
            // The warning names the user whose network name is about to change.
            return PartialView("WarningUpdateNetworkName", _userService.GetById(id, false));
        }
        #endregion


        #region Bulk User Update Action Methods
        [HttpGet]
        [AjaxOrChildActionOnly]
        public ActionResult BulkUserUpdate()
        {
            var vm = new BulkUserUpdateViewModel();

            return PartialView("BulkUserUpdate", vm);
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult BulkUserUpdate(BulkUserUpdateViewModel toUpdate)
        {

            var updated = 0;
            if (ModelState.IsValid)
            {
                // The users are listed as a JSON array of ids; each is moved to the new security
                // profile on its own, so a failure on one does not stop the rest.
                foreach (var id in Newtonsoft.Json.JsonConvert.DeserializeObject<List<int>>(toUpdate.SerializedUsersIdList ?? "[]"))
                {
                    try
                    {
                        var user = _userService.GetById(id, false);
                        user.SecurityProfileId = toUpdate.NewSecurityProfile;
                        user.UserModified = User.Identity.Name;
                        updated += _userService.UpdateUser(user).Success ? 1 : 0;
                    }
                    catch (Exception ex)
                    {
                        _logger.Error(ex);
                        //isolate further user updates
                    }
                }

            }
            return Json(new { Success = updated > 0, Updated = updated });
        }
        #endregion

        #region Search Action Methods

        [AjaxOrChildActionOnly]
        public ActionResult Search(UserSearchViewModel criteria, PagingInfo pagingInfo)
        {
            //flag to indicate whether to show licensing alert or not
            ViewData["ResetLicensing"] = false;

            if (pagingInfo.PageSize == 0)
            {
                pagingInfo.PageSize = 25;
            }

            int totalCount;
            var searchCriteria = new UserSearchCriteria(criteria.FilterText ?? "")
            {
                FilterUserProfileId = criteria.UserProfileId,
                FilterSecurityProfileId = criteria.SecurityProfileId,
                ActiveOption = criteria.ActiveOption
            };
            List<UserListItem> users = _userService.Search(searchCriteria, pagingInfo, out totalCount);

            return PartialView("Search", new PA7WebGridPage { Info = pagingInfo, Items = users, TotalItemCount = totalCount });
        }


        /// <summary>
        /// This is the select list candidate map.
        /// </summary>
        /// <param name="search">The search string for the database</param>
        /// <returns>Returns all users with active as a select list.</returns>
        [AjaxOnly]
        [HttpGet]
        public ActionResult UserSelect(string search)
        {
            // Returns at most ten active matches without a total count; this is a prefix/partial
            // match, not an exact one.
            int totalCount;
            var users = _userService.Search(new UserSearchCriteria(search ?? "") { ActiveOption = UserActiveSearchOption.ActiveOnly }, new PagingInfo { PageSize = 10 }, out totalCount);

            return Json(users.Select(u => new UserSelectListViewModel { UserId = u.UserId, DisplayName = u.DisplayName, NetworkName = u.NetworkName }), JsonRequestBehavior.AllowGet);
        }

        [AjaxOrChildActionOnly]
        [HttpGet]
        public ActionResult UserListing(bool forMemberList = false, int userProfileId = 0, int securityProfileId = 0)
        {
            var listViewModel = new UserSearchViewModel { ForMemberList = forMemberList, UserProfileId = userProfileId, SecurityProfileId = securityProfileId };

            return PartialView("UserListing", listViewModel);
        }

        [AjaxOnly]
        [AuthorizeQUASATOSecurity(RequirePolicy = PAPolicies.CanManageUsers | PAPolicies.CanViewReports | PAPolicies.CanManageSecureJobs | PAPolicies.CanManageJobAccounting, AnyPolicy = true)]
        public ActionResult TypeaheadUsers(string searchTerm, bool includeAllOption = true, bool includeAnonymous = true, int pageSize = 25)
        {
            // pageSize caps the matches.
            int totalCount;
            var users = _userService.Search(new UserSearchCriteria(searchTerm ?? "") { IncludeAnonymousUser = includeAnonymous }, new PagingInfo { PageSize = pageSize }, out totalCount);

            return Json(users.Select(u => new { value = u.UserId, label = u.NetworkName, display = u.DisplayName }), JsonRequestBehavior.AllowGet);
        }

        #endregion

    }
}
