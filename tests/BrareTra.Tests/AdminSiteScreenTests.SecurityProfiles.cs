/*
 * Checks the security profile screen and whether a user's profile lets them reach an action.
 * AuthorizingContext is a minimal fake HttpContextBase holding a user, a request, a response with
 * a no-op cache policy and an item store, so the authorization attribute can run outside a web
 * server. Authorize builds a controller context for a named user, lets MVC's filter providers
 * choose the filters for one action, runs only the AuthorizeQUASATOSecurityAttribute ones, and
 * returns the refusal, with null meaning allowed. The other tests create, rename, change and
 * delete profiles through SecurityProfileController and move users between profiles.
 */
using System;
using System.Linq;
using System.Security.Principal;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Web.Controllers;
using BrareTra.RALNOTEC.Web.ViewModels.Common;
using BrareTra.RALNOTEC.Web.ViewModels.SecurityProfile;
using BrareTra.RALNOTEC.Web.ViewModels.User;
using BrareTra.Web.Infrastructure;
using Ninject;
using Xunit;

namespace BrareTra.Tests
{
    /// <summary>
    /// The security profiles screen and a user's security profile.
    /// </summary>
    public partial class AdminSiteScreenTests
    {
        /// <summary>
        /// Matches the name exactly with ==; Single throws when no profile, or more than one, has
        /// that name.
        /// </summary>
        private int SecurityProfileNamed(string name)
        {
            return _kernel.Get<ISecurityProfileService>().GetAll().Single(p => p.Name == name).SecurityProfileId;
        }

        /// <summary>
        /// The System.Web base classes throw NotImplementedException from members that are not
        /// overridden, so this fake overrides only what the authorization path touches.
        /// </summary>
        private class AuthorizingContext : HttpContextBase
        {
            private class Cache : HttpCachePolicyBase
            {
                /// <summary>
                /// No-ops: the base cache policy members would throw if the filter set caching for
                /// an allowed request.
                /// </summary>
                public override void SetProxyMaxAge(TimeSpan delta) { }
                public override void AddValidationCallback(HttpCacheValidateHandler handler, object data) { }
            }

            private class AuthorizingResponse : HttpResponseBase
            {
                public override HttpCachePolicyBase Cache { get; } = new Cache();
            }

            /// <summary>
            /// A settable user, so each call can sign in a different network name.
            /// </summary>
            public override IPrincipal User { get; set; }
            public override HttpResponseBase Response { get; } = new AuthorizingResponse();
            public override HttpRequestBase Request { get; } = new LocalRequest();
            /// <summary>
            /// A Hashtable gives the filter a working per-request item store.
            /// </summary>
            public override System.Collections.IDictionary Items { get; } = new System.Collections.Hashtable();
        }

        /// <summary>The refusal the action's AuthorizeQUASATOSecurity (else its controller's) gives the signed-in user, or null.</summary>
        private static ActionResult Authorize(Controller controller, string action, string userName)
        {
            // A GenericIdentity with a non-empty name counts as authenticated. The principal has
            // no roles, so only the user's stored profile decides access.
            var context = new ControllerContext(new AuthorizingContext { User = new GenericPrincipal(new GenericIdentity(userName), new string[0]) }, new RouteData(), controller);
            context.HttpContext.Request.Headers["X-Requested-With"] = "XMLHttpRequest";
            // Finds the action by name on the controller's type, as MVC does when it routes a
            // request.
            var descriptor = new ReflectedControllerDescriptor(controller.GetType()).FindAction(context, action);
            var filterContext = new AuthorizationContext(context, descriptor);
            // Every matching attribute runs against the same context, even after an earlier one
            // has set a refusal. Filters of other types are skipped.
            foreach (var filter in FilterProviders.Providers.GetFilters(context, descriptor))
                (filter.Instance as AuthorizeQUASATOSecurityAttribute)?.OnAuthorization(filterContext);
            // Null when no attribute refused.
            return filterContext.Result;
        }

        [Fact]
        public void AnActionNamingOnlyAPolicyKeepsItsControllersLicenceFeature()
        {
            // The settings cache needs the licence service here, and it must be set up before
            // RefreshSettings loads it; the test configuration is switched on next.
            CachedSettings.Setup(_kernel.Get<SettingsRetrieveService>(), null, _kernel.Get<BrareTra.RALNOTEC.Licensing.ILicenseService>(), new WebCachedSettingsStore(), new WebCachedLicenseStore());
            CachedSettings.RefreshSettings();
            SchemaDatabase.UseTestConfig();
            // Resolved straight from the kernel, and given its own fake context below.
            var controller = _kernel.Get<JobAccountingCodesController>();
            var context = new ControllerContext(new AuthorizingContext { User = new GenericPrincipal(new GenericIdentity("admin"), new string[0]) }, new RouteData(), controller);
            var descriptor = new ReflectedControllerDescriptor(controller.GetType()).FindAction(context, "Index");
            var filterContext = new AuthorizationContext(context, descriptor);
            // MVC's own choice of filters: the action's attribute in place of the controller's
            foreach (var filter in FilterProviders.Providers.GetFilters(context, descriptor))
                (filter.Instance as AuthorizeQUASATOSecurityAttribute)?.OnAuthorization(filterContext);

            // the trial holds no Suite feature
            Assert.Equal("AccessDenied", ((RedirectToRouteResult)filterContext.Result).RouteName);
        }

        [Fact]
        public void SecurityProfileIsCreatedOnceRenamedAndItsPoliciesChanged()
        {
            var profiles = Controller<SecurityProfileController>();
            // A valid profile redirects. The same name in different case returns the form as a
            // partial view instead, so names are compared without regard to case.
            Assert.IsType<RedirectToRouteResult>(profiles.Create(new SecurityProfileViewModel { ProfileName = "Accountants", Policies = PAPolicies.CanLoginToSite }));
            Assert.IsType<PartialViewResult>(profiles.Create(new SecurityProfileViewModel { ProfileName = "ACCOUNTANTS" }));
            // The first spelling is the one stored.
            int id = SecurityProfileNamed("Accountants");

            // An inline rename answers with the new name as its result.
            Assert.Equal("Accounting", Field(Controller<SecurityProfileController>().UpdateInline(id, "ProfileName", "Accounting"), "result"));
            // Policies arrive as comma-separated enum names and are stored as combined flags, as
            // the Details check below shows.
            Controller<SecurityProfileController>().UpdateInlinePolicies(id, "ProfilePolicies", "CanLoginToSite, CanManageJobAccounting");

            // the list's row links to the profile's page
            var listed = (PA7WebGridPage)((PartialViewResult)Controller<SecurityProfileController>().SecurityProfileList(new PagingInfo { PageSize = 10 })).Model;
            // The grid row's SecurityProfileID is the id the profile's page link uses.
            Assert.Equal(id, listed.Items.Cast<SecurityProfileListItemViewModel>().Single(p => p.Name == "Accounting").SecurityProfileID);
            var stored = (SecurityProfile)((PartialViewResult)Controller<SecurityProfileController>().Details(id)).Model;
            // UserModified records the signed-in user the controllers run as.
            Assert.Equal(new object[] { "Accounting", PAPolicies.CanLoginToSite | PAPolicies.CanManageJobAccounting, "admin" }, new object[] { stored.Name, stored.Policies, stored.UserModified });
            // Three profiles: the two present from the start plus the one created above, so the
            // refused duplicate was never stored.
            Assert.Equal(3, _kernel.Get<ISecurityProfileService>().GetAll().Count);
        }

        [Fact]
        public void SecurityProfileWithMembersIsDeletedOnlyWhenTheyMove()
        {
            var profiles = Controller<SecurityProfileController>();
            profiles.Create(new SecurityProfileViewModel { ProfileName = "Visitors", Policies = PAPolicies.CanLoginToSite });
            int visitors = SecurityProfileNamed("Visitors");
            var users = Controller<UserController>();
            // The new user's id is taken from the Create result through Field.
            int guest = (int)Field(users.Create(new CreateViewModel { NetworkName = "guest" }), "UserId");
            // The profile is assigned through the inline editor, with its id passed as a string.
            users.UpdateInline(guest, "SelectedSecurityProfile", visitors.ToString());
            Assert.Equal(new[] { "guest" }, ((SecurityProfileUserListViewModel)((PartialViewResult)profiles.ProfileMembers(visitors)).Model).Users);

            // Delete refuses while the profile still has members.
            Assert.False((bool)Field(profiles.Delete(visitors), "Success"));
            // UpdateAndDelete first moves the members to profile 2 and then deletes the emptied
            // profile.
            Assert.True((bool)Field(profiles.UpdateAndDelete(new DeleteViewModel { ProfileToDelete = visitors, RequiresMovingUsers = true, AssignUsersToProfile = 2 }), "Success"));

            Assert.Equal(new[] { "Administrators", "Users" }, _kernel.Get<ISecurityProfileService>().GetAll().Select(p => p.Name));
            // The moved user now belongs to Users, so profile 2 is the Users profile.
            Assert.Equal("Users", _kernel.Get<IUserService>().GetById(guest, true).SecurityProfile.Name);
        }

        [Fact]
        public void UsersSecurityProfileDecidesWhatTheyMayDo()
        {
            // Points the static DataLayerFactory.UserService at the kernel's service, so code that
            // reaches users through the factory reads this test's data.
            DataLayerFactory.UserService = () => _kernel.Get<IUserService>();
            Controller<SecurityProfileController>().Create(new SecurityProfileViewModel { ProfileName = "Accountants", Policies = PAPolicies.CanLoginToSite | PAPolicies.CanManageJobAccounting });
            var users = Controller<UserController>();
            int jdoe = (int)Field(users.Create(new CreateViewModel { NetworkName = "jdoe" }), "UserId");

            users.UpdateInline(jdoe, "SelectedSecurityProfile", SecurityProfileNamed("Accountants").ToString());
            // Null means the Accountants profile's policies let the user reach the pending-jobs
            // list.
            Assert.Null(Authorize(Controller<PendingJobController>(), "JobList", "jdoe"));
            // the printer lookup takes any one of its policies
            Assert.Null(Authorize(Controller<PrinterController>(), "TypeaheadPrinters", "jdoe"));

            // Profile 2 is Users, as the deletion test shows; with it, both actions below are
            // refused with a redirect.
            users.UpdateInline(jdoe, "SelectedSecurityProfile", "2");
            Assert.IsType<RedirectToRouteResult>(Authorize(Controller<PendingJobController>(), "JobList", "jdoe"));
            Assert.IsType<RedirectToRouteResult>(Authorize(Controller<PrinterController>(), "TypeaheadPrinters", "jdoe"));
        }
    }
}
