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
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/NetworkSettings/DirectoryCleanup.cshtml")]
    public class _Views_NetworkSettings_DirectoryCleanup_cshtml : System.Web.Mvc.WebViewPage<BrareTra.RALNOTEC.Web.ViewModels.NetworkSettings.NetworkSettingsViewModel> {
        public _Views_NetworkSettings_DirectoryCleanup_cshtml() {
        }
        public override void Execute() {
            
            #line 1 "..\..\Views\NetworkSettings\DirectoryCleanup.cshtml"
 using (Ajax.BeginForm("DirectoryCleanup", "NetworkSettings", 
        new AjaxOptions() { 
            HttpMethod = "POST", 
            OnSuccess = "closeDialog" }, 
        new { id = "DirectoryCleanupForm" })) 
{

            
            #line default
            #line hidden
WriteLiteral("    <p> ");

            
            #line 7 "..\..\Views\NetworkSettings\DirectoryCleanup.cshtml"
     Write(NetworkSettingsResources.confirmDeletion);

            
            #line default
            #line hidden
WriteLiteral("</p>\r\n");

            
            #line 8 "..\..\Views\NetworkSettings\DirectoryCleanup.cshtml"
    Write(Html.ValidationSummary());

            
            #line default
            #line hidden
WriteLiteral("\r\n");

            
            #line 9 "..\..\Views\NetworkSettings\DirectoryCleanup.cshtml"

              
            
            #line default
            #line hidden
            
            #line 10 "..\..\Views\NetworkSettings\DirectoryCleanup.cshtml"
                Write(Html.Hidden("FileType"));

            
            #line default
            #line hidden
            
            #line 10 "..\..\Views\NetworkSettings\DirectoryCleanup.cshtml"
                                             

            
            #line default
            #line hidden
WriteLiteral("\r\n");

            
            #line 11 "..\..\Views\NetworkSettings\DirectoryCleanup.cshtml"
   Write(Html.Hidden("FieldName"));

            
            #line default
            #line hidden
            
            #line 11 "..\..\Views\NetworkSettings\DirectoryCleanup.cshtml"
                                  


            
            #line default
            #line hidden
            
            #line 13 "..\..\Views\NetworkSettings\DirectoryCleanup.cshtml"
 if (Model.PATaskState == BrareTra.RALNOTEC.Models.PATaskState.Running)
{

            
            #line default
            #line hidden
WriteLiteral("" +
"    <div>\r\n        <p>");

            
            #line 16 "..\..\Views\NetworkSettings\DirectoryCleanup.cshtml"
      Write(NetworkSettingsResources.cleanupTaskRunning);

            
            #line default
            #line hidden
WriteLiteral(".</p>\r\n    </div>\r\n");

            
            #line 18 "..\..\Views\NetworkSettings\DirectoryCleanup.cshtml"
}
else
{

            
            #line default
            #line hidden
WriteLiteral("    <p class=\"modalDialog-Footer\">\r\n        <button type=\"submit\" class=\"modal" +
"Dialog-OKButton button-style\">OK</button>\r\n        <button type=\"button\" cla" +
"ss=\"modalDialog-CancelButton button-style\">Cancel</button>\r\n    </p>\r\n");

            
            #line 25 "..\..\Views\NetworkSettings\DirectoryCleanup.cshtml"
}

            #line default
            #line hidden
WriteLiteral("\r\n");

            
            #line 28 "..\..\Views\NetworkSettings\DirectoryCleanup.cshtml"

}

            #line default
            #line hidden
WriteLiteral("            \r\n");

        }
    }
}
