/*
 * Carries an embedded device's settings to and from its editing view: the authentication choice
 * and its option list, network login and card registration flags, release order, prompts, limits,
 * and lists of activity and restriction rows.
 */
using System.Collections.Generic;
using System.Web.Mvc;
using BrareTra.RALNOTEC.Configuration;
using BrareTra.RALNOTEC.Embedded;

namespace BrareTra.RALNOTEC.Web.ViewModels.Embedded
{
    public class EmbeddedViewModel
    {
        /// <summary>
        /// Virtual and expression-bodied, so it is always true unless a derived view model
        /// overrides it.
        /// </summary>
        public virtual bool HasProfile => true;
        public int EmbeddedId { get; set; }
        public CopierAuthOption AuthOption { get; set; }
        public bool RequirePassword { get; set; }
        public string Domains { get; set; }
        /// <summary>
        /// Entries for an MVC drop-down list of authentication choices, kept separate from the
        /// chosen AuthOption value.
        /// </summary>
        public List<SelectListItem> AuthOptionList { get; set; }
        public bool SupportsNetworkLogin { get; set; }
        public bool SupportsLimits { get; set; }
        public bool NetworkTypeIsDomain { get; set; }
        public bool AllowNetworkLoginFallback { get; set; }
        public bool AllowCardRegistration { get; set; }
        public bool ReleaseAuto { get; set; }
        public ReleaseSortOption ReleaseListOrder { get; set; }
        public PromptSettings PromptSettings { get; set; }
        public LimitsViewModel LimitSettings { get; set; }
        public List<ActivityListItemViewModel> Activities { get; set; }
        public List<RestrictionViewModel> Restrictions { get; set; }

        /// <summary>
        /// A copier's page (EmbeddedDevice's MapToViewModel): the row it links to, its label, its name
        /// and its options as HTML.
        /// </summary>
        public int Id { get; set; }
        public string Label { get; set; }
        public string Name { get; set; }
        public string OptionsHtml { get; set; }
    }
}
