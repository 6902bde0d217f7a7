#pragma warning disable 1591

namespace ASP
{
    #line hidden
    using System;
    using System.Collections.Generic;
    using System.Drawing.Imaging;
    using System.IO;
    using System.Linq;
    using System.Web;
    using System.Web.Helpers;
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
    using BrareTra.RALNOTEC.Models;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [global::System.Web.WebPages.PageVirtualPathAttribute("~/Views/User/BalancesTabContent.cshtml")]
    public class _Views_User_BalancesTabContent_cshtml : System.Web.Mvc.WebViewPage<BrareTra.RALNOTEC.Web.ViewModels.User.EditViewModel>
    {
        static _Views_User_BalancesTabContent_cshtml()
        {
        }
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public _Views_User_BalancesTabContent_cshtml()
        {
        }
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void Execute()
        {
WriteLiteral("\r\n\r\n");

WriteLiteral("<div");

WriteLiteral(" class=\"col-md-12\"");

WriteLiteral(">\r\n    <h2>BALANCES</h2>\r\n    <table");

WriteLiteral(" class=\"table table-hover materity-viewport\"");

WriteLiteral(">\r\n        <thead>\r\n            <tr>\r\n                <th");

WriteLiteral(" class=\"gutter-left\"");

WriteLiteral("></th>\r\n                <th");

WriteLiteral(" class=\"gutter-right\"");

WriteLiteral("></th>\r\n                <th></th>\r\n                <th>Type</th>\r\n                <th>Amount</th>\r\n                <th>Modified</th>\r\n                <th");

WriteLiteral(" class=\"gutter-right\"");

WriteLiteral("></th>\r\n            </tr>\r\n        </thead>\r\n        <tbody>\r\n");

            
            #line 37 "..\..\Areas\Admin\Views\User\BalancesTabContent.cshtml"
            
            
            #line default
            #line hidden
            
            #line 37 "..\..\Areas\Admin\Views\User\BalancesTabContent.cshtml"
             foreach (var row in Model.Balances)
            {

            
            #line default
            #line hidden
WriteLiteral("                <tr>\r\n                    <td");

WriteLiteral(" class=\"gutter-left\"");

WriteLiteral("></td>\r\n                    <td");

WriteLiteral(" class=\"gutter-right\"");

WriteLiteral("></td>\r\n                    <td");

WriteLiteral(" class=\"icon\"");

WriteLiteral(">\r\n");

            
            #line 41 "..\..\Areas\Admin\Views\User\BalancesTabContent.cshtml"
                          
                List<string> haloClasses = new List<string> { "fa" };
                haloClasses.Add((row.AllowanceType == PAAllowanceType.Standard) ? "fa-file-text-o" : "fa-file-o");
                 
                if (row.AllowanceType == PAAllowanceType.Standard)
                {
                    haloClasses.Add("text-red");
                }
                else
                {
                    haloClasses.Add("text-green");
                }
            

            
            #line default
            #line hidden
WriteLiteral("                        <span");

WriteAttribute("class", Tuple.Create(" class=\"", 1718), Tuple.Create("\"", 1749)
            
            #line 55 "..\..\Areas\Admin\Views\User\BalancesTabContent.cshtml"
, Tuple.Create(Tuple.Create("", 1726), Tuple.Create<System.Object, System.Int32>(String.Join(" ", haloClasses)
            
            #line default
            #line hidden
, 1726), false));

WriteLiteral("></span>\r\n                    </td>\r\n                    <td");

WriteLiteral(" data-field=\"ColDescription\"");

WriteLiteral(">");

            
            #line 57 "..\..\Areas\Admin\Views\User\BalancesTabContent.cshtml"
                                             Write(row.Description);

            
            #line default
            #line hidden
WriteLiteral("</td>\r\n                    <td");

WriteLiteral(" data-sort=\"");

            
            #line 58 "..\..\Areas\Admin\Views\User\BalancesTabContent.cshtml"
                          Write(row.Value);

            
            #line default
            #line hidden
WriteLiteral("\"");

WriteLiteral(">");

            
            #line 58 "..\..\Areas\Admin\Views\User\BalancesTabContent.cshtml"
                                     Write(row.Value.ToString("C"));

            
            #line default
            #line hidden
WriteLiteral("</td>\r\n                    <td>");

WriteLiteral("\r\n                        <div>");

            
            #line 60 "..\..\Areas\Admin\Views\User\BalancesTabContent.cshtml"
                        Write(row.DateModified);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n                    </td>\r\n                    <td");

WriteLiteral(" class=\"gutter-right\"");

WriteLiteral("></td>\r\n                </tr>\r\n");

            
            #line 65 "..\..\Areas\Admin\Views\User\BalancesTabContent.cshtml"
            }

            
            #line default
            #line hidden
WriteLiteral("        </tbody>\r\n    </table>\r\n</div>\r\n\r\n");

        }
    }
}
#pragma warning restore 1591
