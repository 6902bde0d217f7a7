using System.Globalization;
using BrareTra.RALNOTEC.Models;
using BrareTra.Web.Infrastructure;

namespace BrareTra.RALNOTEC.Web.Extensions
{
    /// <summary>The signed-in session's licence, as the precompiled pages ask it.</summary>
    public static class SessionManagement
    {
        public static SessionLicenseManager LicenseManager { get; } = new SessionLicenseManager();
    }

    public class SessionLicenseManager
    {
        /// <summary>
        /// The site's licence holds the feature: TRACKING is Analyze, NONTRACKING any feature of the
        /// suite beside it.
        /// </summary>
        public bool IsAuthorized(PALicenseFeatures feature)
        {
            if (feature == PALicenseFeatures.TRACKING)
                feature = PALicenseFeatures.Analyze;
            else if (feature == PALicenseFeatures.NONTRACKING)
                feature = PALicenseFeatures.Suite & ~PALicenseFeatures.Analyze;
            var license = CachedSettings.License;
            return license != null && license.HasFeature(feature);
        }
    }

    public static class ResourceTranslator
    {
        /// <summary>The text kept left to right (a left-to-right mark before it) in a right-to-left culture.</summary>
        public static string LTR(string text)
        {
            return CultureInfo.CurrentUICulture.TextInfo.IsRightToLeft ? "\u200E" + text : text;
        }
    }
}

/// <summary>The view paths the precompiled pages name through MVC.Controller.Views (T4MVC's names).</summary>
public static class MVC
{
    public static class CustomField
    {
        /// <summary>The values grid's row and button targets: a value added to the field, edited, deleted after a confirmation.</summary>
        public static System.Web.Mvc.ActionResult Add(int fieldId) { return Action("NewValue", new { fieldId }); }
        public static System.Web.Mvc.ActionResult Edit(int valueId) { return Action("EditValuePage", new { valueId }); }
        public static System.Web.Mvc.ActionResult Confirm(int valueId, int fieldId) { return Action("ConfirmValueDelete", new { valueId, fieldId }); }

        private static System.Web.Mvc.ActionResult Action(string action, object values)
        {
            var route = new System.Web.Routing.RouteValueDictionary(values) { { "controller", "CustomField" }, { "action", action } };
            return new System.Web.Mvc.RedirectToRouteResult(route);
        }

        public static class Views
        {
            public const string Search = "~/Views/CustomField/Search.cshtml";
            public const string _PAGrid = "~/Views/CustomField/_PAGrid.cshtml";
        }
    }

    public static class Shared
    {
        public static class Views
        {
            public const string _LayoutInner = "~/Views/Shared/_LayoutInner.cshtml";
        }
    }

    public static class UserProfile
    {
        public static class Views
        {
            public static class Partial
            {
                public const string Menu = "~/Views/UserProfile/Partial/Menu.cshtml";
            }
        }
    }

    public static class PrinterProfile
    {
        public static class Views
        {
            public static class Partial
            {
                public const string ProfileMenu = "~/Views/PrinterProfile/Partial/ProfileMenu.cshtml";
                public const string Profiles = "~/Views/PrinterProfile/Partial/Profiles.cshtml";
                public const string AddedProfiles = "~/Views/PrinterProfile/Partial/AddedProfiles.cshtml";
                public const string Profile = "~/Views/PrinterProfile/Partial/Profile.cshtml";
            }
        }
    }
}
