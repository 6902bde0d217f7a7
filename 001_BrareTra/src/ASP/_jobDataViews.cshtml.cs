#pragma warning disable 1591

namespace ASP
{
    #line 1 "..\..\Views\Shared\_jobDataViews.cshtml"
    
    #line default
    #line hidden
    
    #line 2 "..\..\Views\Shared\_jobDataViews.cshtml"
    using System.Collections.Generic;
    
    #line default
    #line hidden
    
    #line 3 "..\..\Views\Shared\_jobDataViews.cshtml"
    using System.Web;
    
    #line default
    #line hidden
    using System.Web.Security;
    using System.Web.WebPages;
    using System.Web.Helpers;
    
    #line 4 "..\..\Views\Shared\_jobDataViews.cshtml"
    using System.Web.UI.WebControls;
    
    #line default
    #line hidden
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    
    #line 5 "..\..\Views\Shared\_jobDataViews.cshtml"
    using BrareTra.RALNOTEC.Resources;
    
    #line default
    #line hidden
    using BrareTra.RALNOTEC.Web;
    
    #line 6 "..\..\Views\Shared\_jobDataViews.cshtml"
#if VIEW_IMPORTS_OTHER_VERSION
    using BrareTra.RALNOTEC.Web.Models;
#endif
    
    #line default
    #line hidden
    
    #line 7 "..\..\Views\Shared\_jobDataViews.cshtml"
    using BrareTra.RALNOTEC.Web.ViewModels;
    
    #line default
    #line hidden
    
    #line 8 "..\..\Views\Shared\_jobDataViews.cshtml"
    using BrareTra.RALNOTEC.Web.ViewModels.Account;
    
    #line default
    #line hidden
    
    #line 9 "..\..\Views\Shared\_jobDataViews.cshtml"
    using BrareTra.RALNOTEC.Web.ViewModels.Comment;
    
    #line default
    #line hidden
    
    #line 10 "..\..\Views\Shared\_jobDataViews.cshtml"
    using BrareTra.RALNOTEC.Web.ViewModels.Component;
    
    #line default
    #line hidden
    
    #line 11 "..\..\Views\Shared\_jobDataViews.cshtml"
    using BrareTra.RALNOTEC.Web.ViewModels.ComputerMapping;
    
    #line default
    #line hidden
    
    #line 12 "..\..\Views\Shared\_jobDataViews.cshtml"
    using BrareTra.RALNOTEC.Web.ViewModels.Dashboard;
    
    #line default
    #line hidden
    
    #line 13 "..\..\Views\Shared\_jobDataViews.cshtml"
    using BrareTra.RALNOTEC.Web.ViewModels.ErrorLog;
    
    #line default
    #line hidden
    
    #line 14 "..\..\Views\Shared\_jobDataViews.cshtml"
    using BrareTra.RALNOTEC.Web.ViewModels.Group;
    
    #line default
    #line hidden
    
    #line 15 "..\..\Views\Shared\_jobDataViews.cshtml"
    using BrareTra.RALNOTEC.Web.ViewModels.Home;
    
    #line default
    #line hidden
    
    #line 16 "..\..\Views\Shared\_jobDataViews.cshtml"
    using BrareTra.RALNOTEC.Web.ViewModels.JobData;
    
    #line default
    #line hidden
    
    #line 17 "..\..\Views\Shared\_jobDataViews.cshtml"
    using BrareTra.RALNOTEC.Web.ViewModels.JobDataView;
    
    #line default
    #line hidden
    
    #line 18 "..\..\Views\Shared\_jobDataViews.cshtml"
    using BrareTra.RALNOTEC.Web.ViewModels.Label;
    
    #line default
    #line hidden
    
    #line 19 "..\..\Views\Shared\_jobDataViews.cshtml"
    using BrareTra.RALNOTEC.Web.ViewModels.PageLog;
    
    #line default
    #line hidden
    
    #line 20 "..\..\Views\Shared\_jobDataViews.cshtml"
    using BrareTra.RALNOTEC.Web.ViewModels.Profile;
    
    #line default
    #line hidden
    
    #line 21 "..\..\Views\Shared\_jobDataViews.cshtml"
    using BrareTra.RALNOTEC.Web.ViewModels.ReportGeneration;
    
    #line default
    #line hidden
    
    #line 22 "..\..\Views\Shared\_jobDataViews.cshtml"
    using BrareTra.RALNOTEC.Web.ViewModels.Reports;
    
    #line default
    #line hidden
    
    #line 23 "..\..\Views\Shared\_jobDataViews.cshtml"
    using BrareTra.RALNOTEC.Web.ViewModels.Role;
    
    #line default
    #line hidden
    
    #line 24 "..\..\Views\Shared\_jobDataViews.cshtml"
    using BrareTra.RALNOTEC.Web.ViewModels.Rule;
    
    #line default
    #line hidden
    
    #line 25 "..\..\Views\Shared\_jobDataViews.cshtml"
    using BrareTra.RALNOTEC.Web.ViewModels.Scheduling;
    
    #line default
    #line hidden
    
    #line 26 "..\..\Views\Shared\_jobDataViews.cshtml"
    using BrareTra.RALNOTEC.Web.ViewModels.Shared;
    
    #line default
    #line hidden
    
    #line 27 "..\..\Views\Shared\_jobDataViews.cshtml"
    using BrareTra.RALNOTEC.Web.ViewModels.SharedReports;
    
    #line default
    #line hidden
    
    #line 28 "..\..\Views\Shared\_jobDataViews.cshtml"
    using BrareTra.RALNOTEC.Web.ViewModels.SystemSettings;
    
    #line default
    #line hidden
    
    #line 29 "..\..\Views\Shared\_jobDataViews.cshtml"
    using BrareTra.RALNOTEC.Web.ViewModels.TrackingData;
    
    #line default
    #line hidden
    
    #line 30 "..\..\Views\Shared\_jobDataViews.cshtml"
    using BrareTra.RALNOTEC.Web.ViewModels.UserMapping;
    
    #line default
    #line hidden
    
    #line 31 "..\..\Views\Shared\_jobDataViews.cshtml"
    using BrareTra.RALNOTEC.Web.ViewModels.Widget;
    
    #line default
    #line hidden
    
    #line 32 "..\..\Views\Shared\_jobDataViews.cshtml"
    using BrareTra.RALNOTEC.Web.ViewModels.WorkstationSetting;
    
    #line default
    #line hidden
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Shared/_jobDataViews.cshtml")]
    public class _Views_Shared__jobDataViews_cshtml : System.Web.Mvc.WebViewPage<System.Collections.Generic.List<BrareTra.RALNOTEC.Web.ViewModels.Shared.DataViewModel>>
    {
#line hidden
        public _Views_Shared__jobDataViews_cshtml()
        {
        }
        
        public override void Execute()
        {
#line 2 "..\..\Views\Shared\_jobDataViews.cshtml"
  
    var jobDataViews = Model;

#line default
#line hidden
WriteLiteral("\r\n<li>\r\n    <a href=\"#\">");
#line 7 "..\..\Views\Shared\_jobDataViews.cshtml"
            Write(Common.viewsTitleCase);

#line default
#line hidden
WriteLiteral("<span class=\"k-icon k-i-arrow-e\"></span></a>\r\n    <ul>\r\n");
#line 9 "..\..\Views\Shared\_jobDataViews.cshtml"
         foreach (var jobDataView in jobDataViews)
        {

#line default
#line hidden
WriteLiteral("            <li data-id=\"");
#line 11 "..\..\Views\Shared\_jobDataViews.cshtml"
                    Write(jobDataView.Id);

#line default
#line hidden
WriteLiteral("\">\r\n                <a href=\"#\" title=\"");
#line 12 "..\..\Views\Shared\_jobDataViews.cshtml"
                              Write(jobDataView.Name);

#line default
#line hidden
WriteLiteral("\">");
#line 12 "..\..\Views\Shared\_jobDataViews.cshtml"
                                                 Write(jobDataView.Name.TruncateText());

#line default
#line hidden
WriteLiteral("</a>\r\n            </li>\r\n");
#line 14 "..\..\Views\Shared\_jobDataViews.cshtml"
        }

#line default
#line hidden
WriteLiteral("    </ul>\r\n</li>");
        }
    }
}
#pragma warning restore 1591
