using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Localization;
using BrareTra.RALNOTEC.Models;
#if USER_CONTROLLER_OTHER_VERSION
using BrareTra.RALNOTEC.RemotePrintIntegration.Constants;
using BrareTra.RALNOTEC.RemotePrintIntegration.Extensions;
#endif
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

#if USER_CONTROLLER_OTHER_VERSION

            // Only Manage and None preset the PIN fields; any other option leaves the view model
            // defaults.
            if (_settingsService.PINOption == PINOption.Manage)
            {
                createViewModel.PINOption = PINOption.Manage;
                createViewModel.GeneratePINSelected = true;
                createViewModel.GeneratePIN = true;
            }
            else if (_settingsService.PINOption == PINOption.None)
            {
                createViewModel.PINOption = PINOption.None;
                createViewModel.GeneratePINSelected = false;
                createViewModel.GeneratePIN = false;
            }

            createViewModel.UserProfileMap = _userProfileService.GetUserProfileMap();
            createViewModel.SecurityProfileMap = _securityProfileService.GetSecurityProfileMap();

           

            return this.SmartPartialView("user/_Create", createViewModel);
#else
            return PartialView("Create", createViewModel);
#endif
        }

        [AjaxOnly]
        [ValidateAntiForgeryToken]
        [HttpPost]
        public ActionResult Create(CreateViewModel toCreate)
        {
#if USER_CONTROLLER_OTHER_VERSION
            int userCreated = 0;

            if (ModelState.IsValid)
            {
                var mapper = new UserMapper();
                var userToCreate = mapper.Unmap(toCreate);

                // Creation is allowed to exceed licence limits; userCreated receives the new
                // user's ID through the ref argument.
                ValidateResult result = _userService.Save(userToCreate, ref userCreated, PAValidationOptions.AllowExceedLicenses);

                if (result.Status == ValidationErrorType.None)
                {
                    result.ModelName = this.GetTypeNameWithoutNamespace();
                    result.ModelID = userCreated;

                    return this.AjaxResult(result);
                }
                else
                {
                    foreach (var vr in result.ValidationRulesDictionary)
                    {
                        ModelState.AddValidationErrors(vr.Key, vr.Value);
                    }
                }
            }

            return AjaxForm().Create(toCreate);
#else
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
#endif
        }
        #endregion


        #region Delete Action Methods
        [AjaxOnly]
        [ValidateAntiForgeryToken]
        [HttpPost]
#if USER_CONTROLLER_OTHER_VERSION
        public async Task<ActionResult> Delete(int id)
        {
            var user = GetUser(id);

            if (user == null)
            {
                return AjaxForm().Delete(null);
            }

            var count = 0;

            try
            {
                // Sessions are signed out before the record is deleted; a user with no session is
                // deleted directly.
                if (user.Session != null)
                {
                    await LogoutAll(ApiAccount.RemotePrintApiAccount(), user);
                    // A successful logout alone sets count to 1, so the success path below runs
                    // even when Delete returns 0.
                    count = 1;
                }

                count += _userService.Delete(id);
            }
            catch (Exception ex)
            {
                // Logout and delete failures are returned as a validation message, and the licence
                // heartbeat is not attempted.
                var errorResult = new ValidateResult($"An unexpected error occurred while deleting the user{ Environment.NewLine }{ ex.Message }");
                return this.AjaxResult(errorResult);
            }

            

            if (count > 0)
            {
                ValidateResult result = new ValidateResult();
                result.ModelID = id;
                result.ModelName = this.GetTypeNameWithoutNamespace();

                try
                {
                    // After a deletion the licence check is forced through the result queue; a
                    // failure only adds a warning, because the user may already have been deleted.
                    await result.Queue.GetClient().HeartBeat();
                }
                catch (Exception ex)
                {
                    result.ErrorMessage = new List<string>() { string.Format("Unable to force license checking.  This also may indicate an error with the deletion. Consider checking license usage and reload support sites if needed{0}{1}", Environment.NewLine, ex.Message) };
                }

                return this.AjaxResult(result);
            }

            // Reached only when nothing was logged out or deleted, so the delete form is shown
            // again for the loaded user.
            return AjaxForm().Delete(user);
#else
        public ActionResult Delete(int id)
        {
            // A refusal (unknown user, last administrator) comes back in the result.
            ValidateResult result = _userService.DeleteUser(id);
            return Json(new { result.Success, Errors = result.Errors.Select(e => e.Message) });
#endif
        }
        #endregion


        #region Bulk Delete Action Methods
        [HttpGet]
        [AjaxOrChildActionOnly]
        public ActionResult BulkUserDelete()
        {
            var vm = new BulkUserDeleteViewModel();
#if USER_CONTROLLER_OTHER_VERSION
            vm.UserSelectList = _userService.GetUserListByProgram(_settingsService.RetrieveApplicationProgram()).Select(u => u.Map<UserSelectListViewModel>());

            return this.SmartPartialView("user/_BulkUserDelete", vm);
        }

        [AjaxOrChildActionOnly]
        [ActionName("BulkUserDelete")]
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<ActionResult> BulkUserDelete(BulkUserDeleteViewModel toDelete)
        {
            var deleted = 0;

            if (ModelState.IsValid)
            {
                // Each user is handled on its own: missing ids are skipped, and an exception from
                // logout or delete is swallowed so the remaining ids are still processed.
                foreach (var id in toDelete.UserIDList)
                {
                    var user = GetUser(id);

                    if (user == null)
                    {
                        continue;
                    }

                    try
                    {
                        if (user.Session != null)
                        {
                            await LogoutAll(ApiAccount.RemotePrintApiAccount(), user);
                        }

                        deleted += _userService.Delete(id);
                    }
                    catch
                    {
                        //isolate further user deletions
                    }
                }
            }
            // The message counts as success when at least one deletion happened; partial failures
            // are not reported separately.
            return this.AjaxResult(deleted > 0 ? "User(s) Deleted" : "User(s) Could not be deleted - Please contact BrareTra with the circumstance of this problem", deleted);
#else

            return PartialView("BulkUserDelete", vm);
        }

        [AjaxOrChildActionOnly]
        [ActionName("BulkUserDelete")]
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult BulkUserDelete(BulkUserDeleteViewModel toDelete)
        {
            // The ids come as a list, or as the form's JSON list (SerializedUsersIdList).
            var ids = toDelete.UsersToDelete ?? Newtonsoft.Json.JsonConvert.DeserializeObject<List<int>>(toDelete.SerializedUsersIdList ?? "null");
            if (ModelState.IsValid && ids != null)
            {
                // Each user is handled on its own: users with jobs are kept unless all are to be
                // deleted, and a failure on one does not stop the rest.
                foreach (var id in ids)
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
#endif
        }
        #endregion


        #region Edit Action Methods
        [HttpGet]
        public ActionResult Edit(int id = 0)
        {
            EditViewModel editViewModel = GetEditViewModel(id);
#if USER_CONTROLLER_OTHER_VERSION

            return View("User/_Edit", editViewModel);
#else
            if (editViewModel == null)
            {
                return HttpNotFound();
            }

            return View("Edit", editViewModel);
#endif
        }

        private BrareTra.RALNOTEC.Models.User GetUser(int id)
        {
            // Profiles are loaded eagerly because the edit mapping reads them (this user keeps no
            // session queues); the result is null when the id does not exist.
            return _userService.GetById(id, true);
        }

#if USER_CONTROLLER_OTHER_VERSION
        private EditViewModel GetEditViewModel(int id)
        {
            BrareTra.RALNOTEC.Models.User user = this.GetUser(id);
            UserMapper mapper = new UserMapper();
            EditViewModel editViewModel = mapper.Map(user);

            editViewModel.PINOption = _settingsService.PINOption;

            // Disable only forces GeneratePIN off; the other options keep whatever the mapper
            // produced.
            if (_settingsService.PINOption == PINOption.Disable)
            {
                editViewModel.GeneratePIN = false;
            }

            editViewModel.UserProfileMap = _userProfileService.GetUserProfileMap();
            editViewModel.SecurityProfileMap = _securityProfileService.GetSecurityProfileMap();
#else
        /// <summary>
        /// The edit page's tabs (loaded into it by its layout's script): the user's details and PIN, the user's
        /// balances, the groups the user is in, and the security profile.
        /// </summary>
        [AjaxOnly]
        [HttpGet]
        public ActionResult DetailsTabContent(int id)
        {
            return TabContent("DetailsTabContent", id);
        }

        [AjaxOnly]
        [HttpGet]
        public ActionResult BalancesTabContent(int id)
        {
            return TabContent("BalancesTabContent", id);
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
            editViewModel.SecurityProfileList = SecurityProfileSelectList(editViewModel.SelectedSecurityProfile);
            return PartialView(view, editViewModel);
        }

        /// <summary>
        /// The profiles a user can be given, as a select's items, the one of the id chosen.
        /// </summary>
        private List<SelectListItem> SecurityProfileSelectList(int selectedId)
        {
            return _securityProfileService.GetAll().Select(p => new SelectListItem
            {
                Value = p.SecurityProfileId.ToString(),
                Text = p.Name,
                Selected = p.SecurityProfileId == selectedId
            }).ToList();
        }

        private List<SelectListItem> UserProfileSelectList()
        {
            return _userProfileService.GetAll().Select(p => new SelectListItem
            {
                Value = p.UserProfileId.ToString(),
                Text = p.Name
            }).ToList();
        }

        private EditViewModel GetEditViewModel(int id)
        {
            // The security profile is loaded with the user; the result is null when the id does
            // not exist.
            BrareTra.RALNOTEC.Models.User user = this.GetUser(id);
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
                PINPasswordLabel = _settingsService.GetNetworkSettings().PINPasswordLabel,
                Balances = UserBalanceViewModel.ListFor(user)
            };
#endif

            return editViewModel;
        }
        #endregion


        #region Generate PIN Action Methods
        [AjaxOnly]
        [HttpGet]
        public ActionResult GeneratePin(int userId)
        {
#if USER_CONTROLLER_OTHER_VERSION
            GeneratePINViewModel vm = new GeneratePINViewModel { UserId = userId };
            return this.SmartPartialView(vm);
#else
            GeneratePINViewModel vm = new GeneratePINViewModel { UserId = userId, PINLength = 4 };
            vm.ShowOverWrite = _userService.GetById(userId, false)?.HasPINOrCard == true;
            return PartialView("GeneratePin", vm);
#endif
        }

        [AjaxOnly]
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult GeneratePin(GeneratePINViewModel viewModel)
        {
            ValidateResult result = new ValidateResult();

            if (ModelState.IsValid)
            {
#if USER_CONTROLLER_OTHER_VERSION
                if (viewModel.GeneratePIN)
                {
                    try
                    {
                        // The generated PIN is put into the report message so the confirmation
                        // page can show it.
                        string testGeneratePIN = this._settingsService.GeneratePIN(viewModel.UserId);
                        result.AddReportMessageForPin(testGeneratePIN);

                    }
                    catch (QUASATOSettingsRetrieveServiceException)
                    {
                        result.TryAddError("Can't retrieve algorithm settings");
                    }
                    catch (QUASATOSettingsStoreServiceException e)
                    {
                        // The store exception is told apart only by its exact message text.
                        if (e.Message.Equals("AlgorithmValueUnmatched"))
                        {
                            result.TryAddError("Algorithm value not matched");
                        }
                        else
                        {
                            result.TryAddError("Failed to generate PIN.");
                        }
                    }
                    catch (GenerationPINLimitReachedException e)
                    {
                        result.TryAddError(e.Message);

                    }
                    catch (Exception ex)
                    {
                        result.TryAddError(ex.Message);
                    }
                }

                if (!viewModel.GeneratePIN)
                {
                    result.TryAddError("Generate PIN field not Selected");
                }

            }

            // The result travels in TempData because the action redirects to the confirmation page
            // instead of returning it directly.
            TempData["PinResult"] = result;

            return RedirectToAction("Success", "Confirmation");
#else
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
#endif
        }
        #endregion


        #region Set PIN Action Methods
        [BrareTra.Web.Infrastructure.AuthorizeQUASATOSecurity( RequireFeature = PALicenseFeatures.Analyze)]
        [AjaxOnly]
        [HttpGet]
        public ActionResult SetPINPassword(int userId = 0)
        {
#if USER_CONTROLLER_OTHER_VERSION
            EditViewModel editViewModel = GetEditViewModel(userId);

            UserMapper mapper = new UserMapper();
            PINPasswordViewModel viewModel = mapper.MapForPinPassword(editViewModel);

            return this.SmartPartialView(viewModel);
#else
            PINPasswordViewModel viewModel = new PINPasswordViewModel
            {
                UserId = userId,
                PINPasswordLabel = _settingsService.GetNetworkSettings().PINPasswordLabel
            };

            return PartialView("SetPINPassword", viewModel);
#endif
        }

        [AjaxOnly]
        [HttpPost]
        [BrareTra.Web.Infrastructure.AuthorizeQUASATOSecurity(RequireFeature = PALicenseFeatures.Analyze)]
        [ValidateAntiForgeryToken]
        public ActionResult SetPINPassword(PINPasswordViewModel passwordInfo)
        {
            if (ModelState.IsValid)
            {
#if USER_CONTROLLER_OTHER_VERSION
                // The user is fetched without the expanded relations, and the save bypasses
                // auditing.
                var user = _userService.GetById(passwordInfo.Id);

                // PIN and password are both overwritten from the form, including with empty
                // values.
                user.PIN = passwordInfo.PIN;
                user.Password = passwordInfo.Password;

                ValidateResult result = _userService.Save(user, PAValidationOptions.BypassAudit);

                if (result.Status == ValidationErrorType.None)
                {
                    result.ModelName = "User";
                    result.ModelID = user.ID;
                    return this.AjaxResult(result);
                }
                else
                {
                    foreach (var vr in result.ValidationRulesDictionary)
                    {
                        foreach (var msg in vr.Value)
                        {
                            ModelState.AddModelError(vr.Key, msg);
                        }
                    }
                }
            }

            return AjaxForm().Edit(passwordInfo);
#else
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
#endif
        }
        #endregion

        #region Index Action Methods
        [HttpGet]
        public ActionResult Index()
        {
            //flag to indicate whether to show licensing alert or not
            ViewData["ResetLicensing"] = false;

#if USER_CONTROLLER_OTHER_VERSION
            // The first page of 25 users is built with total counting on, so the pager can show
            // the full size.
            return View("User/_Index", ViewModelFactory.Create<SearchListViewModel<UserSearchViewModel, UserListingViewModel>, User>(new PagingInfo() { ItemsPerPage = 25, CurrentPage = 1, CountTotal = true }));
#else
            var criteria = new UserSearchViewModel { ForMemberList = false, ActiveOption = UserActiveSearchOption.All };
            return View("Index", criteria);
#endif
        }
        #endregion


        #region Inline edit Action Method
        [ValidateAntiForgeryToken]
        [AjaxOnly]
        [HttpPost]
#if USER_CONTROLLER_OTHER_VERSION
        public async Task<ActionResult> UpdateInline(int id, string name, string value)
        {
            try
            {
                var mapper = new UserMapper();
                var user = mapper.UnMapForUpdate(_userService.GetById(id), name, value);

                // The client queue is captured before saving because the save and mapping can
                // change the session, and the membership branch below needs the queue the session
                // was on originally.
                var originalQueue = string.Empty;
                if(user.Session != null)
                {
                    originalQueue = user.Session.Queues.GetFirstClientQueueId();
                }

                var valResult = _userService.Save(user, PAValidationOptions.AllowExceedLicenses);

                if (valResult.Status == ValidationErrorType.None)
                {
                    string resultValue;
                    switch (name)
                    {
                        case "DisplayName":
                            resultValue = user.DisplayName;
                            if (user.Session != null)
                            {
                                // A display name change on a user with a session is marked to skip
                                // the logout on the next dialog, so the heartbeat below is not
                                // forced for it.
                                MarkUserToSkipLogoutOnNextDialog(user, ApiAccount.RemotePrintApiAccount());
                            }
                            break;
                        case "FirstName":
                            resultValue = user.FirstName;
                            break;
                        case "LastName":
                            resultValue = user.LastName;
                            break;
                        case "EmailAddress":
                            resultValue = user.EmailAddress;
                            break;
                        case "Active":
                            resultValue = user.Active.ToString();
                            // Deactivating a user also signs out their sessions; the message
                            // reports whether a logout actually happened.
                            if (user.Active == false)
                            {
                                var didLogout = await LogoutUser(id);
                                valResult.AddMessage(string.Format(Strings.LogoutSuccess, didLogout ? "did" : "did not"), "User");
                            }
                            break;
                        case "Pin":
                            resultValue = user.PIN;
                            break;
                        case "UserProfileID":
                            resultValue = user.UserProfileID.ToString();
                            break;
                        case "SecurityProfileID":
                            resultValue = user.SecurityProfileID.ToString();
                            break;
                        default:
                            // An unknown field name throws only after the save has already
                            // succeeded, so the outer catch reports an error even though the value
                            // was stored.
                            throw new Exception("field did not map in UserController.UpdateInline");
                    }

                    valResult.ModelID = id;
                    valResult.ModelName = this.GetTypeNameWithoutNamespace();
                    valResult.Value = resultValue;

                    //if membership was updated, return model to update all member count related views
                    if (string.Compare(name, "UserProfileID", true) == 0)
                    {
                        // On a membership change every affected user is marked to skip logout on
                        // the next dialog, so the heartbeat check below may be skipped.
                        this.SetUsersToSkipLogoutOnNextDialog(user, ApiAccount.RemotePrintApiAccount());

                        valResult.Data = () => ViewModelFactory.Create<UserIndexMembershipItem, User>(user);
                        var queueFromClient = user.Session == null || user.Session.Queues == null ? string.Empty : user.Session.Queues.GetFirstClientQueueId();
                        // The queue that held the session before the save takes priority; the
                        // queue read after the save is used only when the user had no session
                        // queue before, and it falls back to an empty string when Session or
                        // Queues is null.
                        valResult.Queue = !string.IsNullOrEmpty(originalQueue) ? new QueueCollection(originalQueue) : new QueueCollection(queueFromClient);
                    }

                    // The forced licence heartbeat runs only for users with a live session that
                    // have not been marked to skip logout; a heartbeat failure is returned as an
                    // error message, while the save itself stays successful.
                    if((user.Session != null) && !HaveUsersSkippedLogout(user))
                    {
                        try
                        {
                            await valResult.Queue.GetClient().HeartBeat();
                        }
                        catch (Exception ex)
                        {
                            valResult.ErrorMessage = new List<string>();
                            valResult.ErrorMessage.Add(string.Format("Unable to force license checking.  This also may indicate an error with the deletion. Consider checking license usage and reload support sites if needed{0}{1}", Environment.NewLine, ex.Message));
                        }
                    }

                    return this.AjaxResult(valResult);
                }
                else
                {
                    foreach (var vr in valResult.ValidationRulesDictionary)
                    {
                        ModelState.AddValidationErrors(vr.Key, vr.Value);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, including a missing user or an unmapped field, comes back as a
                // message with a zero count rather than as a validation form.
                return this.AjaxResult("An unexpected error occurred." + Environment.NewLine + ex.Message, 0);
            }

            return this.AjaxResult();
#else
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
                        // the log-in name is the user's name, as a new user is created
                        user.NetworkName = user.UserName = value;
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
#endif
        }
        #endregion


        #region Update Network Info Warning UI
        [HttpGet]
        [AjaxOrChildActionOnly]
        public ActionResult UpdateNetworkNameWarning(int id)
        {
#if USER_CONTROLLER_OTHER_VERSION
            var vm = new UpdateNetworkNameWarningViewModel(id);
            return this.SmartPartialView("user/_WarningUpdateNetworkName", vm);
#else
            // The warning names the user whose network name is about to change.
            return PartialView("WarningUpdateNetworkName", _userService.GetById(id, false));
#endif
        }
        #endregion


        #region Bulk User Update Action Methods
        [HttpGet]
        [AjaxOrChildActionOnly]
        public ActionResult BulkUserUpdate()
        {
            var vm = new BulkUserUpdateViewModel();
#if USER_CONTROLLER_OTHER_VERSION
            vm.UserSelectList = _userService.GetUserListByProgram(_settingsService.RetrieveApplicationProgram()).Select(u => u.Map<UserSelectListViewModel>());
            // Filters are limited to the profiles the signed-in identity is allowed to view.
            vm.FilterToAddList = _userProfileService.GetViewingAccessByUserProfileMap(User.Identity);

            return this.SmartPartialView("user/_BulkUserUpdate", vm);
#else
            vm.SelectableSecurityProfiles = SecurityProfileSelectList(0);
            vm.SelectableUserProfiles = UserProfileSelectList();

            return PartialView("BulkUserUpdate", vm);
#endif
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult BulkUserUpdate(BulkUserUpdateViewModel toUpdate)
        {

            var updated = 0;
            if (ModelState.IsValid)
            {
#if USER_CONTROLLER_OTHER_VERSION
                switch (toUpdate.UpdateType)
                {
                    case BulkUpdateType.UpdateMembership:
                        // Membership updates bypass auditing, while activation and deactivation
                        // allow licence limits to be exceeded.
                        foreach (var id in toUpdate.UserIDList)
                        {
                            try
                            {
                                var user = _userService.GetById(id);
                                user.UserProfileID = toUpdate.SelectedUserProfileId;
                                user.SecurityProfileID = toUpdate.SelectedSecurityProfileId;
                                // updated adds the saved user's ID, not 1, so it is only a nonzero
                                // marker for success, not a count of users; a failed save adds 0.
                                updated += _userService.Save(user, PAValidationOptions.BypassAudit).Status == ValidationErrorType.None ? user.ID : 0;
                            }
                            catch (Exception ex)
                            {
                                _logger.Error(ex);
                                //isolate further user updates
                            }
                        }
                        break;
                    case BulkUpdateType.ActivateUsers:
                        foreach (var id in toUpdate.UserIDList)
                        {
                            try
                            {
                                var user = _userService.GetById(id);
                                user.Active = true;
                                updated += _userService.Save(user, PAValidationOptions.AllowExceedLicenses).Status == ValidationErrorType.None ? user.ID : 0;
                            }
                            catch (Exception ex)
                            {
                                _logger.Error(ex);
                                //isolate further user updates
                            }
                        }
                        break;
                    case BulkUpdateType.DeactivateUsers:
                        // Deactivating in bulk only saves the flag; unlike inline deactivation, no
                        // sessions are signed out here.
                        foreach (var id in toUpdate.UserIDList)
                        {
                            try
                            {
                                var user = _userService.GetById(id);
                                user.Active = false;
                                updated += _userService.Save(user, PAValidationOptions.AllowExceedLicenses).Status == ValidationErrorType.None ? user.ID : 0;
                            }
                            catch (Exception ex)
                            {
                                _logger.Error(ex);
                                //isolate further user updates
                            }
                        }
                        break;

                }

            }
            return this.AjaxResult(updated > 0 ? "User(s) Updated." : "Error with update - Please contact BrareTra with the circumstance of this problem.", updated);
#else
                // The users are listed as a JSON array of ids; each is moved to the new security
                // profile and the new user profile on its own, so a failure on one does not stop the
                // rest.
                foreach (var id in Newtonsoft.Json.JsonConvert.DeserializeObject<List<int>>(toUpdate.SerializedUsersIdList ?? "[]"))
                {
                    try
                    {
                        var user = _userService.GetById(id, false);
                        user.SecurityProfileId = toUpdate.NewSecurityProfile;
                        user.UserProfileId = toUpdate.NewUserProfile;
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
#endif
        }
        #endregion

        #region Search Action Methods

        [AjaxOrChildActionOnly]
        public ActionResult Search(UserSearchViewModel criteria, PagingInfo pagingInfo)
        {
            //flag to indicate whether to show licensing alert or not
            ViewData["ResetLicensing"] = false;

#if USER_CONTROLLER_OTHER_VERSION
            var searchResult = _userService.GetMatching(pagingInfo, criteria.FilterValue,criteria.ExactMatch, criteria.Active);

            var searchListViewModel = new SearchListViewModel<UserSearchViewModel, UserListingViewModel>(criteria, searchResult);

            var maxUsersReached = _settingsService.IsLicenseMaximumUsers();

            // An empty result page never reports the licence maximum, so the alert is shown only
            // when there are rows to flag.
            maxUsersReached = searchResult.List.Count() <= 0 ? false : maxUsersReached;

            for (int i = 0; i < searchListViewModel.List.Count; i++)
            {
                // LicenseExceeded is set per row by position, so this relies on
                // searchListViewModel.List and searchResult.List having the same order and length;
                // the row also counts as exceeded when the signed-in identity is
                // secure-job-release only and the listed user's security profile grants
                // CanViewReports.
                searchListViewModel.List[i].LicenseExceeded = maxUsersReached || (User.Identity.IsSecureJobReleaseOnly() && searchResult.List[i].SecurityProfile.Policies.HasPolicy(PAPolicies.CanViewReports));
            }

            return this.SmartPartialView(searchListViewModel);
#else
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
#endif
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
#if USER_CONTROLLER_OTHER_VERSION
            var user = _userService.GetMatching(new PagingInfo() { CountTotal = false, ItemsPerPage = 10 }, search, false, true);

            return Json(user.List.Select(u => u.Map<UserSelectListViewModel>()), JsonRequestBehavior.AllowGet);
        }

        [AjaxOrChildActionOnly]
        [HttpGet]
        public ActionResult UserListing(bool forMemberList = false, int userProfileId = 0, int securityProfileId = 0)
        {
            var listViewModel = new UserSearchListingViewModel { IsForMemberList = forMemberList };

            if (userProfileId > 0)
            {
                listViewModel.PreSelectUserProfileId = userProfileId;
            }

            if (securityProfileId > 0)
            {
                listViewModel.PreSelectSecurityProfileId = securityProfileId;
            }

            return this.SmartPartialView(listViewModel);
        }

        [AjaxOnly]
        [AuthorizeQUASATOSecurity(RequirePolicy = PAPolicies.CanManageUsers | PAPolicies.CanViewReports | PAPolicies.CanManageSecureJobs | PAPolicies.CanManageJobAccounting, AnyPolicy = true)]
        public ActionResult TypeaheadUsers(string searchTerm, bool includeAllOption = true, bool includeAnonymous = true, int pageSize = 25)
        {
            // pageSize caps the matches; counting totals is skipped.
            SearchResult<User> searchResult = _userService.GetMatching(new PagingInfo(1, pageSize, false), searchTerm);
            if (includeAnonymous)
            {
                // The anonymous account is looked up by name and placed first; this throws if no
                // match exists, and it can appear twice if the search term also matches it.
                searchResult.List.Insert(0, _userService.GetMatching(new PagingInfo(1, 1, false), "ANONYMOUS").List[0]);
            }

            return Json(searchResult.List.Select(u => new { value = u.ID, label = u.AccountName.LabelOrId(),  display = u.DisplayName }), JsonRequestBehavior.AllowGet);
#else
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
#endif
        }

        #endregion

        #region Private methods
        
        private List<SelectListItem> GetAccountNameFormatList()
        {
            return new List<SelectListItem> {
                    new SelectListItem { Value = ((int)NetworkTypeSettings.NetworkValueType.NTUserName).ToString(), Text = NetworkTypeSettings.NetworkValueType.NTUserName.GetDescription() },
                    new SelectListItem { Value = ((int)NetworkTypeSettings.NetworkValueType.NTUserNameById).ToString(), Text = NetworkTypeSettings.NetworkValueType.NTUserNameById.GetDescription() },
                    new SelectListItem { Value = ((int)NetworkTypeSettings.NetworkValueType.sAMAccountName).ToString(), Text = NetworkTypeSettings.NetworkValueType.sAMAccountName.GetDescription() },
                    new SelectListItem { Value = ((int)NetworkTypeSettings.NetworkValueType.sAMAccountNameById).ToString(), Text = NetworkTypeSettings.NetworkValueType.sAMAccountNameById.GetDescription() },
                    new SelectListItem { Value = ((int)NetworkTypeSettings.NetworkValueType.UserPrincipalName).ToString(), Text = NetworkTypeSettings.NetworkValueType.UserPrincipalName.GetDescription() }
                };
        }

        private List<SelectListItem> GetCardFormatList()
        {
            var cards = _settingsService.GetAvailableCardFormats();
            // A null format list from settings becomes an empty list, so the view always receives
            // a list.
            return (cards != null ? cards.ToSelectListItems() : new List<SelectListItem>());
        }
        #endregion

    }
}
