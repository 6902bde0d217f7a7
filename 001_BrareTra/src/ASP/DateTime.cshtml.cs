#pragma warning disable 1591

namespace ASP
{
    #line 1 "..\..\Views\Shared\DisplayTemplates\DateTime.cshtml"
    using System;
    
    #line default
    #line hidden
    
    #line 2 "..\..\Views\Shared\DisplayTemplates\DateTime.cshtml"
    using System.Collections.Generic;
    
    #line default
    #line hidden
    using System.Linq;
    
    #line 3 "..\..\Views\Shared\DisplayTemplates\DateTime.cshtml"
    using System.Web;
    
    #line default
    #line hidden
    using System.Web.Security;
    using System.Web.WebPages;
    using System.Web.Helpers;
    
    #line 4 "..\..\Views\Shared\DisplayTemplates\DateTime.cshtml"
    using System.Web.UI.WebControls;
    
    #line default
    #line hidden
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    
    #line 5 "..\..\Views\Shared\DisplayTemplates\DateTime.cshtml"
    using BrareTra.RALNOTEC.Resources;
    
    #line default
    #line hidden
    using BrareTra.RALNOTEC.Web;
    
    #line 6 "..\..\Views\Shared\DisplayTemplates\DateTime.cshtml"
#if VIEW_IMPORTS_OTHER_VERSION
    using BrareTra.RALNOTEC.Web.Models;
#endif
    
    #line default
    #line hidden
    
    #line 7 "..\..\Views\Shared\DisplayTemplates\DateTime.cshtml"
    using BrareTra.RALNOTEC.Web.ViewModels;
    
    #line default
    #line hidden
    
    #line 8 "..\..\Views\Shared\DisplayTemplates\DateTime.cshtml"
    using BrareTra.RALNOTEC.Web.ViewModels.Account;
    
    #line default
    #line hidden
    
    #line 9 "..\..\Views\Shared\DisplayTemplates\DateTime.cshtml"
    using BrareTra.RALNOTEC.Web.ViewModels.Comment;
    
    #line default
    #line hidden
    
    #line 10 "..\..\Views\Shared\DisplayTemplates\DateTime.cshtml"
    using BrareTra.RALNOTEC.Web.ViewModels.Component;
    
    #line default
    #line hidden
    
    #line 11 "..\..\Views\Shared\DisplayTemplates\DateTime.cshtml"
    using BrareTra.RALNOTEC.Web.ViewModels.ComputerMapping;
    
    #line default
    #line hidden
    
    #line 12 "..\..\Views\Shared\DisplayTemplates\DateTime.cshtml"
    using BrareTra.RALNOTEC.Web.ViewModels.Dashboard;
    
    #line default
    #line hidden
    
    #line 13 "..\..\Views\Shared\DisplayTemplates\DateTime.cshtml"
    using BrareTra.RALNOTEC.Web.ViewModels.ErrorLog;
    
    #line default
    #line hidden
    
    #line 14 "..\..\Views\Shared\DisplayTemplates\DateTime.cshtml"
    using BrareTra.RALNOTEC.Web.ViewModels.Group;
    
    #line default
    #line hidden
    
    #line 15 "..\..\Views\Shared\DisplayTemplates\DateTime.cshtml"
    using BrareTra.RALNOTEC.Web.ViewModels.Home;
    
    #line default
    #line hidden
    
    #line 16 "..\..\Views\Shared\DisplayTemplates\DateTime.cshtml"
    using BrareTra.RALNOTEC.Web.ViewModels.JobData;
    
    #line default
    #line hidden
    
    #line 17 "..\..\Views\Shared\DisplayTemplates\DateTime.cshtml"
    using BrareTra.RALNOTEC.Web.ViewModels.JobDataView;
    
    #line default
    #line hidden
    
    #line 18 "..\..\Views\Shared\DisplayTemplates\DateTime.cshtml"
    using BrareTra.RALNOTEC.Web.ViewModels.Label;
    
    #line default
    #line hidden
    
    #line 19 "..\..\Views\Shared\DisplayTemplates\DateTime.cshtml"
    using BrareTra.RALNOTEC.Web.ViewModels.PageLog;
    
    #line default
    #line hidden
    
    #line 20 "..\..\Views\Shared\DisplayTemplates\DateTime.cshtml"
    using BrareTra.RALNOTEC.Web.ViewModels.Profile;
    
    #line default
    #line hidden
    
    #line 21 "..\..\Views\Shared\DisplayTemplates\DateTime.cshtml"
    using BrareTra.RALNOTEC.Web.ViewModels.ReportGeneration;
    
    #line default
    #line hidden
    
    #line 22 "..\..\Views\Shared\DisplayTemplates\DateTime.cshtml"
    using BrareTra.RALNOTEC.Web.ViewModels.Reports;
    
    #line default
    #line hidden
    
    #line 23 "..\..\Views\Shared\DisplayTemplates\DateTime.cshtml"
    using BrareTra.RALNOTEC.Web.ViewModels.Role;
    
    #line default
    #line hidden
    
    #line 24 "..\..\Views\Shared\DisplayTemplates\DateTime.cshtml"
    using BrareTra.RALNOTEC.Web.ViewModels.Rule;
    
    #line default
    #line hidden
    
    #line 25 "..\..\Views\Shared\DisplayTemplates\DateTime.cshtml"
    using BrareTra.RALNOTEC.Web.ViewModels.Scheduling;
    
    #line default
    #line hidden
    
    #line 26 "..\..\Views\Shared\DisplayTemplates\DateTime.cshtml"
    using BrareTra.RALNOTEC.Web.ViewModels.Shared;
    
    #line default
    #line hidden
    
    #line 27 "..\..\Views\Shared\DisplayTemplates\DateTime.cshtml"
    using BrareTra.RALNOTEC.Web.ViewModels.SharedReports;
    
    #line default
    #line hidden
    
    #line 28 "..\..\Views\Shared\DisplayTemplates\DateTime.cshtml"
    using BrareTra.RALNOTEC.Web.ViewModels.SystemSettings;
    
    #line default
    #line hidden
    
    #line 29 "..\..\Views\Shared\DisplayTemplates\DateTime.cshtml"
    using BrareTra.RALNOTEC.Web.ViewModels.TrackingData;
    
    #line default
    #line hidden
    
    #line 30 "..\..\Views\Shared\DisplayTemplates\DateTime.cshtml"
    using BrareTra.RALNOTEC.Web.ViewModels.UserMapping;
    
    #line default
    #line hidden
    
    #line 31 "..\..\Views\Shared\DisplayTemplates\DateTime.cshtml"
    using BrareTra.RALNOTEC.Web.ViewModels.Widget;
    
    #line default
    #line hidden
    
    #line 32 "..\..\Views\Shared\DisplayTemplates\DateTime.cshtml"
    using BrareTra.RALNOTEC.Web.ViewModels.WorkstationSetting;
    
    #line default
    #line hidden
    
    #line 33 "..\..\Views\Shared\DisplayTemplates\DateTime.cshtml"
    using BrareTra.RALNOTEC.Common.Models;
    
    #line default
    #line hidden
    
    #line 34 "..\..\Views\Shared\DisplayTemplates\DateTime.cshtml"
    using BrareTra.RALNOTEC.Web.Configuration;
    
    #line default
    #line hidden
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Shared/DisplayTemplates/DateTime.cshtml")]
    public class _Views_Shared_DisplayTemplates_DateTime_cshtml_ : System.Web.Mvc.WebViewPage<System.DateTime>
    {
#line hidden
        public _Views_Shared_DisplayTemplates_DateTime_cshtml_()
        {
        }
        public override void Execute()
        {

            
            #line 37 "..\..\Views\Shared\DisplayTemplates\DateTime.cshtml"
  
    if (Model.Date == DateTime.MinValue.Date)
    {
        return;
    }

    var dateFormat = UserContext.CurrentSessionUser.DateFormat;

    var amName = UserContext.CurrentSessionUser.AMDesignator;
    var pmName = UserContext.CurrentSessionUser.PMDesignator;
    var customDateHeaderFormat = String.Format("MM{0}dd{0}yyyy", dateFormat);
    var shortDateHeaderFormat = String.Format("MM{0}dd", dateFormat);

    var amFormat = String.Format("\"{0}\"", amName);
    var pmFormat = String.Format("\"{0}\"", pmName);

    string mmIndicatorFormat = null;
    if (!amName.IsNullOrEmpty() && !pmName.IsNullOrEmpty()) {
        mmIndicatorFormat = String.Format(" {0}", Model.Hour < 12 ? amFormat : pmFormat);
    }

    var formatHeader = customDateHeaderFormat;
    if (SystemSettingsCache.Instance.ShowShortDateHeader.GetValueOrDefault())
        formatHeader = shortDateHeaderFormat;

#pragma warning disable 0162
    if (DateFormatSettings.AlwaysConvertTimeToUserTimeZone)
#pragma warning restore 0162
    {
        formatHeader = "MM/dd/yyyy hh:mm &#124 'GMT'";
    }

    var formatDetail = String.Concat("MMM d, yyyy hh:mm", mmIndicatorFormat, " 'GMT'");

    var headerTitle = Model.ToString(formatHeader);
    var display = Model.ToString(formatDetail);

    WriteLiteral("\r\n<span class=\"client-tooltip\"");

WriteLiteral(" title=\"");

#line 73 "..\..\Views\Shared\DisplayTemplates\DateTime.cshtml"
           Write(display);

#line default
#line hidden
WriteLiteral("\"");

WriteLiteral(">");

#line 73 "..\..\Views\Shared\DisplayTemplates\DateTime.cshtml"
                                  Write(headerTitle);

#line default
#line hidden
WriteLiteral("</span>");

        }
    }
}
#pragma warning restore 1591
