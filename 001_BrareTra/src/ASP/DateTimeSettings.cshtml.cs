#pragma warning disable 1591

namespace ASP
{
    #line 1 "..\..\Views\SystemSettings\DateTimeSettings.cshtml"
    
    #line default
    #line hidden
    
    #line 2 "..\..\Views\SystemSettings\DateTimeSettings.cshtml"
    using System.Collections.Generic;
    
    #line default
    #line hidden
    
    #line 3 "..\..\Views\SystemSettings\DateTimeSettings.cshtml"
    using System.Web;
    
    #line default
    #line hidden
    using System.Web.Security;
    using System.Web.WebPages;
    using System.Web.Helpers;
    
    #line 4 "..\..\Views\SystemSettings\DateTimeSettings.cshtml"
    using System.Web.UI.WebControls;
    
    #line default
    #line hidden
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    
    #line 5 "..\..\Views\SystemSettings\DateTimeSettings.cshtml"
    using BrareTra.RALNOTEC.Resources;
    
    #line default
    #line hidden
    using BrareTra.RALNOTEC.Web;
    
    #line 6 "..\..\Views\SystemSettings\DateTimeSettings.cshtml"
#if VIEW_IMPORTS_OTHER_VERSION
    using BrareTra.RALNOTEC.Web.Models;
#endif
    
    #line default
    #line hidden
    
    #line 7 "..\..\Views\SystemSettings\DateTimeSettings.cshtml"
    using BrareTra.RALNOTEC.Web.ViewModels;
    
    #line default
    #line hidden
    
    #line 8 "..\..\Views\SystemSettings\DateTimeSettings.cshtml"
    using BrareTra.RALNOTEC.Web.ViewModels.Account;
    
    #line default
    #line hidden
    
    #line 9 "..\..\Views\SystemSettings\DateTimeSettings.cshtml"
    using BrareTra.RALNOTEC.Web.ViewModels.Comment;
    
    #line default
    #line hidden
    
    #line 10 "..\..\Views\SystemSettings\DateTimeSettings.cshtml"
    using BrareTra.RALNOTEC.Web.ViewModels.Component;
    
    #line default
    #line hidden
    
    #line 11 "..\..\Views\SystemSettings\DateTimeSettings.cshtml"
    using BrareTra.RALNOTEC.Web.ViewModels.ComputerMapping;
    
    #line default
    #line hidden
    
    #line 12 "..\..\Views\SystemSettings\DateTimeSettings.cshtml"
    using BrareTra.RALNOTEC.Web.ViewModels.Dashboard;
    
    #line default
    #line hidden
    
    #line 13 "..\..\Views\SystemSettings\DateTimeSettings.cshtml"
    using BrareTra.RALNOTEC.Web.ViewModels.ErrorLog;
    
    #line default
    #line hidden
    
    #line 14 "..\..\Views\SystemSettings\DateTimeSettings.cshtml"
    using BrareTra.RALNOTEC.Web.ViewModels.Group;
    
    #line default
    #line hidden
    
    #line 15 "..\..\Views\SystemSettings\DateTimeSettings.cshtml"
    using BrareTra.RALNOTEC.Web.ViewModels.Home;
    
    #line default
    #line hidden
    
    #line 16 "..\..\Views\SystemSettings\DateTimeSettings.cshtml"
    using BrareTra.RALNOTEC.Web.ViewModels.JobData;
    
    #line default
    #line hidden
    
    #line 17 "..\..\Views\SystemSettings\DateTimeSettings.cshtml"
    using BrareTra.RALNOTEC.Web.ViewModels.JobDataView;
    
    #line default
    #line hidden
    
    #line 18 "..\..\Views\SystemSettings\DateTimeSettings.cshtml"
    using BrareTra.RALNOTEC.Web.ViewModels.Label;
    
    #line default
    #line hidden
    
    #line 19 "..\..\Views\SystemSettings\DateTimeSettings.cshtml"
    using BrareTra.RALNOTEC.Web.ViewModels.PageLog;
    
    #line default
    #line hidden
    
    #line 20 "..\..\Views\SystemSettings\DateTimeSettings.cshtml"
    using BrareTra.RALNOTEC.Web.ViewModels.Profile;
    
    #line default
    #line hidden
    
    #line 21 "..\..\Views\SystemSettings\DateTimeSettings.cshtml"
    using BrareTra.RALNOTEC.Web.ViewModels.ReportGeneration;
    
    #line default
    #line hidden
    
    #line 22 "..\..\Views\SystemSettings\DateTimeSettings.cshtml"
    using BrareTra.RALNOTEC.Web.ViewModels.Reports;
    
    #line default
    #line hidden
    
    #line 23 "..\..\Views\SystemSettings\DateTimeSettings.cshtml"
    using BrareTra.RALNOTEC.Web.ViewModels.Role;
    
    #line default
    #line hidden
    
    #line 24 "..\..\Views\SystemSettings\DateTimeSettings.cshtml"
    using BrareTra.RALNOTEC.Web.ViewModels.Rule;
    
    #line default
    #line hidden
    
    #line 25 "..\..\Views\SystemSettings\DateTimeSettings.cshtml"
    using BrareTra.RALNOTEC.Web.ViewModels.Scheduling;
    
    #line default
    #line hidden
    
    #line 26 "..\..\Views\SystemSettings\DateTimeSettings.cshtml"
    using BrareTra.RALNOTEC.Web.ViewModels.Shared;
    
    #line default
    #line hidden
    
    #line 27 "..\..\Views\SystemSettings\DateTimeSettings.cshtml"
    using BrareTra.RALNOTEC.Web.ViewModels.SharedReports;
    
    #line default
    #line hidden
    
    #line 28 "..\..\Views\SystemSettings\DateTimeSettings.cshtml"
    using BrareTra.RALNOTEC.Web.ViewModels.SystemSettings;
    
    #line default
    #line hidden
    
    #line 29 "..\..\Views\SystemSettings\DateTimeSettings.cshtml"
    using BrareTra.RALNOTEC.Web.ViewModels.TrackingData;
    
    #line default
    #line hidden
    
    #line 30 "..\..\Views\SystemSettings\DateTimeSettings.cshtml"
    using BrareTra.RALNOTEC.Web.ViewModels.UserMapping;
    
    #line default
    #line hidden
    
    #line 31 "..\..\Views\SystemSettings\DateTimeSettings.cshtml"
    using BrareTra.RALNOTEC.Web.ViewModels.Widget;
    
    #line default
    #line hidden
    
    #line 32 "..\..\Views\SystemSettings\DateTimeSettings.cshtml"
    using BrareTra.RALNOTEC.Web.ViewModels.WorkstationSetting;
    
    #line default
    #line hidden
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/SystemSettings/DateTimeSettings.cshtml")]
    public partial class _Views_SystemSettings_DateTimeSettings_cshtml : System.Web.Mvc.WebViewPage<BrareTra.RALNOTEC.Web.ViewModels.SystemSettings.SystemSettingsViewModel>
    {
#line hidden
        public _Views_SystemSettings_DateTimeSettings_cshtml()
        {
        }
        
        public override void Execute()
        {
WriteLiteral("\r\n");
            DefineSection("Toolbar", () => {
                WriteLiteral("\r\n");
                
                #line 4 "..\..\Views\SystemSettings\DateTimeSettings.cshtml"
      
        var toolBar = new List<object> {
            AjaxGridToolbarItems.Save(Html),
            AjaxGridToolbarItems.UndoChanges(Html),
        };

        PartialToolBarFor(Model.Prefix, toolBar);
    
    
            
            #line default
            #line hidden
            
            #line 13 "..\..\Views\SystemSettings\DateTimeSettings.cshtml"
Write(Html.GridReadyEventHandler<SystemSettingsViewModel>());

            
            #line default
            #line hidden
WriteLiteral("\r\n");
WriteLiteral("    <ul>\r\n        <li>");
#line 15 "..\..\Views\SystemSettings\DateTimeSettings.cshtml"
           Write(Html.LabelFor(m => m.ShowShortDateHeader));

#line default
#line hidden
WriteLiteral(" ");
#line 15 "..\..\Views\SystemSettings\DateTimeSettings.cshtml"
                                                      Write(Html.EditorFor(m => m.ShowShortDateHeader));

#line default
#line hidden
WriteLiteral("</li>\r\n        <li>");
#line 16 "..\..\Views\SystemSettings\DateTimeSettings.cshtml"
           Write(Html.CheckBoxAndLabelFor(m => m.AlwaysConvertTimeToUserTimeZone));

#line default
#line hidden
WriteLiteral("</li>\r\n        <li>");
#line 17 "..\..\Views\SystemSettings\DateTimeSettings.cshtml"
           Write(Html.CheckBoxAndLabelFor(m => m.DateFormatIsTwentyFourHour));

#line default
#line hidden
WriteLiteral("</li>\r\n    </ul>\r\n");
            }
            );
            WriteLiteral("\r\n");
        }
    }
}
#pragma warning restore 1591
