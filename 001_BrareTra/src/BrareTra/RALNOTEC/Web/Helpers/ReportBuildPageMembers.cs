using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Principal;
using System.Web;
using System.Web.Configuration;
using BrareTra.RALNOTEC.Security;

namespace ASP
{
    // What the precompiled report builds page (~/Views/ReportBuild/InProgressIndex) reads besides its model:
    // the session's keys, the site's sign-in, and the "policies" (printers), sites and audit views of the
    // program it was written for. This program keeps no sites, printer policies nor audit views: those are
    // empty; every user the screen lets in sees every build, so the page writes no per-policy placeholder.

    /// <summary>The session keys the page reads and sets.</summary>
    public static class PA7Session
    {
        public const string SelectedProvince = "PA7Session.SelectedProvince";
        public const string ReportAuditView = "PA7Session.ReportAuditView";
    }

    /// <summary>A printer policy as the page reads it (this program's PAPolicies enum is its security policies).</summary>
    public class PAPolicies
    {
        public string Ident { get; set; }
        public string Name { get; set; }
        public bool Active { get; set; }
    }

    public class Site { public long Id { get; set; } }

    public class SiteParameters { public string DefaultCaption { get; set; } = string.Empty; }

    /// <summary>How the report lists are shown: as built, without the column chooser's columns.</summary>
    public class AuditView { public bool ShowColumns { get; set; } }

    public class ListItem
    {
        public string ItemId { get; set; }
        public string ItemName { get; set; }
    }

    public class SiteList : List<Site>
    {
        public Site Find(long id) { return this.FirstOrDefault(s => s.Id == id); }
    }

    /// <summary>The data the page reads: no sites nor printer policies here; the one (plain) view of the lists.</summary>
    public class PA7Context
    {
        public SiteList Sites { get; } = new SiteList();
        public IEnumerable<AuditView> AuditViews { get; } = new[] { new AuditView() };
        public IEnumerable<PAPolicies> Policies { get; } = Enumerable.Empty<PAPolicies>();
    }

    public static class PA7
    {
        public static PA7Context Context { get { return new PA7Context(); } }
    }

    public enum AuthenticationType { Custom, Windows }

    /// <summary>The site's sign-in: Web.config's authentication mode and the signed-in user.</summary>
    public static class Authentication
    {
        public static string Type
        {
            get { return ((AuthenticationSection)WebConfigurationManager.GetSection("system.web/authentication"))?.Mode.ToString() ?? string.Empty; }
        }

        public static IIdentity Identity { get { return HttpContext.Current.User.Identity; } }

        public static AuthenticationResult Result { get { return new AuthenticationResult(); } }
    }

    public class AuthenticationResult
    {
        /// <summary>The signed-in user's profile holds every policy (BrareTraAdmin).</summary>
        public bool IsSuperUser { get { return HttpContext.Current?.User.HasAnyPolicy(BrareTra.RALNOTEC.Models.PAPolicies.BrareTraAdmin) == true; } }
    }

    public static class ReportBuildPageExtensions
    {
        public static bool EqualWithoutCase(this string text, AuthenticationType type)
        {
            return string.Equals(text, type.ToString(), StringComparison.OrdinalIgnoreCase);
        }

        public static SiteParameters GetSiteParameters(this Site site) { return new SiteParameters(); }

        /// <summary>Signed in by the site's own form (Forms), not by Windows.</summary>
        public static bool IsCustomAuthenticationMode(this HttpSessionStateBase session)
        {
            return !Authentication.Type.EqualWithoutCase(AuthenticationType.Windows);
        }

        public static AuthenticationType GetAuthenticationType(this HttpSessionStateBase session)
        {
            return session.IsCustomAuthenticationMode() ? AuthenticationType.Custom : AuthenticationType.Windows;
        }

        /// <summary>Every user the screen lets in (its controller asks CanViewReports) sees every build.</summary>
        public static bool UserCanAccessAllPolicies(this HttpSessionStateBase session) { return true; }

        /// <summary>No user here is bound to a printer policy.</summary>
        public static bool ForcePolicyUser(this HttpSessionStateBase session) { return false; }
    }
}

namespace BrareTra.RALNOTEC.Web.ViewModels.ReportBuild
{
    /// <summary>The report lists' column chooser: the columns a user saved (none are saved in this program).</summary>
    public class ReportBuildColumnChooserViewModel
    {
        public List<string> columns { get; set; } = new List<string>();
    }

    public static class ReportBuildColumnConfigExtension
    {
        public static List<string> Restore(long provinceId) { return new List<string>(); }
    }
}
