namespace ASP {
    using System.Data.Entity;
    using System.Data.Entity.Infrastructure;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq.Expressions;
    using System.Net.Http;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Http;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using WebMatrix.Data;
    using WebGrease;
    using BrareTra.RALNOTEC;
    using BrareTra.RALNOTEC.AppBaseUIModels.ListItems;
    using BrareTra.RALNOTEC.AppExceptions;
    using BrareTra.RALNOTEC.BusinessLogic;
    using BrareTra.RALNOTEC.BusinessLogic.Listener.AutoDelete;
    using BrareTra.RALNOTEC.BusinessLogic.Listener.RetentionPolicy;
    using BrareTra.RALNOTEC.BusinessLogic.LogFilter;
    using BrareTra.RALNOTEC.BusinessLogic.LogParser;
    using BrareTra.RALNOTEC.BusinessLogic.Monitors;
    using BrareTra.RALNOTEC.BusinessLogic.Quote;
    using BrareTra.RALNOTEC.BusinessLogic.Replacers;
    using BrareTra.RALNOTEC.BusinessLogic.Services;
    using BrareTra.RALNOTEC.BusinessLogic.TransformationEngine;
    using BrareTra.RALNOTEC.BusinessLogic.UpdateManager;
    using BrareTra.RALNOTEC.Data;
    using BrareTra.RALNOTEC.JobImport;
    using BrareTra.RALNOTEC.JobExport;
    using BrareTra.RALNOTEC.Helpers;
    using BrareTra.RALNOTEC.Infrastructure;
    using BrareTra.RALNOTEC.Legacy.Infrastructure.FileLoader.XML;
    using BrareTra.RALNOTEC.PCAccess;
    using BrareTra.RALNOTEC.Models;
    using BrareTra.RALNOTEC.Print;
    using BrareTra.RALNOTEC.Security;
    using BrareTra.RALNOTEC.Services;
    using BrareTra.RALNOTEC.Settings;
    using BrareTra.RALNOTEC.XmlImportReports;
    using BrareTra.RALNOTEC.Web;
    using BrareTra.RALNOTEC.Web.ChartObjects;
    using BrareTra.RALNOTEC.Web.JobViewer.Authentication;
    using BrareTra.RALNOTEC.Web.JobViewer.TagFilters;
    using BrareTra.RALNOTEC.Web.LogParser;
    using BrareTra.RALNOTEC.Web.ViewModels;
    using BrareTra.RALNOTEC.Web.ViewModels.Common;
    using BrareTra.RALNOTEC.Web.ViewModels.DashboardRules;
    using BrareTra.RALNOTEC.Web.ViewModels.Survey;
    using BrareTra.RALNOTEC.Web.ViewModels.Exporting;
    using BrareTra.RALNOTEC.Web.ViewModels.ImportersConfigurations;
    using BrareTra.RALNOTEC.Web.ViewModels.NetworkSettings;
    using BrareTra.RALNOTEC.Web.ViewModels.LdapServerList;
    using BrareTra.RALNOTEC.Web.ViewModels.AdUserProfileSyncSettings;
    using BrareTra.RALNOTEC.Web.ViewModels.AdUserProfileSyncSettings.GroupMembershipProviders;
    using BrareTra.RALNOTEC.Web.ViewModels.AdUserProfileSyncSettings.LdapProviders;
    using BrareTra.RALNOTEC.Web.ViewModels.Shared.EmailSettings;
    using BrareTra.RALNOTEC.Web.ViewModels.CannedReport;
    using BrareTra.RALNOTEC.Web.ViewModels.SQLReplacementTable;
    using BrareTra.RALNOTEC.Web.ViewModels.GeoLocation;
    using BrareTra.RALNOTEC.Web.ViewModels.DataCarousel;
    using BrareTra.RALNOTEC.Web.ViewModels.IpLocation;
    using ObriRia.Resources;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/NetworkSettings/AutoCleanupDetails.cshtml")]
    public class _Views_NetworkSettings_AutoCleanupDetails_cshtml : System.Web.Mvc.WebViewPage<BrareTra.RALNOTEC.Web.ViewModels.NetworkSettings.NetworkSettingsViewModel> {
        public _Views_NetworkSettings_AutoCleanupDetails_cshtml() {
        }
        public override void Execute() {
            
            #line 1 "..\..\Views\NetworkSettings\AutoCleanupDetails.cshtml"
 using (Ajax.BeginForm("SaveAutoCleanupDetails", "NetworkSettings", 
        new AjaxOptions() { 
            HttpMethod = "POST", 
            OnSuccess = "closeReportNeedReloadModalDialog" }, 
        new { id = "AutoCleanupDetailsForm" })) 
{
    
            
            #line default
            #line hidden
            
            #line 7 "..\..\Views\NetworkSettings\AutoCleanupDetails.cshtml"
Write(Html.ValidationSummary());

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("    <div class=\"gridControlContainer\">\r\n        <label for=\"RunHour\">");

            
            #line 9 "..\..\Views\NetworkSettings\AutoCleanupDetails.cshtml"
                        Write(NetworkSettingsResources.RunHour_Title);

            
            #line default
            #line hidden
WriteLiteral(":</label>\r\n        <div class=\"fullRowControlContainer\">\r\n            <div cla" +
"ss=\"leftControlColumn\">            \r\n                <select name=\"RunHour\" id=" +
"\"RunHour\">\r\n");

            
            #line 12 "..\..\Views\NetworkSettings\AutoCleanupDetails.cshtml"
                     for (int i = 0; i <= 23; i++)
                    {

            
            #line default
            #line hidden
WriteLiteral("                        <option value=\"");

            
            #line 14 "..\..\Views\NetworkSettings\AutoCleanupDetails.cshtml"
                                  Write(i);

            
            #line default
            #line hidden
WriteLiteral("\" ");

            
            #line 14 "..\..\Views\NetworkSettings\AutoCleanupDetails.cshtml"
                                          Write((Model.RunHour == i ? "selected=selected" : ""));

            
            #line default
            #line hidden
WriteLiteral(">");

            
            #line 14 "..\..\Views\NetworkSettings\AutoCleanupDetails.cshtml"
                                                                                              Write(i);

            
            #line default
            #line hidden
WriteLiteral("</option>\r\n");

            
            #line 15 "..\..\Views\NetworkSettings\AutoCleanupDetails.cshtml"
                    }

            
            #line default
            #line hidden
WriteLiteral("                </select>\r\n            </div>\r\n            <div class=\"rightCo" +
"ntrolColumn\">\r\n                ");

            
            #line 19 "..\..\Views\NetworkSettings\AutoCleanupDetails.cshtml"
           Write(NetworkSettingsResources.RunHour_Instruct);

            
            #line default
            #line hidden
WriteLiteral("\r\n                ");

            
            #line 20 "..\..\Views\NetworkSettings\AutoCleanupDetails.cshtml"
           Write(Html.ValidationMessageFor(x => x.RunHour));

            
            #line default
            #line hidden
WriteLiteral("\r\n            </div>\r\n        </div>\r\n    </div>\r\n\r\n    <fieldset>\r\n        " +
"<legend>");

            
            #line 26 "..\..\Views\NetworkSettings\AutoCleanupDetails.cshtml"
             Write(NetworkSettingsResources.RecentFolderSettings_Title);

            
            #line default
            #line hidden
WriteLiteral("</legend>\r\n        <div class=\"gridControlContainer\">\r\n            <label for" +
"=\"RecentDaysToKeep\">");

            
            #line 28 "..\..\Views\NetworkSettings\AutoCleanupDetails.cshtml"
                                           Write(NetworkSettingsResources.RecentFolderSettings_DaysToKeep);

            
            #line default
            #line hidden
WriteLiteral(":</label>\r\n            <div class=\"fullRowControlContainer\">\r\n                <di" +
"v class=\"leftControlColumn\">\r\n                    ");

            
            #line 30 "..\..\Views\NetworkSettings\AutoCleanupDetails.cshtml"
               Write(Html.TextBoxFor(x => x.RecentDaysToKeep));

            
            #line default
            #line hidden
WriteLiteral("\r\n                </div>\r\n                <div class=\"rightControlColumn\">\r\n    " +
"                ");

            
            #line 33 "..\..\Views\NetworkSettings\AutoCleanupDetails.cshtml"
               Write(NetworkSettingsResources.RecentFolderSettings_Instruct);

            
            #line default
            #line hidden
WriteLiteral("\r\n                    ");

            
            #line 34 "..\..\Views\NetworkSettings\AutoCleanupDetails.cshtml"
               Write(Html.ValidationMessageFor(x => x.RecentDaysToKeep));

            
            #line default
            #line hidden
WriteLiteral("\r\n                </div>\r\n            </div>\r\n        </div>\r\n    </fieldset>" +
"\r\n\r\n    <fieldset>\r\n        <legend>");

            
            #line 41 "..\..\Views\NetworkSettings\AutoCleanupDetails.cshtml"
             Write(NetworkSettingsResources.ArchiveSettings_Title);

            
            #line default
            #line hidden
WriteLiteral("</legend>\r\n        <div class=\"gridControlContainer\">\r\n            <label for=\"Arch" +
"iveDaysToKeep\"><span>");

            
            #line 43 "..\..\Views\NetworkSettings\AutoCleanupDetails.cshtml"
                                                Write(NetworkSettingsResources.ArchiveSettings_DaysToKeep);

            
            #line default
            #line hidden
WriteLiteral("</span>:</label>\r\n            <div class=\"fullRowControlContainer\">\r\n                " +
"<div class=\"leftControlColumn\">\r\n                    ");

            
            #line 45 "..\..\Views\NetworkSettings\AutoCleanupDetails.cshtml"
               Write(Html.TextBoxFor(x => x.ArchiveDaysToKeep));

            
            #line default
            #line hidden
WriteLiteral("\r\n                </div>\r\n                <div class=\"rightControlColumn\">\r\n    " +
"                ");

            
            #line 48 "..\..\Views\NetworkSettings\AutoCleanupDetails.cshtml"
               Write(NetworkSettingsResources.ArchiveSettings_Instruct);

            
            #line default
            #line hidden
WriteLiteral("\r\n                    ");

            
            #line 49 "..\..\Views\NetworkSettings\AutoCleanupDetails.cshtml"
               Write(Html.ValidationMessageFor(x => x.ArchiveDaysToKeep));

            
            #line default
            #line hidden
WriteLiteral("\r\n                </div>\r\n            </div>\r\n        </div>\r\n    </fieldset>\r\n" +
"\r\n\r\n    <p class=\"modalDialog-Footer\">\r\n        <button type=\"submit\" class=\"modalD" +
"ialog-OKButton button-style\">OK</button>\r\n        <button type=\"button\" class=" +
"\"modalDialog-CancelButton button-style\">Cancel</button>\r\n    </p>\r\n");

            
            #line 57 "..\..\Views\NetworkSettings\AutoCleanupDetails.cshtml"
    }
    
            
            #line default
            #line hidden
        }
    }
}
