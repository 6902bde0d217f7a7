using System;
using System.Web.Mvc;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Embedded;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Web.ViewModels.Embedded;
using BrareTra.RALNOTEC.Web.ViewModels.EmbeddedProfile;
using BrareTra.Web.Infrastructure;



namespace BrareTra.RALNOTEC.Web.Controllers
{
    /// <summary>
    /// Every action here requires both the printer-management policy and the Suite license feature;
    /// a request lacking either is refused before any action runs.
    /// </summary>
    [AuthorizeQUASATOSecurity(RequirePolicy = PAPolicies.CanManagePrinters,RequireFeature = PALicenseFeatures.Suite)]
    public class EmbeddedProfileController : BaseEmbeddedController<EmbeddedProfile>
    {
        private readonly IGroupService _groupService;
        private readonly IEmbeddedService _embeddedService;

        [HttpGet]
        public ActionResult Index()
        {
            return null;
        }
       
        [HttpGet]
        [AjaxOrChildActionOnly]
        public ActionResult Create()
        {
            return null;
        }

        /// <summary>
        /// The POST overloads pair the anti-forgery check with the ajax-or-child restriction, so
        /// the form must carry the token and arrive by ajax or as a child action.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        [AjaxOrChildActionOnly]
        public ActionResult Create(CreateViewModel model)
        {
            return null;
        }
       
        /// <summary>
        /// Edit and Delete have no ajax restriction, so they can be reached by plain navigation or
        /// form post.
        /// </summary>
        [HttpGet]
        public ActionResult Edit(int id)
        {
            return null;
        }

        /// <summary>
        /// Delete has no anti-forgery check, unlike the other POST actions in this controller.
        /// </summary>
        [HttpPost]
        public ActionResult Delete(int id)
        {
            return null;
        }

        [HttpGet]
        [AjaxOrChildActionOnly]
        public ActionResult CopyProfile(int id)
        {
            return null;
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        [AjaxOrChildActionOnly]
        public ActionResult CopyProfile(CopyViewModel copyFrom)
        {
            return null;
        }

        [HttpGet]
        [AjaxOrChildActionOnly]
        public ActionResult ProfileList()
        {
            return null;
        }

        /// <summary>
        /// Inline edits accept only ajax posts; the name argument selects which field the value is
        /// written to.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        [AjaxOnly]
        public ActionResult UpdateInline(int id, string name, string value)
        {
            return null;
        }

        private PA7WebGridPage GetPanels()
        {
            return null;
        }
        
        /// <summary>
        /// These overrides supply the profile-specific lookup, update and mapping that the generic
        /// base controller relies on.
        /// </summary>
        protected override EmbeddedProfile GetEmbedded(int id)
        {
            return null;
        }
        
        protected override ValidateResult UpdateEmbedded(EmbeddedProfile toUpdate)
        {
            return null;
        }
        
        protected override EmbeddedViewModel MapToViewModel(EmbeddedProfile toMap)
        {
            return null;
        }
    }
}
