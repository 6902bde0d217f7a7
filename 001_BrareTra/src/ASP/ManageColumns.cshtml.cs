#pragma warning disable 1591

namespace ASP
{
    #line 1 "..\..\Views\JobDataView\ManageColumns.cshtml"
    
    #line default
    #line hidden
    
    #line 2 "..\..\Views\JobDataView\ManageColumns.cshtml"
    using System.Collections.Generic;
    
    #line default
    #line hidden
    
    #line 3 "..\..\Views\JobDataView\ManageColumns.cshtml"
    using System.Web;
    
    #line default
    #line hidden
    using System.Web.Security;
    using System.Web.WebPages;
    using System.Web.Helpers;
    
    #line 4 "..\..\Views\JobDataView\ManageColumns.cshtml"
    using System.Web.UI.WebControls;
    
    #line default
    #line hidden
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    
    #line 5 "..\..\Views\JobDataView\ManageColumns.cshtml"
    using BrareTra.RALNOTEC.Resources;
    
    #line default
    #line hidden
    using BrareTra.RALNOTEC.Web;
    
    #line 6 "..\..\Views\JobDataView\ManageColumns.cshtml"
#if VIEW_IMPORTS_OTHER_VERSION
    using BrareTra.RALNOTEC.Web.Models;
#endif
    
    #line default
    #line hidden
    
    #line 7 "..\..\Views\JobDataView\ManageColumns.cshtml"
    using BrareTra.RALNOTEC.Web.ViewModels;
    
    #line default
    #line hidden
    
    #line 8 "..\..\Views\JobDataView\ManageColumns.cshtml"
    using BrareTra.RALNOTEC.Web.ViewModels.Account;
    
    #line default
    #line hidden
    
    #line 9 "..\..\Views\JobDataView\ManageColumns.cshtml"
    using BrareTra.RALNOTEC.Web.ViewModels.Comment;
    
    #line default
    #line hidden
    
    #line 10 "..\..\Views\JobDataView\ManageColumns.cshtml"
    using BrareTra.RALNOTEC.Web.ViewModels.Component;
    
    #line default
    #line hidden
    
    #line 11 "..\..\Views\JobDataView\ManageColumns.cshtml"
    using BrareTra.RALNOTEC.Web.ViewModels.ComputerMapping;
    
    #line default
    #line hidden
    
    #line 12 "..\..\Views\JobDataView\ManageColumns.cshtml"
    using BrareTra.RALNOTEC.Web.ViewModels.Dashboard;
    
    #line default
    #line hidden
    
    #line 13 "..\..\Views\JobDataView\ManageColumns.cshtml"
    using BrareTra.RALNOTEC.Web.ViewModels.ErrorLog;
    
    #line default
    #line hidden
    
    #line 14 "..\..\Views\JobDataView\ManageColumns.cshtml"
    using BrareTra.RALNOTEC.Web.ViewModels.Group;
    
    #line default
    #line hidden
    
    #line 15 "..\..\Views\JobDataView\ManageColumns.cshtml"
    using BrareTra.RALNOTEC.Web.ViewModels.Home;
    
    #line default
    #line hidden
    
    #line 16 "..\..\Views\JobDataView\ManageColumns.cshtml"
    using BrareTra.RALNOTEC.Web.ViewModels.JobData;
    
    #line default
    #line hidden
    
    #line 17 "..\..\Views\JobDataView\ManageColumns.cshtml"
    using BrareTra.RALNOTEC.Web.ViewModels.JobDataView;
    
    #line default
    #line hidden
    
    #line 18 "..\..\Views\JobDataView\ManageColumns.cshtml"
    using BrareTra.RALNOTEC.Web.ViewModels.Label;
    
    #line default
    #line hidden
    
    #line 19 "..\..\Views\JobDataView\ManageColumns.cshtml"
    using BrareTra.RALNOTEC.Web.ViewModels.PageLog;
    
    #line default
    #line hidden
    
    #line 20 "..\..\Views\JobDataView\ManageColumns.cshtml"
    using BrareTra.RALNOTEC.Web.ViewModels.Profile;
    
    #line default
    #line hidden
    
    #line 21 "..\..\Views\JobDataView\ManageColumns.cshtml"
    using BrareTra.RALNOTEC.Web.ViewModels.ReportGeneration;
    
    #line default
    #line hidden
    
    #line 22 "..\..\Views\JobDataView\ManageColumns.cshtml"
    using BrareTra.RALNOTEC.Web.ViewModels.Reports;
    
    #line default
    #line hidden
    
    #line 23 "..\..\Views\JobDataView\ManageColumns.cshtml"
    using BrareTra.RALNOTEC.Web.ViewModels.Role;
    
    #line default
    #line hidden
    
    #line 24 "..\..\Views\JobDataView\ManageColumns.cshtml"
    using BrareTra.RALNOTEC.Web.ViewModels.Rule;
    
    #line default
    #line hidden
    
    #line 25 "..\..\Views\JobDataView\ManageColumns.cshtml"
    using BrareTra.RALNOTEC.Web.ViewModels.Scheduling;
    
    #line default
    #line hidden
    
    #line 26 "..\..\Views\JobDataView\ManageColumns.cshtml"
    using BrareTra.RALNOTEC.Web.ViewModels.Shared;
    
    #line default
    #line hidden
    
    #line 27 "..\..\Views\JobDataView\ManageColumns.cshtml"
    using BrareTra.RALNOTEC.Web.ViewModels.SharedReports;
    
    #line default
    #line hidden
    
    #line 28 "..\..\Views\JobDataView\ManageColumns.cshtml"
    using BrareTra.RALNOTEC.Web.ViewModels.SystemSettings;
    
    #line default
    #line hidden
    
    #line 29 "..\..\Views\JobDataView\ManageColumns.cshtml"
    using BrareTra.RALNOTEC.Web.ViewModels.TrackingData;
    
    #line default
    #line hidden
    
    #line 30 "..\..\Views\JobDataView\ManageColumns.cshtml"
    using BrareTra.RALNOTEC.Web.ViewModels.UserMapping;
    
    #line default
    #line hidden
    
    #line 31 "..\..\Views\JobDataView\ManageColumns.cshtml"
    using BrareTra.RALNOTEC.Web.ViewModels.Widget;
    
    #line default
    #line hidden
    
    #line 32 "..\..\Views\JobDataView\ManageColumns.cshtml"
    using BrareTra.RALNOTEC.Web.ViewModels.WorkstationSetting;
    
    #line default
    #line hidden
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/JobDataView/ManageColumns.cshtml")]
    public partial class _Views_JobDataView_ManageColumns_cshtml : System.Web.Mvc.WebViewPage<BrareTra.RALNOTEC.Web.ViewModels.JobDataView.JobDataViewWebGridPage>
    {
#line hidden
        public _Views_JobDataView_ManageColumns_cshtml()
        {
        }
        
        public override void Execute()
        {
            
            #line 2 "..\..\Views\JobDataView\ManageColumns.cshtml"
  
    var columns = BuildViewModel();
    
    Html.EnableClientValidation();

            
            #line default
            #line hidden
            DefineSection("Toolbar", () => {
                WriteLiteral("\r\n");
                
                #line 6 "..\..\Views\JobDataView\ManageColumns.cshtml"
      
        var toolBar = new List<object> {
            AjaxGridToolbarItems.ManageColumns(),
            AjaxGridToolbarItems.Apply(Html),
        };

        PartialToolBarFor(Model.NamePrefix, toolBar);
    
    
            
            #line default
            #line hidden
            
            #line 15 "..\..\Views\JobDataView\ManageColumns.cshtml"
Write(Html.GridReadyEventHandler<JobDataViewModel>());

            
            #line default
            #line hidden
WriteLiteral("\r\n");
#line 16 "..\..\Views\JobDataView\ManageColumns.cshtml"
Write(Html.Partial("_checkBoxColumns", columns));

#line default
#line hidden
WriteLiteral("\r\n");
#line 17 "..\..\Views\JobDataView\ManageColumns.cshtml"
Write(Html.Partial("_dropDownList", columns));

#line default
#line hidden
WriteLiteral(" \r\n<hr />\r\n<p>\r\n    <span class=\"k-icon k-warning\"></span> ");
#line 20 "..\..\Views\JobDataView\ManageColumns.cshtml"
                                      Write(Common.clickCheckBoxColumnNameToAddToGrouping);

#line default
#line hidden
WriteLiteral("\r\n</p>");
            }
            );
            WriteLiteral("\r\n");
        }
        
        #pragma warning disable 1998
        #line 1 "..\..\Views\JobDataView\ManageColumns.cshtml"
          
    List<AjaxGridDropownToggledColumn> BuildViewModel() {
        return new List<AjaxGridDropownToggledColumn> {
            new AjaxGridDropownToggledColumn {
                OptionsToBeDisplayed = GridColumnOption.DateAndTimeGroupingOptions(),
                GridColumns = new[] {AjaxGridBoundColumns.Submitted(Model.Grid), 
                                     AjaxGridBoundColumns.Completed(Model.Grid), 
                                     AjaxGridBoundColumns.Sent(Model.Grid)}
            },
            new AjaxGridDropownToggledColumn {
                OptionsToBeDisplayed = GridColumnOption.BasicGroupingOptions(),
                GridColumns = new[] {AjaxGridBoundColumns.Sent(Model.Grid), 
                                     AjaxGridBoundColumns.Completed(Model.Grid), 
                                     AjaxGridBoundColumns.Submitted(Model.Grid)}
            },
            new AjaxGridDropownToggledColumn {
                OptionsToBeDisplayed = GridColumnOption.BasicGroupingOptions(),
                GridColumns = new[] {AjaxGridBoundColumns.Destination(Model.Grid),  
                                     AjaxGridBoundColumns.Computer.Name(Model.Grid),
                                     AjaxGridBoundColumns.DocumentName(Model.Grid), 
                                     AjaxGridBoundColumns.Workstation(Model.Grid)} 
            }
        };
    }

#line default
#line hidden
#pragma warning restore 1998
    }
}
#pragma warning restore 1591
