#pragma warning disable 1591

namespace ASP
{
    using BrareTra.RALNOTEC.Data.Models.V2;
    using BrareTra.RALNOTEC.ExtMethods;
    using BrareTra.RALNOTEC.Web.Extensions;
#if VIEW_IMPORTS_OTHER_VERSION
    using BrareTra.RALNOTEC.Web.Models.BaseViewModels.Base;
#endif
#if VIEW_IMPORTS_OTHER_VERSION
    using BrareTra.RALNOTEC.Web.Models.BaseViewModels.Helpers;
#endif
#if VIEW_IMPORTS_OTHER_VERSION
    using BrareTra.RALNOTEC.Web.Models.BaseViewModels.Partial;
#endif
#if VIEW_IMPORTS_OTHER_VERSION
    using BrareTra.RALNOTEC.Web.Models.BaseViewModels.Partial.Controlsr5;
#endif
#if VIEW_IMPORTS_OTHER_VERSION
    using BrareTra.RALNOTEC.Web.Models.BaseViewModels.Widgets;
#endif
#if VIEW_IMPORTS_OTHER_VERSION
    using BrareTra.RALNOTEC.Web.Models.Tenant;
#endif
#if VIEW_IMPORTS_OTHER_VERSION
    using BrareTra.RALNOTEC.Web.Models.User;
#endif
    using BrareTra.RALNOTEC.Web.Permissions;
    using BrareTra.RALNOTEC.Web.Resources;
    using BrareTra.RALNOTEC.Web.Resources.Pages;
    using BrareTra.RALNOTEC.Web.SwaggerConfig;
    using BrareTra.RALNOTEC.Web.ViewModels.Common;
    using BrareTra.RALNOTEC.Web.ViewModels.OAuthClient;
    using BrareTra.RALNOTEC.Web.ViewModels.Partial;
    using BrareTra.RALNOTEC.Web.ViewModels.Partial.External.Resource_Normalization;
    using BrareTra.RALNOTEC.Web.ViewModels.Partial.Global;
    using BrareTra.RALNOTEC.Web.ViewModels.SecureRelease;
    using BrareTra.RALNOTEC.Web.ViewModels.UserProfile;
    using BrareTra.Web.Infrastructure;
    using System.CodeDom.Compiler;
    using RazorGenerator.Mvc;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    
    [GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [PageVirtualPathAttribute("~/Views/UserProfile/Allowances.cshtml")]
    public class _Views_UserProfile_Allowances_cshtml : System.Web.Mvc.WebViewPage<BrareTra.RALNOTEC.Web.ViewModels.UserProfile.UserProfileViewModel>
    {
        public _Views_UserProfile_Allowances_cshtml()
        {
        }
        public override void Execute()
        {
        }
    }
}
#pragma warning restore 1591
