#pragma warning disable 1591

namespace ASP
{
    #line hidden
    using System;
    using System.Collections.Generic;
    using System.Drawing.Imaging;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc.Html;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using AutoMapper;
    using BotDetect.Web.Mvc;
    using Microsoft.AspNet.Identity;
    using Microsoft.Owin.Security;
    using Newtonsoft.Json;
    using BrareTra.Areas.Admin.ViewModels.License;
    using BrareTra.Areas.Admin.ViewModels.VPULicense;
    using BrareTra.Scheduling;
    using BrareTra.Scheduling.BuiltSchedule;
    using BrareTra.Scheduling.Schedule;
    using BrareTra.Scheduling.Schedule.Columns;
    using BrareTra.Scheduling.Schedule.Filters;
    using BrareTra.Scheduling.Schedule.Filters.Binary;
    using BrareTra.Scheduling.Schedule.Frequencies;
    using BrareTra.Scheduling.Schedule.Jobs;
    using BrareTra.Scheduling.Schedule.Mails;
    using BrareTra.Scheduling.Schedule.Security;
    using BrareTra.Scheduling.Schedule.Times;
    using BrareTra.BL.Fluent;
    using BrareTra.BL.ViewModels;
    using BrareTra.ChargeBack.ViewModels;
    using BrareTra.ContactLog.ViewModels;
    using BrareTra.Common.ActiveDirectory;
    using BrareTra.Common.GlobalAdapter;
    using BrareTra.Common.Services;
    using BrareTra.DA;
    using BrareTra.DataAccess;
    using BrareTra.DataAccess.Repositories;
    using BrareTra.Installer.Editions.VPU;
    using BrareTra.Installer.Editions.VPU.Shared;
    using BrareTra.Logging;
    using BrareTra.LookupData.ViewModels;
    using BrareTra.Models;
    using BrareTra.Models.Bean;
    using BrareTra.Models.BL.ViewModels;
    using BrareTra.Models.CIDR_Report;
    using BrareTra.Models.Configuration.Interfaces;
    using BrareTra.Models.Extensions;
    using BrareTra.Models.LicenseV3;
    using BrareTra.Models.ReportingViewModel;
    using BrareTra.Models.Search;
    using BrareTra.Models.Utility;
    using BrareTra.Payment.ViewModels;
    using BrareTra.RALNOTEC.Common;
    using BrareTra.RALNOTEC.Common.ActiveDirectory;
    using BrareTra.RALNOTEC.DataAccess.Repositories;
    using BrareTra.RALNOTEC.Manage.Jobs;
    using BrareTra.RALNOTEC.Models;
    using BrareTra.RALNOTEC.Models.Account;
    using BrareTra.RALNOTEC.Models.Search;
    using BrareTra.RALNOTEC.Repos;
    using BrareTra.RALNOTEC.Web.ViewModels;
#if VIEW_IMPORTS_OTHER_VERSION
    using BrareTra.RALNOTEC.Web.ViewModels.System;
#endif
    using BrareTra.RALNOTEC.Web.ViewModels.Utility;
    using BrareTra.Reporting.Controllers;
    using BrareTra.Services;
    using BrareTra.Utilities;
    using BrareTra.VOCP;
    using BrareTra.Web;
    using BrareTra.Web.Models;
    using BrareTra.Web.Models.Search;
    using BrareTra.Web.ViewModels;
    using BrareTra.Web.ViewModels.ADSync;
    using BrareTra.Web.ViewModels.System;
    using BrareTra.Web.ViewModels.TaskQueue.Search;
    using BrareTra.Web.ViewModels.Utility;
    using RazorGenerator.Mvc;
    using WebMatrix.Data;
    using WebMatrix.WebData;
    using Telerik.Reporting.Cache.File;
    using TelerikReportViewer.Configuration;
    using System.Net.Http;
    using System.Net.Http.Headers;
    using BrareTra.RALNOTEC.Models.Account;
    using BrareTra.RALNOTEC.Web.ViewModels;
    
    [global::System.Web.WebPages.PageVirtualPathAttribute("~/Views/User/Edit.cshtml")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    public class _Views_User_Edit_cshtml : System.Web.Mvc.WebViewPage<BrareTra.RALNOTEC.Web.ViewModels.User.EditViewModel>
    {
        static _Views_User_Edit_cshtml()
        {
        }
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public _Views_User_Edit_cshtml()
        {
        }
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void Execute()
        {
            
            #line 2 "..\..\Areas\Admin\Views\User\Edit.cshtml"
  
    ViewBag.Title = Model.Username;
    Layout = "~/Views/_Standard.cshtml";
    ViewBag.TitleIcon = "fa-vcard";
    ViewBag.Breadcrumbs = new List<KeyValuePair<string, string>>();
    ViewBag.Breadcrumbs.Add(new KeyValuePair<string, string>("Admin", Url.Action("Index", "System")));
    ViewBag.Breadcrumbs.Add(new KeyValuePair<string, string>("Users", Url.Action("Index", "User")));
    ViewBag.Breadcrumbs.Add(new KeyValuePair<string, string>(Model.Username, null));

            
            #line default
            #line hidden
WriteLiteral("<div");

WriteLiteral(" class=\"col-md-12\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" class=\"principal-container\"");

WriteLiteral(">\r\n        ");

            
            #line 11 "..\..\Areas\Admin\Views\User\Edit.cshtml"
   Write(Html.Partial("_PrincipalDetails", Model));

            
            #line default
            #line hidden
WriteLiteral("\r\n        <div");

WriteLiteral(" class=\"details-container\"");

WriteLiteral(">\r\n            <ul");

WriteLiteral(" class=\"action-tabs nav nav-tabs\"");

WriteLiteral(">\r\n                <li");

WriteLiteral(" class=\"active\"");

WriteLiteral("><a");

WriteLiteral(" id=\"accountDetailsView\"");

WriteLiteral(" data-target=\"#tabContent1\"");

WriteLiteral(" data-action=\"DetailsTabContent\"");

WriteLiteral(" class=\"onLoad\"");

WriteLiteral("><span");

WriteLiteral(" class=\"fa fa-vcard\"");

WriteLiteral("></span>&nbsp;Account Details</a></li>\r\n                <li><a");

WriteLiteral(" id=\"balancesView\"");

WriteLiteral(" data-target=\"#tabContent2\"");

WriteLiteral(" data-action=\"BalancesTabContent\"");

WriteLiteral(" class=\"onLoad\"");

WriteLiteral("><span");

WriteLiteral(" class=\"fa fa-usd\"");

WriteLiteral("></span>&nbsp;Balances</a></li>\r\n                <li><a");

WriteLiteral(" id=\"groupsView\"");

WriteLiteral(" data-target=\"#tabContent3\"");

WriteLiteral(" data-action=\"GroupsTabContent\"");

WriteLiteral(" class=\"onLoad\"");

WriteLiteral("><span");

WriteLiteral(" class=\"fa fa-users\"");

WriteLiteral("></span>&nbsp;Groups</a></li>\r\n                \r\n                ");

            
            #line 19 "..\..\Areas\Admin\Views\User\Edit.cshtml"
                  
                    var user = BrareTra.RALNOTEC.GlobalAdapter.User;
                    if (user.UserRole == UserRole.Administrator || (user.UserRole == UserRole.User && user.HasGroupPermission(AdminPermission.ManageUsers)))
                    {

            
            #line default
            #line hidden
WriteLiteral("                        <li><a");

WriteLiteral(" id=\"permissionsView\"");

WriteLiteral(" data-target=\"#tabContent4\"");

WriteLiteral(" data-action=\"PermissionsTabContent\"");

WriteLiteral("><span");

WriteLiteral(" class=\"fa fa-user-secret\"");

WriteLiteral("></span>&nbsp;Permissions</a></li>\r\n");

            
            #line 24 "..\..\Areas\Admin\Views\User\Edit.cshtml"
                    }

            
            #line default
            #line hidden
WriteLiteral("            </ul>\r\n            <div");

WriteLiteral(" id=\"tabContent1\"");

WriteLiteral(" class=\"loading tabContent\"");

WriteLiteral(">\r\n                <img");

WriteLiteral(" src=\"/dist/images/loading.gif\"");

WriteLiteral(" />\r\n            </div>\r\n            <div");

WriteLiteral(" id=\"tabContent2\"");

WriteLiteral(" class=\"balances loading tabContent\"");

WriteLiteral(" style=\"display: none\"");

WriteLiteral(">\r\n                <img");

WriteLiteral(" src=\"/dist/images/loading.gif\"");

WriteLiteral(" />\r\n            </div>\r\n            <div");

WriteLiteral(" id=\"tabContent3\"");

WriteLiteral(" class=\"groups loading tabContent\"");

WriteLiteral(" style=\"display: none\"");

WriteLiteral(">\r\n                <img");

WriteLiteral(" src=\"/dist/images/loading.gif\"");

WriteLiteral(" />\r\n            </div>\r\n            <div");

WriteLiteral(" id=\"tabContent4\"");

WriteLiteral(" class=\"permissions loading tabContent\"");

WriteLiteral(" style=\"display: none\"");

WriteLiteral(">\r\n                <img");

WriteLiteral(" src=\"/dist/images/loading.gif\"");

WriteLiteral(" />\r\n            </div>\r\n            \r\n        </div>\r\n    </div>\r\n</div>");

        }
    }
}
#pragma warning restore 1591
