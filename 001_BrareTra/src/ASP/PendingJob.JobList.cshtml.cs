#pragma warning disable 1591
// There is no namespace in a .cshtml file
// Create the namespace from %srcroot% form %view path%
namespace ASP
{
    #line 1 "..\C:/Dev/Vcs/Repos/RALMEVEL.Git/Source/Web/UI.Monolithic/Views/PendingJob/JobList.cshtml"
using System;

    #line default
    #line hidden
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using System.Web.WebPages.Html;
    using BrareTra.RALNOTEC.Models;
    using BrareTra.Web.Filters;
    using BrareTra.Web.Infrastructure;
    using BrareTra.Web.ViewModels;
    using Telerik.Web.Mvc.UI;
    using WebGrease.Css.Extensions;
    using BrareTra.RALNOTEC.Business;
    using BrareTra.RALNOTEC.Data;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/PendingJob/JobList.cshtml")]
    public partial class _Views_PendingJob_JobList_cshtml : System.Web.Mvc.WebViewPage<BrareTra.Web.Infrastructure.PA7WebGridPage>
    {
        public _Views_PendingJob_JobList_cshtml()
        {
        }
        public override void Execute()
        {

WriteLiteral("<div id=\"divPageContentArea\">\r\n\r\n    <script type=\"text/javascript\">\r\n        Application" +
".timeUnit = \'");

            
            #line 10 "..\..\Views\PendingJob\JobList.cshtml"
      Write(Model.Configuration.TimeUnit);

            
            #line default
            #line hidden
WriteLiteral("\';\r\n        Application.incrementCost = ");

            
            #line 11 "..\..\Views\PendingJob\JobList.cshtml"
              Write(Model.Configuration.IncrementCost);

            
            #line default
            #line hidden
WriteLiteral(";\r\n        Application.cost = ");

            
            #line 12 "..\..\Views\PendingJob\JobList.cshtml"
      Write(Model.Configuration.Cost);

            
            #line default
            #line hidden
WriteLiteral(@";
        function processEditMenuResponse(data) {
            function onMessageBoxResponse(onYesResponse, onNoResponse) {
                return function (data) {
                    // convert string response to boolean
                    data = (data === ""true"");

                    if (data && onYesResponse) {
                        onYesResponse();
                    } else if (!data && onNoResponse) {
                        onNoResponse();
                    }
                }
            }

            // editJob || editCostCenterAndJobAccount (for GlobalPending)
            if (data.editJob) {
                driverScriptLauncher(data.id);
            } else if (data.editCostCenterAndJobAccount) {
                driverScriptLauncherGlobalPending(data.id);
            } //");

WriteLiteral(@"yesReplace, noRefresh 
            else if (data.showYesNoBox) {
                messageBox(data.title, data.message1, 'yesNo', txYes, txNo, onMessageBoxResponse(data.yesReplace, data.noRefresh));
            } // callAPI;callback 
            else if (data.callAPI) {
                $.ajaxCall(data.callAPI, null, { parseJSON: true, onSuccess: data.callback });
            }
        }

        function editJobClicked(jobId) {
            $.ajaxCall('");

            
            #line 42 "..\..\Views\PendingJob\JobList.cshtml"
                  Write(Url.PA7Action("DriverScript", "PendingJobActions"));

            
            #line default
            #line hidden
WriteLiteral("', { jobId: jobId }, { parseJSON: true, onSuccess: processEditMenuResponse });\r\n     " +
"   }\r\n\r\n        function reshowJobListPopup(jobId) {\r\n            // call REFRESH G" +
"RID FIRST !!!\r\n            reloadGrid();\r\n            editJobClicked(jobId);\r\n      " +
"  }\r\n\r\n        function reloadGrid() {\r\n            var reloadSmartPendingJobGrid =" +
" $(\"#");

            
            #line 55 "..\..\Views\PendingJob\JobList.cshtml"
                              Write(ViewData["uiRichText.GridName"]);

            
            #line default
            #line hidden
WriteLiteral("\").data(\"reload\");\r\n            if (reloadSmartPendingJobGrid && typeof reload" +
"SmartPendingJobGrid === \"function\") {\r\n                reloadSmartPendingJobGrid();\r\n    " +
"        }\r\n        }\r\n    </script>\r\n\r\n");

WriteLiteral("\r\n                ");

            
            #line 65 "..\..\Views\PendingJob\JobList.cshtml"
           Write(Html.PA7Widget("JobList", "GridBase", "PopupEdit", this, x => x.version));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n</div>\r\n\r\n");

DefineSection("deviceMode", () => {

WriteLiteral("\r\n    ");

            
            #line 69 "..\..\Views\PendingJob\JobList.cshtml"
ViewData["deviceModeGridPhone_ItemJobAccount"] = (Func<dynamic, object>)(item => new System.Web.WebPages.HelperResult(__razor_template_writer => {

WriteLiteralTo(__razor_template_writer, "<span style=\"text-transform:uppercase\">");

WriteTo(__razor_template_writer, item.JobAccount + " - " + item.JobName);

WriteLiteralTo(__razor_template_writer, "</span>");

}));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("    ");

            
            #line 70 "..\..\Views\PendingJob\JobList.cshtml"
ViewData["deviceModeGridPhone_ItemCCUser"] = (Func<dynamic, object>)(item => new System.Web.WebPages.HelperResult(__razor_template_writer => {

WriteLiteralTo(__razor_template_writer, "<span>");

WriteTo(__razor_template_writer, item.CCName + " - " + item.Login);

WriteLiteralTo(__razor_template_writer, "</span>");

}));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

WriteLiteral("    ");

ViewData["deviceModeGridPhone_ItemButtons"] = (Func<PendingJobListItem, object>)(item => new System.Web.WebPages.HelperResult(__razor_template_writer => {

WriteLiteralTo(__razor_template_writer, "<br />\r\n    <div class=\"pa7-button-table\">\r\n        <table>\r\n            <tr" +
">\r\n                <td>\r\n                    <a class=\"t-button t-state-pa7\" href=\"#\" on" +
"click=\"editJobClicked(\'");

            
            #line 75 "..\..\Views\PendingJob\JobList.cshtml"
                                 WriteTo(__razor_template_writer, item.Id);

            
            #line default
            #line hidden
WriteLiteralTo(__razor_template_writer, "\');\"><i class=\"fa fa-chevron-circle-down\"></i>");

            
            #line 75 "..\..\Views\PendingJob\JobList.cshtml"
                                                                          WriteTo(__razor_template_writer, Txt("UI.Site.MENU.OPTIONS"));

            
            #line default
            #line hidden
WriteLiteralTo(__razor_template_writer, "</a>\r\n                </td>\r\n                <td>");

            
            #line 77 "..\..\Views\PendingJob\JobList.cshtml"
               WriteTo(__razor_template_writer, Html.RowCheckBox(item));

            
            #line default
            #line hidden
WriteLiteralTo(__razor_template_writer, "</td>\r\n            </tr>\r\n        </table>\r\n    </div>");

}));

WriteLiteral("\r\n");

});

        }
        #pragma warning restore 1591
    }
}
#pragma warning restore 1591
