namespace ASP {
    using System;
    using System.Dynamic;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using WebMatrix.Data;
    using WebGrease;
    using BrareTra.Security;
    using BrareTra.Web.Extentions;
    using BrareTra.API.Utilities.Extensions;
    using BrareTra.RALNOTEC.Web.ViewModels.Client;
    using Telerik.Reporting.Services;
    using System.Data.OleDb;
    using System.Data.Odbc;
    using System.Data.Sql;
    using System.Data.SqlClient;
    using BrareTra.API;
    using Telerik.Reporting.Services.WebApi;
    using BrareTra.Web.Models;
    using BrareTra.Model;
    
    #line 12 "..\..\Views\ReleaseJobs\FailedJobs.cshtml"
    using BrareTra.RALNOTEC.Web.ViewModels.ReleaseJobs;
    
    #line default
    #line hidden
    
    #line 22 "..\..\Views\ReleaseJobs\FailedJobs.cshtml"
    using BrareTra.RALNOTEC.Web.Infrastructure;
    
    #line default
    #line hidden
    
    #line 16 "..\..\Views\ReleaseJobs\FailedJobs.cshtml"
    using Kendo.Mvc.UI;
    
    #line default
    #line hidden
    
    #line 19 "..\..\Views\ReleaseJobs\FailedJobs.cshtml"
    using Ice;
    
    #line default
    #line hidden
    
    #line 13 "..\..\Views\ReleaseJobs\FailedJobs.cshtml"
    using BrareTra.Model.Enums;
    
    #line default
    #line hidden
    
    #line 17 "..\..\Views\ReleaseJobs\FailedJobs.cshtml"
    using BrareTra.Web.Extentions;
    
    #line default
    #line hidden
    
    #line 18 "..\..\Views\ReleaseJobs\FailedJobs.cshtml"
    using ReleaseJobView = BrareTra.RALNOTEC.Web.ViewModels.ReleaseJobs.ReleaseJobView;
    
    #line default
    #line hidden
    using BrareTra.RALNOTEC.Website;
    using Global;
    using BrareTra.RALNOTEC.Web;
    using BrareTra;
    using Newtonsoft.Json;
    using NLog;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/ReleaseJobs/FailedJobs.cshtml")]
    public class _Views_ReleaseJobs_FailedJobs_cshtml : System.Web.Mvc.WebViewPage<BrareTra.RALNOTEC.Web.ViewModels.ReleaseJobs.ReleaseJobListViewModel>
    {
        public _Views_ReleaseJobs_FailedJobs_cshtml()
        {
        }
        public override void Execute()
        {
            
            #line 3 "..\..\Views\ReleaseJobs\FailedJobs.cshtml"
  
    ViewData.Add(BrareTra.RALNOTEC.Web.Infrastructure.ResourceKeys.LastActivePage, BrareTra.RALNOTEC.Web.Infrastructure.ActivePages.ReleaseJobsFailed);

    
            
            #line default
            #line hidden
WriteLiteral("\r\n");


WriteLiteral("\r\n");


            
            #line 12 "..\..\Views\ReleaseJobs\FailedJobs.cshtml"
  
    var currentModel = (ReleaseJobListViewModel)Model;

    

    #line default
    #line hidden
WriteLiteral("<table");

WriteLiteral(" class=\"edit_table\"");

WriteLiteral("><tr><td");

WriteLiteral(" style=\"width:10px\"");

WriteLiteral("><i");

WriteLiteral(" class=\"fa fa-list-alt iceIcons\"");

WriteLiteral("></i></td><td");

WriteLiteral(" style=\"text-align:left\"");

WriteLiteral(">");

            
            #line 55 "..\..\Views\ReleaseJobs\FailedJobs.cshtml"
                                                                 Write(this.Html.Translate<UserTerms>(x => x.FailedReleaseJobs));

            
            #line default
            #line hidden
WriteLiteral("&nbsp;&nbsp;&nbsp;<small>（");

            
            #line 55 "..\..\Views\ReleaseJobs\FailedJobs.cshtml"
                                                                                                                    Write(ViewBag.Title);

            
            #line default
            #line hidden
WriteLiteral("）</small>&nbsp;:&nbsp;");

            
            #line 55 "..\..\Views\ReleaseJobs\FailedJobs.cshtml"
                                                                                                                                   Write(currentModel.GetSpanHeader());

            
            #line default
            #line hidden
WriteLiteral("</td><td");

WriteLiteral(" style=\"text-align:right\"");

WriteLiteral(">");

            
            #line 56 "..\..\Views\ReleaseJobs\FailedJobs.cshtml"
                                                                                                       Write(Html.Hidden("wizardButtonName", "wizardFailedJobsButton"));

            
            #line default
            #line hidden
WriteLiteral("</td></tr></table>\r\n\r\n");

WriteLiteral("\r\n<div");

WriteLiteral(" id=\"getJobId\"");

WriteLiteral(">");

            
            #line 59 "..\..\Views\ReleaseJobs\FailedJobs.cshtml"
                                  Write(Html.Hidden("getJobId", (long?)null));

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n");

WriteLiteral("\r\n");

WriteLiteral("\r\n");

WriteLiteral("\r\n");

WriteLiteral("<div");

WriteLiteral(" class=\"titleMargin\"");

WriteLiteral(">");

            
            #line 64 "..\..\Views\ReleaseJobs\FailedJobs.cshtml"
      Write(Html.Translate<Terms>(x => x.NOTE));

            
            #line default
            #line hidden
WriteLiteral(" :  ");

            
            #line 64 "..\..\Views\ReleaseJobs\FailedJobs.cshtml"
                                       Write(Html.Translate<Terms>(x => x.PleaseClickARowToDisplayDetailsForAFailedRelease));

            
            #line default
            #line hidden
WriteLiteral(" </div>\r\n");

WriteLiteral("\t\r\n\r\n\t<div");

WriteLiteral(" class=\"blocks\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"row\"");

WriteLiteral(">\r\n\r\n            <div");

WriteLiteral(" class=\"col-md-12\"");

WriteLiteral(">\r\n                ");

            
            #line 70 "..\..\Views\ReleaseJobs\FailedJobs.cshtml"
           Write(Html.Partial("FailedJobList", Model));

            
            #line default
            #line hidden
WriteLiteral("\r\n            </div>\r\n\r\n");

WriteLiteral("        </div>\r\n    </div>\r\n    \r\n    <div");

WriteLiteral(" id=\"FailedReleaseDetail\"");

WriteLiteral(">\r\n");

            
            #line 80 "..\..\Views\ReleaseJobs\FailedJobs.cshtml"
    Html.Ice().IceDialog(dialog =>
    {
        dialog.Id = "inputJobId";
        dialog.HasTitleBar = false;
        dialog.IsResizable = false;
        dialog.IsDraggable = false;
        dialog.IsModal = false;
        dialog.Visible = false;
        dialog.ClearDialogContents = true;

        dialog.HasAfterBody = true;

        dialog.SetRemoteContent(new IceRemoteContentHandler
        {
            Url = Url.Action("CreateJobIdDialog", "JobIdDialog")
        });

        dialog.HasAfterBody = true;

        dialog.SetRemoteContent(new IceRemoteContentHandler
        {
            Url = Url.Action("CreateJobIdDialog", "JobIdDialog")
        });
    });
    if (Request.IsAjaxRequest())
    {

            
            #line default
            #line hidden
            
            #line 80 "..\..\Views\ReleaseJobs\FailedJobs.cshtml"
     

            
            #line default
            #line hidden
            
            #line 146 "..\..\Views\ReleaseJobs\FailedJobs.cshtml"
Write(Html.Partial("GetReleaseJob"));

            
            #line default
            #line hidden
            
            #line 147 "..\..\Views\ReleaseJobs\FailedJobs.cshtml"
         

            
            #line default
            #line hidden
            
            #line 80 "..\..\Views\ReleaseJobs\FailedJobs.cshtml"
    }

            
            #line default
            #line hidden
WriteLiteral("    <input");

WriteLiteral(" type=\"hidden\"");

WriteLiteral(" name=\"hasPreviousContent\"");

WriteLiteral(" id=\"hasPreviousContent\"");

WriteLiteral(" value=\"0\"");

WriteLiteral(" />    \r\n    \r\n\r\n    \r\n    </div>\r\n    <div");

WriteLiteral(" id=\"failedJobDivParent\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" id=\"mainDiv\"");

WriteLiteral(">\r\n            <div");

WriteLiteral(" id=\"createJobContainer\"");

WriteLiteral(">\r\n            </div>\r\n            <div");

WriteLiteral(" id=\"editJobContainer\"");

WriteLiteral(">\r\n            </div>\r\n            <div");

WriteLiteral(" id=\"createCustomRuleContainer\"");

WriteLiteral(">\r\n            </div>\r\n            <div");

WriteLiteral(" id=\"editCustomRuleContainer\"");

WriteLiteral(">\r\n            </div>\r\n        </div>\r\n    </div>");

WriteLiteral("\r\n");

WriteLiteral("\r\n<script>\r\n    function refreshTile() {\r\n        // console.log(\'Called!\');\r\n        if ($" +
"(\'p:contains(\"< 1 >\")\').length > 0) {\r\n            $(\'.simple-pager__numbered-item:eq(1)\').cli" +
"ck();\r\n        }\r\n        // var grid = $(\"#pdGrid_JobReleaseTile_242\").find(\'.grid_tile_number\');\r" +
"\n        // grid.click();\r\n    }\r\n    // refreshTile();\r\n    //setInterval(refreshTile, 10000);" +
" //Loops the timer again after one second\r\n</script>");

        }
    }
}
#pragma warning restore 1591
