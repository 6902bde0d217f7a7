/*
 * Serves the admin pages for security profiles: listing them a page at a time, creating, renaming,
 * changing policies, setting the default, deleting, and showing the users assigned to a profile.
 * Index renders the full page for the first page of profiles, and SecurityProfileList redraws the
 * grid for a requested page. Both go through GetSecurityProfileViewModel, which slices the
 * complete profile list in memory. The inline edit actions build anonymous objects holding an Id
 * plus the changed fields and pass them to UpdateProfile, which hands them to
 * UpdateSecurityProfile. Profile reads and writes go through the injected ISecurityProfileService,
 * and member lists come from IUserService.
 */
using System;
using System.Linq;
using System.Web.Mvc;
using NLog;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Web.ViewModels.Common;
using BrareTra.RALNOTEC.Web.ViewModels.SecurityProfile;
using BrareTra.Web.Infrastructure;
namespace BrareTra.RALNOTEC.Web.Controllers
{
    [AuthorizeQUASATOSecurity(RequirePolicy = PAPolicies.BrareTraAdmin, RequireFeature = PALicenseFeatures.Analyze)]
    public partial class SecurityProfileController : InlineUpdateController
    {
        private readonly ISecurityProfileService _securityProfileService;
        private readonly IUserService _userService;
        /// <summary>
        /// Static, so one logger is shared by all controller instances.
        /// </summary>
        static Logger logger = LogManager.GetCurrentClassLogger();

        [HttpGet]
        public ActionResult Index()
        {
            const string viewModelInfo = "..." + "...";
            logger.Info("Action security profile index requested. ViewData:" + viewModelInfo);
            // Only pageSize is passed, so pageIndex takes the default of 0, the first page.
            var viewData = GetSecurityProfileViewModel(pageSize: PagingInfoJson.DEFAULT_PAGE_SIZE);
            // Profile names are projected only so they can be written, comma-joined, into the
            // completion log line.
            var securityProfiles = viewData.SecurityProfiles.Select(item => item.ProfileName).ToList();
            logger.Info("Action security profile index complete. ViewModel->SecurityProfiles:" + String.Join(",", securityProfiles));
            return View("Index", viewData);
        }

        /// <summary>
        /// Only securityProfileService is checked for null; userService is stored as given.
        /// </summary>
        public SecurityProfileController(ISecurityProfileService securityProfileService, IUserService userService)
        {
            if (securityProfileService == null)
            {
                throw new ArgumentNullException("securityProfileService");
            }
            _securityProfileService = securityProfileService;
            _userService = userService;
        }

        [AjaxOrChildActionOnly]
        public ActionResult SecurityProfileList(PagingInfo pagingInfo)
        {
            logger.Info("Action security profile list requested with paging");
            // PagingInfo supplies a zero-based page index. The profiles are cut to that page,
            // while PagingInfo.TotalItems keeps the full count so the grid can draw its pager.
            var viewData = GetSecurityProfileViewModel(pagingInfo.PageIndex, pagingInfo.PageSize);
            var securityProfiles = viewData.SecurityProfiles.Select(item => item.ProfileName).ToList();
            logger.Info("Action security profile list complete. ViewModel->SecurityProfiles:" + String.Join(",", securityProfiles));
            // Items holds only the current page, but TotalItemCount is the count of all profiles.
            return PartialView("SecurityProfileList", new PA7WebGridPage { Info = viewData.PagingInfo, Items = viewData.SecurityProfiles, TotalItemCount = viewData.PagingInfo.TotalItems });
        }

        [HttpPost]
        [AjaxOnly]
        [ValidateAntiForgeryToken]
        public ActionResult UpdateDefaultProfile(int value)
        {
            // The anonymous object carries only the Id and the field being changed.
            UpdateProfile(new
            {
                Id = value,
                IsDefault = true
            });
            const string message = "You have set {0} as your default security profile.";
            logger.Info(message);
            // The profile is read again after the update so its name can be put into the tip text.
            return Json(
                new
                {
                    tip = string.Format(message, _securityProfileService.GetSecurityProfileById(value).Name)
                });
        }

        [AjaxOrChildActionOnly]
        [HttpGet]
        public ActionResult Create()
        {
            return PartialView("Create");
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        [AjaxOrChildActionOnly]
        public ActionResult Create(SecurityProfileViewModel toCreate)
        {
            // Invalid input skips straight to the logging and re-render below.
            if (ModelState.IsValid)
            {
                var profileToCreate = new SecurityProfile
                {
                    Name = toCreate.ProfileName, 
                    Policies = toCreate.Policies
                };
                
                logger.Info("Create profile request with policies: " + toCreate.Policies);
                var createResult = _securityProfileService.Create(profileToCreate);
                if (createResult.Success)
                {
                    logger.Info("Created profile request with policies: " + toCreate.Policies);
                    // When the service reports a UserCount of zero, the new profile taken from
                    // ResultObject is made the default. The as-cast skips this step if
                    // ResultObject is not a SecurityProfile.
                    if (_securityProfileService.UserCount == 0)
                    {
                        var profileToMakeDefault = createResult.ResultObject as SecurityProfile;
                        if (profileToMakeDefault != null)
                        {
                            logger.Info("Defaulting profile: " + profileToCreate.Policies);
                            _securityProfileService.ChangeDefaultProfile(profileToMakeDefault.Id);
                        }
                    }
                    return RedirectToAction("Index");
                }
                logger.Warn(createResult.Message);
                // Attaching the service's message to ProfileName makes the re-rendered form show
                // it beside the name field.
                ModelState.AddModelError("ProfileName", createResult.Message);
            }
            // Reached for invalid model state and for a failed Create. It logs the policies and
            // every model-state error, then returns the Create partial with the submitted values
            // so the user can correct them.
            logger.Info(string.Format("Create profile with policies:{0} request issues:\r\n{1}", 
                string.Join(";", toCreate.Policies), 
                string.Join(";", GetErrorListFromModelState(ModelState))));
            return PartialView("Create", toCreate);
        }

        [HttpGet]
        public ActionResult Edit(int id = 0)
        {
            var viewModelInfo = "..." + "...";
            logger.Info(string.Format("Action security profile edit requested for profile {1} request model state: {0}. ViewData:" + viewModelInfo, ModelState.IsValid ? "Valid" : "Invalid", id));
            // The id defaults to 0 when the request omits it. With valid model state, the profile
            // is looked up and becomes the Edit partial's model; otherwise Edit renders with no
            // model.
            if (ModelState.IsValid)
            {
                var profile = _securityProfileService.GetSecurityProfileById(id);
                var viewData = new SecurityProfileViewModel
                {
                    ExistingProfile = profile
                };
                viewModelInfo = "..., ...";
                logger.Info(string.Format("Action security profile edit complete for profile {1} request model state: {0}. ViewData:" + viewModelInfo, ModelState.IsValid ? "Valid" : "Invalid", id));
                return PartialView("Edit", viewData.ExistingProfile);
            }
            logger.Info(string.Format("Action security profile edit complete for profile {1} request model state: {0}. ViewData:" + viewModelInfo, ModelState.IsValid ? "Valid" : "Invalid", id));
            return PartialView("Edit");
        }

        [AjaxOnly]
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult UpdateInline(int id, string name, string value)
        {
            SecurityProfile profileToEdit = _securityProfileService.GetSecurityProfileById(id);
            // Only the ProfileName field is handled. Any other name is logged as a warning and
            // nothing is updated, but the reply still carries the profile's current name.
            switch (name)
            {
                case "ProfileName":
                    logger.Info("Update profile request. Field:ProfileName. New Value:" + value + ". Current Value:" + profileToEdit.Name);
                    UpdateProfile(new
                    {
                        Id = id,
                        Name = value,
                    });
                    break;
                default:
                    logger.Warn("Action security profile list requested edit on an unknown field: " + name);
                    break;
            }
            // The profile is reloaded after the update, so the returned name comes from the
            // service rather than echoing value.
            SecurityProfile updatedProfile = _securityProfileService.GetSecurityProfileById(id);
            var profileName = updatedProfile.Name;
            logger.Info("Action security profile list requested edit on " + name + ". New Value is:" + profileName);
            return Json(new
            {
                result = profileName
            });
        }

        [AjaxOnly]
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult UpdateInlinePolicies(int id, string name, string value)
        {
            logger.Info(string.Format("Update Inline Policies for id {0} - Policies {1} ", id, value));
            SecurityProfile profileToEdit = _securityProfileService.GetSecurityProfileById(id);
            // Here value is a comma-separated list: for example "A,B" becomes the list ["A","B"],
            // which PAPolicyExtensions.FromList turns into the Policies value. A null value would
            // throw at Split.
            if (name == "ProfilePolicies")
            {
                logger.Info("Update Policies request. Field:ProfilePolicies. New Value:" + value + ". Current Value:" + profileToEdit.Name);
                UpdateProfile(new
                {
                    Id = id,
                    Policies = PAPolicyExtensions.FromList(value.Split(',').ToList())
                });
            }
            else
            {
                logger.Warn("Action security profile list requested edit on an unknown field: " + name);
            }
            // Unlike UpdateInline, this echoes the submitted value without rereading the profile,
            // even when the field name was not recognised.
            return Json(new
            {
                result = value
            });
        }

        [HttpGet]
        [AjaxOnly]
        public ActionResult GetPolicies(int id)
        {
            logger.Info("Get Policies for SecurityProfile id: "+ id);
            var viewModelInfo = "..." + "...";
            var profile = _securityProfileService.GetSecurityProfileById(id);
            // The profile is wrapped in a SecurityProfileViewModel so that its Policies property
            // can be handed to the Policies partial.
            var viewData = new SecurityProfileViewModel
            {
                ExistingProfile = profile
            };
            viewModelInfo = "..., " + viewData.Policies;
            logger.Info("Action send policies for profile complete. ViewData:" + viewModelInfo);
            return PartialView("Policies", viewData.Policies);
        }

        #region Delete Functions

        [HttpPost]
        [ValidateAntiForgeryToken]
        [AjaxOnly]
        public ActionResult Delete(int id)
        {
            // The service's delete result is passed straight to GetSecurityProfileViewModelAsJson
            // to build the JSON reply.
            return GetSecurityProfileViewModelAsJson(_securityProfileService.DeleteSecurityProfile(id));
        }


        [HttpPost]
        [AjaxOnly]
        [ValidateAntiForgeryToken]
        public ActionResult UpdateAndDelete(DeleteViewModel toDelete)
        {
            // The delete always runs first. When Updates is null, the reply is built from the
            // delete result; otherwise Updates are applied through UpdateProfile and that
            // ValidateResult is returned as JSON instead.
            var result = DeleteProfile(toDelete);
            return toDelete.Updates == null 
                ? GetSecurityProfileViewModelAsJson(result) 
                : Json(UpdateProfile(toDelete.Updates));
        }
        #endregion

        [HttpGet]
        public ActionResult ProfileMembers(int profileId, string profileName = "")
        {
            // The members are found by profileId; profileName only sets the page title.
            var profile = _securityProfileService.GetSecurityProfileById(profileId);
            var viewData = GetSecurityProfileUserListViewModel(profile);
            ViewBag.Title = profileName;
            return PartialView("ProfileMembers", viewData);
        }

        #region Protected Member Functions
        protected object GetProfile(int id)
        {
            return _securityProfileService.GetSecurityProfileById(id);
        }

        /// <summary>
        /// Casting the dynamic argument to object makes the call bind at compile time to
        /// UpdateSecurityProfile taking object, instead of being resolved at runtime.
        /// </summary>
        protected ValidateResult UpdateProfile(dynamic profile)
        {
            return UpdateSecurityProfile((object)profile);
        }

        #endregion

        #region Private Member Functions

        /// <summary>
        /// Paging selects items pageIndex*pageSize up to pageIndex*pageSize+pageSize-1 (pageIndex is
        /// zero-based). For example, pageIndex 2 and pageSize 10 give items 20 to 29. Indices at or past the total
        /// count are dropped, so a page beyond the end comes back empty.
        /// </summary>
        private SecurityProfileViewModel GetSecurityProfileViewModel(int pageIndex = 0, int pageSize = 10)
        {
            // The full list of profiles is obtained here. It is then copied into accumulator, and
            // the original list is cleared and refilled with just the requested page.
            var viewModel = ObtainSecurityProfileViewModel();

            var secProfiles = viewModel.SecurityProfiles;
            var accumulator = new SecurityProfileViewModel()
            {
                SecurityProfiles = secProfiles.ToList()
            };
            viewModel.SecurityProfiles.Clear();
            // Enumerable.Range throws for a negative pageSize. For example, with 25 profiles,
            // pageIndex 2 and pageSize 10, the range is 20 to 29 and the filter keeps 20 to 24, so
            // the page holds five items.
            foreach (var item in Enumerable.Range(pageIndex*pageSize, pageSize)
                .Where(index => (index < accumulator.SecurityProfiles.Count))
                .Select(index => accumulator.SecurityProfiles.ElementAt(index)))
            {
                viewModel.SecurityProfiles.Add(item);
            }
            viewModel.PagingInfo = new PagingInfo()
            {
                PageIndex = pageIndex,
                PageSize = pageSize,
                TotalItems = accumulator.SecurityProfiles.Count()
            };
            return viewModel;
        }

        private SecurityProfileUserListViewModel GetSecurityProfileUserListViewModel(SecurityProfile profile, 
            int pageIndex = 1, 
            int pageSize = 10)
        {
            // Users are fetched with GetAll(false), filtered to this profile's Id and ordered by
            // UserName. Each one is shown by DisplayName, falling back to UserName when
            // DisplayName is null. The query is deferred and runs only when Users is enumerated.
            var users = (from m in _userService.GetAll(false) where m.SecurityProfileId == profile.Id select m).OrderBy(p => p.UserName);
            var viewModel = new SecurityProfileUserListViewModel()
            {
                Profile = profile,
                Users = users.Select(u => u.DisplayName ?? u.UserName)
            };

            var accumulator = new SecurityProfileViewModel()
            {
                SecurityProfiles = new System.Collections.Generic.List<SecurityProfileListItemViewModel>()
            };


            viewModel.PagingInfo = new PagingInfo()
            {
                PageIndex = pageIndex,
                PageSize = pageSize,
                TotalItems = accumulator.SecurityProfiles.Count()
            };

            return viewModel;
        }
        #endregion
    }
}
