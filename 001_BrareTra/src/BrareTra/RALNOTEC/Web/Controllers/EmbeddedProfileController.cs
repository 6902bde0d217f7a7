/*
 * Serves the pages and AJAX endpoints for managing embedded copier profiles: creating, copying,
 * listing, editing fields in place and deleting. Each action that takes an id first loads the
 * profile through GetEmbedded and answers HTTP 401 when nothing comes back. Editing goes through
 * MapToViewModel, which fills an EditViewModel from the profile and its Configuration, and
 * UpdateInline maps that model back onto both before saving through UpdateEmbedded. Creating and
 * copying both end in the service's CreateProfile. On success they return JSON with the profile's
 * id so the client can open it for editing; on failure they re-render the dialog partial with
 * model errors.
 */
using System;
using System.Linq;
using System.Web.Mvc;
using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Embedded;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Web.ViewModels.Embedded;
using BrareTra.RALNOTEC.Web.ViewModels.EmbeddedProfile;
using BrareTra.Web.Infrastructure;



namespace BrareTra.RALNOTEC.Web.Controllers
{
    /// <summary>
    /// Every action needs both the printer-management policy and the suite licence feature; the
    /// three protected overrides at the bottom supply the base class with loading, saving and
    /// view-model mapping for this profile type.
    /// </summary>
    [AuthorizeQUASATOSecurity(RequirePolicy = PAPolicies.CanManagePrinters,RequireFeature = PALicenseFeatures.Suite)]
    public class EmbeddedProfileController : BaseEmbeddedController<EmbeddedProfile>
    {
        private readonly IGroupService _groupService;
        private readonly IEmbeddedService _embeddedService;
        /// <summary>
        /// The mapper is built here from the group and paper-size services rather than injected,
        /// and one instance serves every action of the request.
        /// </summary>
        private readonly ProfileMapper _profileMapper;

        public EmbeddedProfileController(IEmbeddedService embeddedService, IGroupService groupService, IPaperSizeService paperSizeService)
        {
            _embeddedService = embeddedService;
            _groupService = groupService;
            _profileMapper = new ProfileMapper(groupService, paperSizeService);
        }

        [HttpGet]
        public ActionResult Index()
        {
            return View();
        }
       
        [HttpGet]
        [AjaxOrChildActionOnly]
        public ActionResult Create()
        {
            // Xerox is the copier type EmbeddedProfile.Create makes profiles for.
            return PartialView("Create", new CreateViewModel() { Type = PACopierType.Xerox });
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        [AjaxOrChildActionOnly]
        public ActionResult Create(CreateViewModel model)
        {
            // An invalid form skips creation entirely and comes back with its validation messages.
            if (ModelState.IsValid)
            {
                EmbeddedProfile profile = null;
                // EmbeddedProfile.Create signals a copier type it cannot build with
                // ArgumentException; the message is attached to the Type field so the form shows
                // it there, and profile stays null so nothing is saved.
                try
                {
                    profile = EmbeddedProfile.Create(model.Type);
                }
                catch (ArgumentException e)
                {
                    ModelState.AddModelError("Type", e.Message);
                }

                if (profile != null)
                {
                    profile.Name = model.Name;
                    // On failure the result's ToString text becomes a model error under the
                    // "Server" key, and the Create partial is shown again with the user's input.
                    var v = _embeddedService.CreateProfile(profile);
                    if (v.Success)
                    {
                        // The id is read after CreateProfile returns, so it is whatever id the
                        // service left on the profile object; Close tells the client to shut the
                        // dialog.
                        return Json(new
                        {
                            OperationSucceeded = true,
                            EditId = profile.CopierProfileId,
                            Close = true
                        });
                    }
                    ModelState.AddModelError("Server", v.ToString());
                }
            }

            return PartialView("Create", model);
        }
       
        [HttpGet]
        public ActionResult Edit(int id)
        {
            var profile = GetEmbedded(id);
            if (profile == null)
            {
                // A missing profile gets 401, not 404, so an unknown id and a refused one look the
                // same to the client.
                return new HttpUnauthorizedResult();
            }

            return View("Edit", MapToViewModel(profile));
        }

        /// <summary>
        /// Delete carries the same anti-forgery check as the other POST actions in this controller.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult Delete(int id)
        {
            if (GetEmbedded(id) == null)
            {
                return new HttpUnauthorizedResult();
            }

            // A profile that copiers use is refused by the service.
            var result = _embeddedService.DeleteProfile(id);
            if (!result.Success)
            {
                // Failures return the service's error messages as a list of strings.
                return Json(new { Success = false, Errors = result.Errors.Select(e => e.Message) });
            }
            // Success is sent as the string "True" with an empty URL, while the failure branch
            // sends a boolean false.
            return Json(new
            {
                Success = "True",
                URL = ""
            });
        }

        [HttpGet]
        [AjaxOrChildActionOnly]
        public ActionResult CopyProfile(int id)
        {
            if (GetEmbedded(id) == null)
            {
                return new HttpUnauthorizedResult();
            }

            return PartialView("CopyProfile", new CopyViewModel() { EmbeddedId = id });
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        [AjaxOrChildActionOnly]
        public ActionResult CopyProfile(CopyViewModel copyFrom)
        {
            if (ModelState.IsValid)
            {
                // The source is looked up only once the form is valid, and a source that no longer
                // exists ends the request with 401.
                var source = GetEmbedded(copyFrom.EmbeddedId);
                if (source == null)
                {
                    return new HttpUnauthorizedResult();
                }

                // The copy is read back from the source's stored form, so it shares no settings
                // with it; the service refuses a name another profile has.
                var copy = EmbeddedProfile.Create(source.ToProfile());
                // Clearing the id keeps the source's record id off the copy before it is handed to
                // CreateProfile.
                copy.CopierProfileId = 0;
                copy.Name = copyFrom.Name;
                var v = _embeddedService.CreateProfile(copy);
                if (v.Success)
                {
                    return Json(new
                    {
                        OperationSucceeded = true,
                        EditId = copy.CopierProfileId,
                        Close = true
                    });
                }
                ModelState.AddModelError("Server", v.ToString());
            }

            return PartialView("CopyProfile", copyFrom);
        }

        [HttpGet]
        [AjaxOrChildActionOnly]
        public ActionResult ProfileList()
        {
            // Only the id, copier type and name of each list item reach the view.
            var profiles = _embeddedService.GetProfileListItems().Select(p => new ProfileListItemViewModel()
            {
                ProfileId = p.CopierProfileId,
                Type = p.CopierType,
                Name = p.Name
            });

            return PartialView("_ProfileList", profiles);
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        [AjaxOnly]
        public ActionResult UpdateInline(int id, string name, string value)
        {
            var profile = GetEmbedded(id);
            if (profile == null)
            {
                return new HttpUnauthorizedResult();
            }

            // The profile's name and its configuration's plain settings are edited in place, through
            // the edit model and back by the profile mapper.
            var model = (EditViewModel)MapToViewModel(profile);
            // An unrecognised field name changes nothing on the model, yet the profile is still
            // mapped back and saved.
            switch (name)
            {
                case "Name":
                    model.Name = value;
                    break;
                case "AuthOption":
                    CopierAuthOption authOption;
                    // A value that does not parse as a CopierAuthOption is ignored, and the
                    // current option is kept.
                    if (Enum.TryParse(value, out authOption))
                        model.AuthOption = authOption;
                    break;
                case "RequirePassword":
                    // Only the exact lowercase "true" sets the flag; any other value, "True"
                    // included, clears it.
                    model.RequirePassword = value == "true";
                    break;
                case "ReleaseAuto":
                    model.ReleaseAuto = value == "true";
                    break;
                case "Domains":
                    model.Domains = value;
                    break;
            }
            // Same two steps as MapToViewModel in reverse: profile fields first, then the
            // configuration settings copied onto profile.Configuration.
            _profileMapper.MapToDomain(profile, model);
            SafeMapper.Map<EditViewModel, EmbeddedConfiguration>(model, profile.Configuration);

            var result = UpdateEmbedded(profile);
            if (!result.Success)
            {
                return Json(new { Success = false, Errors = result.Errors.Select(e => e.Message) });
            }
            return Json(new { Success = "True" });
        }

        private PA7WebGridPage GetPanels()
        {
            return null;
        }
        
        protected override EmbeddedProfile GetEmbedded(int id)
        {
            return _embeddedService.GetProfile(id);
        }
        
        protected override ValidateResult UpdateEmbedded(EmbeddedProfile toUpdate)
        {
            return _embeddedService.UpdateProfile(toUpdate);
        }
        
        /// <summary>
        /// Returns an EditViewModel typed as EmbeddedViewModel; UpdateInline depends on this when
        /// it casts the result back to EditViewModel.
        /// </summary>
        protected override EmbeddedViewModel MapToViewModel(EmbeddedProfile toMap)
        {
            var model = new EditViewModel();
            _profileMapper.MapToModel(model, toMap);
            SafeMapper.Map<EmbeddedConfiguration, EditViewModel>(toMap.Configuration, model);
            return model;
        }
    }
}
