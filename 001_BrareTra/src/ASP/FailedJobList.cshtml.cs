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
    
    #line 12 "..\..\Views\ReleaseJobs\FailedJobList.cshtml"
    using BrareTra.RALNOTEC.Web.ViewModels.ReleaseJobs;
    
    #line default
    #line hidden
    
    #line 15 "..\..\Views\ReleaseJobs\FailedJobList.cshtml"
    using BrareTra.Web.Extentions;
    
    #line default
    #line hidden
    
    #line 13 "..\..\Views\ReleaseJobs\FailedJobList.cshtml"
    using BrareTra.Model.Enums;
    
    #line default
    #line hidden
    
    #line 10 "..\..\Views\ReleaseJobs\FailedJobList.cshtml"
    using BrareTra.Helpers;
    
    #line default
    #line hidden
    using BrareTra.RALNOTEC.Website;
    using Global;
    using BrareTra.RALNOTEC.Web;
    using BrareTra;
    using Newtonsoft.Json;
    using NLog;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/ReleaseJobs/FailedJobList.cshtml")]
    public class _Views_ReleaseJobs_FailedJobList_cshtml : System.Web.Mvc.WebViewPage<BrareTra.Web.Infrastructure.PA7WebGridPage>
    {
        public _Views_ReleaseJobs_FailedJobList_cshtml()
        {
        }
        public override void Execute()
        {
            
            #line 3 "..\..\Views\ReleaseJobs\FailedJobList.cshtml"
  
    // set, not added: the failed jobs page that renders this list has set it already (its view data is copied)
    ViewData[BrareTra.RALNOTEC.Web.Infrastructure.ResourceKeys.LastActivePage] = BrareTra.RALNOTEC.Web.Infrastructure.ActivePages.ReleaseJobsFailed;

    
            
            #line default
            #line hidden

WriteLiteral("\r\n");


WriteLiteral("\r\n");


            
            #line 12 "..\..\Views\ReleaseJobs\FailedJobList.cshtml"
  
    var currentModel = (ReleaseJobListViewModel)Model;
    string dateRangeText = null;

    var idFromCookie = 0L;

    string jobIdPattern = @"(?i).*(jobid_).*";
    string userIdPattern = @"(?i).*(userid_).*";

    for (int i = 0; i < Request.Cookies.Count; i++)
    {
        if (System.Text.RegularExpressions.Regex.IsMatch(Request.Cookies[i].Name, jobIdPattern))
        {
            string[] splitCookie = Request.Cookies[i].Name.Split('_');
            idFromCookie = Convert.ToInt64(splitCookie[1]);
        }

        if (System.Text.RegularExpressions.Regex.IsMatch(Request.Cookies[i].Name, userIdPattern))
        {
            string[] splitCookie = Request.Cookies[i].Name.Split('_');
            idFromCookie = Convert.ToInt64(splitCookie[1]);



        }
    }    

    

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

            
            #line 51 "..\..\Views\ReleaseJobs\FailedJobList.cshtml"
                                                                 Write(this.Html.Translate<UserTerms>(x => x.FailedJobList));

            
            #line default
            #line hidden
WriteLiteral("&nbsp;&nbsp;&nbsp;<small>（");

            
            #line 51 "..\..\Views\ReleaseJobs\FailedJobList.cshtml"
                                                                                                                Write(ViewBag.Title);

            
            #line default
            #line hidden
WriteLiteral("）</small>&nbsp;:&nbsp;");

            
            #line 51 "..\..\Views\ReleaseJobs\FailedJobList.cshtml"
                                                                                                                               Write(currentModel.GetSpanHeader());

            
            #line default
            #line hidden
WriteLiteral("</td><td");

WriteLiteral(" style=\"text-align:right\"");

WriteLiteral("></td></tr></table>");

WriteLiteral("\r\n");

WriteLiteral("\r\n");

WriteLiteral("\r\n");

WriteLiteral("\r\n");

WriteLiteral("\r\n");

WriteLiteral("\r\n");

WriteLiteral("\r\n");

WriteLiteral("\r\n");

WriteLiteral("<div");

WriteLiteral(" id=\"mainDivParent\"");

WriteLiteral(">\r\n        ");

            
            #line 64 "..\..\Views\ReleaseJobs\FailedJobList.cshtml"
    Write(Html.Ice()
        .IceGrid(grid =>
        {
            using (grid.ServerEvents)
            {
                grid.PageSize = 100;

                grid.Sort("date DESC");
            }

            grid.BindTo(currentModel);

            grid.SetStateTransform(BrareTra.RALNOTEC.Web.Infrastructure.ResourceKeys.FailedJobs, "A");
            grid.ClientSideEvents.LoadComplete = "loadComplete";
            grid.ClientSideEvents.RowClick = "onRowClick";
            grid.ClientSideEvents.BeforeSubmit = "grid_onBeforeSubmit";

        
            grid.HasFilter(filter =>
            {
                filter.HasBreadcrumbs(x => dateRangeText, "loadDateRange");
            });

            
            #line default
            #line hidden
WriteLiteral("            ");

            
            #line 96 "..\..\Views\ReleaseJobs\FailedJobList.cshtml"
       Write(Html.Hidden("JobId", System.Convert.ToInt64(new BrareTra.RALNOTEC.Web.ViewModels.ReleaseJobs.GetReleaseJobRouteModel {id = idFromCookie})));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("            ");

            
            #line 97 "..\..\Views\ReleaseJobs\FailedJobList.cshtml"
       Write(Html.Hidden("JobStatus", BrareTra.Model.Enums.ReleaseJobStatus.Abeyance));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("            ");

            
            #line 98 "..\..\Views\ReleaseJobs\FailedJobList.cshtml"
       Write(Html.Hidden("RouteUrl", "/GetReleaseJob"));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("            ");

            
            #line 100 "..\..\Views\ReleaseJobs\FailedJobList.cshtml"
       Write(Html.Hidden("jobIdForDelete", (long?)null));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("            ");

            
            #line 101 "..\..\Views\ReleaseJobs\FailedJobList.cshtml"
       Write(Html.Hidden("jobNumberForDelete", (string)null));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("            ");

            
            #line 102 "..\..\Views\ReleaseJobs\FailedJobList.cshtml"
       Write(Html.Hidden("message", (string)null));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n            ");

            
            #line 104 "..\..\Views\ReleaseJobs\FailedJobList.cshtml"
       Write(Html.Hidden("windowsChangeTime", (string)null));

            
            #line default
            #line hidden
WriteLiteral("\r\n            ");

            
            #line 105 "..\..\Views\ReleaseJobs\FailedJobList.cshtml"
       Write(Html.Hidden("gridRowCount", Model.PageSize));

            
            #line default
            #line hidden
WriteLiteral("\r\n    ");

        

        
            
            #line 107 "..\..\Views\ReleaseJobs\FailedJobList.cshtml"
    grid.CreatePartialStateful(Html, BrareTra.RALNOTEC.Web.Infrastructure.PartialStatefulGrids.FailedJobList);
        }));

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n");

WriteLiteral("\r\n<script>\r\n\tvar t = ");

            
            #line 111 "..\..\Views\ReleaseJobs\FailedJobList.cshtml"
          Write(Html.Translate<Terms>(x => x.PleaseSelectARelease));

            
            #line default
            #line hidden
WriteLiteral(";\r\n\r\n\twindow.onbeforeunload = function() {\r\n\t    var today = new Date();\r\n\r\n\t    var d = document.getElementById(\'windowsChangeTime\');\r\n\t    d.value = today.t" +
"oString();\r\n\r\n\r\n\t    Cookies.set(\'currentLayoutId\', layoutId, { path: \'/\' });\r\n\t    Cookies.set(\'currentFilter\'" +
", $(\"#currentFilter\").val(), { path: \'/\' });\r\n\t};\r\n\r\n\r\n\t$(function() {\r\n\t    var $grid = $(\"#jGrid_");

            
            #line 122 "..\..\Views\ReleaseJobs\FailedJobList.cshtml"
                    Write(Model.IceGridName);

            
            #line default
            #line hidden
WriteLiteral("\");\r\n\r\n\t    // Bind to fix between keyboard and mouse\r\n\t    $(document).bind(\'mouseup\'," +

" function () {\r\n\t        var $focused = $(\':focus\');\r\n\r\n\t        $focused.blur();\r\n\t        $(document)" +
".focus();\r\n\t    });\r\n\t    bindBreadcrumbEvents($grid);\r\n\r\n\r\n\t    var list = $(\'#jGrid_");

            
            #line 130 "..\..\Views\ReleaseJobs\FailedJobList.cshtml"
               Write(Model.IceGridName);

            
            #line default
            #line hidden
WriteLiteral("\').find(\'.iceGrid_tbody\');\r\n\t    list.SetupScrollState();\r\n\t});\r\n\r\n    //Global " +
"Search\r\n\tvar globalSearchField = $(\"#");

            
            #line 133 "..\..\Views\ReleaseJobs\FailedJobList.cshtml"
                           Write(BrareTra.RALNOTEC.Web.Infrastructure.HtmlValues.CommonControl.GlobalSearch);

            
            #line default
            #line hidden
WriteLiteral("\");\r\n\tglobalSearchField.on(\"keyup\", function (event) {\r\n\t    if ($(this).val().length >" +
"= 5 || window.event.keyCode == 13 || $(this).val().length == 0) {\r\n\r\n\t        var grid =" +
" $(this).closest(\'.giceGridCtn\');\r\n\t        Ice.Grid.refresh(grid);\r\n\t    }\r\n\t});\r\n\r\n\t/*\r\n\t* H" +
"andles the clicking of a row. Toggling should occur if any block elements were clicked\r\n\t* on ot" +
"her than the anchor.\r\n\t*/\r\n\tfunction onRowClick($row, evt, item) {\r\n\t    deSelectRows($row);\r" +
"\n\r\n\t    var grid = $row.closest(\'.iceGrid\');\r\n\t    var grid_filter = $(grid).find(\'.grid_filter\');\r\n\t    " +
"var currentFilterId = $(grid_filter).find(\'#currentFilter\').val();\r\n\r\n\t    var $ctrl = $(evt.targ" +
"et);\r\n\r\n\t    //alert($ctrl.is(\"td\"));\r\n\r\n\t    var jobStatus = 0, userId = 0;\r\n\r\n\t    var messag" +
"e = $(\'#message\').val();\r\n\r\n\r\n\t    if (item != null) {\r\n\t        if (currentFilterId == \"1\") {\r\n\t    " +
"        $(\'#JobId\').val(item.Id);\r\n\t            $(\'#JobStatus\').val(");

            
            #line 164 "..\..\Views\ReleaseJobs\FailedJobList.cshtml"
                                          Write((int)ReleaseJobStatus.Abeyance);

            
            #line default
            #line hidden
WriteLiteral(");\r\n\t            $(\'#RouteUrl\').val(\'/GetReleaseJob\');\r\n\r\n\t            jobStatus = 1;\r\n" +
"\t            userId = 0;\r\n\t        } else {\r\n\t            $(\'#JobId\').val(item.JobId);\r\n\t      " +
"      $(\'#JobStatus\').val(");

            
            #line 171 "..\..\Views\ReleaseJobs\FailedJobList.cshtml"
                                          Write((int)ReleaseJobStatus.Cancel);

            
            #line default
            #line hidden
WriteLiteral(");\r\n\t            $(\'#RouteUrl\').val(\'/GetUserReleaseJob\');\r\n\t            userId = item.Use" +
"rId;\r\n\t            jobStatus = 0;\r\n\t        }\r\n\r\n            $(\'#jobIdForDelete\').val(item.JobId)" +
";\r\n            $(\'#jobNumberForDelete\').val(item.JobNumber);\r\n\r\n            if ($ctrl.is(\"td\"" +
")) {\r\n\t            Barista.doModal({ windowTitle: t });\r\n\t        } else {\r\n\t            if (mes" +
"sage.indexOf(\"JobStatus\") == -1) {\r\n                    if (currentFilterId == \"2\") {\r\n\t                " +
"    // Here we will do a little extra to make sure the elements are surrounded by double-quotes\r" +
"\n\t                    showConfirmationDialog(prepMessage(message, userId, jobStatus));\r\n\t        " +
"            } else if (currentFilterId == \"1\" ) {\r\n\t                    showConfirmationDialog(pre" +
"pMessage(message, item.Id, jobStatus));\r\n\t                }\r\n\r\n\t                var clickedId =" +
" ");

            
            #line 200 "..\..\Views\ReleaseJobs\FailedJobList.cshtml"
                             Write(Html.PostbackTrigger(m => Model.FailedJobRelease));

            
            #line default
            #line hidden
WriteLiteral(";\r\n\t                return __doPostBack(clickedId, \'\');\r\n\t            }\r\n\t        }\r\n\t    " +
"}\r\n\t}\r\n\r\n\r\nfunction prepMessage(message, id, status) {\r\n    if (message.indexOf(\"JobId\") != -" +
"1 || message.indexOf(\"JobStatus\") != -1 || message.indexOf(\"Message\") == -1 || message.indexOf(" +
"\"UserId\") == -1) {\r\n        return message;\r\n    }\r\n\r\n    // Here we will do a little extra to ma" +
"ke sure the elements are surrounded by double-quotes\r\n    var result = message.replace(\"JobId: 0" +
"\", \"JobId: \" + id);\r\n\r\n    result = result.replace(\"JobStatus: 0\", \"JobStatus: \" + status);\r" +
"\n\r\n    result = result.replace(\"UserId: 0\", \"UserId: \" + id);\r\n\r\n    return result;\r\n}\r\n</sc" +
"ript>");

        }
    }
}
#pragma warning restore 1591
