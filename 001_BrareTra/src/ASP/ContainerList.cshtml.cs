#pragma warning disable 1591

namespace ASP
{
    using Ninject.Web;
    
    #line hidden
    using System.Collections.Generic;
    using System.Data.SqlClient;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using BrareTra.RALNOTEC.Web.ViewModels.CannedReport;
    using BrareTra.Web.Infrastructure;
    
    #line default
    #line hidden
    using System.Web.UI.WebControls;
    using BrareTra.Web.Resources;
    using System.Web.WebPages.Html;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/CannedReport/ContainerList.cshtml")]
    public class _Views_CannedReport_ContainerList_cshtml : System.Web.Mvc.WebViewPage<BrareTra.Web.Infrastructure.PA7WebGridPage>
    {
        public _Views_CannedReport_ContainerList_cshtml()
        {
        }
        public override void Execute()
        {
WriteLiteral("\r\n");


DefineSection("head", delegate() {
WriteLiteral("\r\n    ");


    
    #line 5 "..\..\Views\CannedReport\ContainerList.cshtml"
Write(RenderPage("~/Views/Shared/LessJqueryHeader.cshtml"));

    
    #line default
    #line hidden
WriteLiteral(" \r\n");

            });

WriteLiteral("\r\n");


DefineSection("LowerBody", delegate() {
WriteLiteral("\r\n        <script>\r\n\r\n            function ShowReportTemplateList(andThenCallback) {\r\n                if($(\'td.reportType.noBubble\').width() == 1) {\r\n                \r\n                    $(\'td.reportType.noBubble\').on(\'webkitTransitionEnd transitionend msTransitionEnd oTransitionEnd\',function(){\r\n                        if(andThenCallback) {\r\n                            andThenCallback();\r\n                        } else {\r\n                            $(\'div#ReportTemplates\').show();\r\n                        }\r\n                    });\r\n                    \r\n\r\n                    $(\'td.reportType .innerBubble\').css(\'display\',\'block\');\r\n                    //Chnage the width of the inner buble to get it to move down\r\n                    $(\'td.reportType .innerBubble\').width(0);\r\n                    //Change the width of the outer buble to get it to stretch.\r\n                    $(\'td.reportType.noBubble\').width(840);\r\n        \r\n                    //$(\'div#ReportTemplates\').show();\r\n                }\r\n            };\r\n\r\n            function HideReportTemplateList() {\r\n                if($(\'td.reportType.noBubble\').width() > 1) {\r\n                \r\n                    $(\'td.reportType.noBubble\').on(\'webkitTransitionEnd transitionend msTransitionEnd oTransitionEnd\',function(){\r\n                                           $(\'td.reportType .innerBubble\').css(\'display\',\'none\');\r\n                    });\r\n                    \r\n\r\n                    $(\'div#ReportTemplates\').hide();\r\n                    \r\n                    $(\'td.reportType .innerBubble\').width(\'100%\');\r\n                    $(\'td.reportType.noBubble\').width(1);\r\n\r\n\r\n        \r\n                    \r\n                }\r\n            };\r\n\r\n\r\n\r\n            function CannedReport_Switch(reportTypeID,templateName,assemblyName,templateGUID,timeSlice)   {\r\n        \r\n                $(\'input#reportTypeID\').val(reportTypeID);\r\n                ForceOptionsOpen();\r\n\r\n                var currentLoadStatus = $(\'div.reportOptionsLoaded\').attr(\'key\');\r\n\r\n                if(currentLoadStatus == \"1\") {\r\n                    ShowReportTemplateList();\r\n                    //Hide the current report control\r\n                    $(\'#_pa7-content div.reportControl\').hide();\r\n\r\n\r\n                    gPA.displayModalDialog(\'Please Wait\',\'Please do not click anything until the next set of options has been loaded.\',false);\r\n                    $(\'div.reportControl_\'+templateName).show();\r\n                    gPA.cancelModalDialog();\r\n\r\n                    CannedReport_SetPickedReport($(\'div.reportControl_\'+templateName));\r\n                    $(\'div.reportOptionsLoaded\').attr(\'key\',\'0\');\r\n\r\n\r\n\r\n                } else {\r\n                    gPA.displayModalDialog(\'Please Wait\',\'Please do not click anything until the next set of options has been loaded.\',false);\r\n                    //Reload the settings and assembly.\r\n                    $.ajax({\r\n                        url:\'");


            
            #line default
            #line hidden
            
            #line 66 "..\..\Views\CannedReport\ContainerList.cshtml"
                 Write(new System.Web.WebPages.HelperResult(__razor_template_writer => {

WriteLiteralTo(__razor_template_writer, "someaction");

}));

            
            #line default
            #line hidden
WriteLiteral("\',\r\n                        method:\'POST\',\r\n                        async:false,\r\n                        data:{reportTypeID: $(\'input#reportTypeID\').val() }\r\n                    })\r\n                    .done(function(data){\r\n\r\n                    });\r\n                    gPA.cancelModalDialog();\r\n                }\r\n\r\n            }\r\n\r\n            window.gCR.ShowReportTemplateList = ShowReportTemplateList;\r\n            window.gCR.HideReportTemplateList = HideReportTemplateList;\r\n            window.gCR.CannedReport_Switch = CannedReport_Switch;\r\n\r\n        </script>\r\n");

});

WriteLiteral("\r\n");


DefineSection("RightBody", delegate() {

WriteLiteral("\r\n    <div class=\"content-queue-container\">\r\n        <div id=\"content-side\" class=\"GridSideSearch\">\r\n            <span id=\"content-queue-clear-filter\" style=\"display:none\" class=\"PASpaceAfter\">Filtered: <span id=\"content-queue-clear-filter-criteria\">4</span> <a class=\"boldLink\" href=\"#\" onclick=\"gCR.clearContentQueuePrimarySearch();return false;\">Show all</a></span>\r\n            <a id=\"content-grid-clear-filter\" href=\"#\" class=\"pa-SideSearchClearButton\" style=\"display:none\" title=\"Clear all filters.\"></a>\r\n\r\n            <h2><span class=\"footerSourceFilter\"></span>&nbsp;</h2>\r\n            <form onsubmit=\"return false\" id=\"CannedReportSearchForm\">\r\n                ");


WriteLiteral("\r\n                ");


 
                    var containerList = new[]
                    {
                        (IEnumerable<BrareTra.RALNOTEC.Web.ViewModels.CannedReport.ContainerListItemViewModel>) ViewBag.selectedContainer,
                        (IEnumerable<BrareTra.RALNOTEC.Web.ViewModels.CannedReport.ContainerListItemViewModel>) ViewBag.selectedService,
                        (IEnumerable<BrareTra.RALNOTEC.Web.ViewModels.CannedReport.ContainerListItemViewModel>) ViewBag.selectedUser,
                        (IEnumerable<BrareTra.RALNOTEC.Web.ViewModels.CannedReport.ContainerListItemViewModel>) ViewBag.selectedResource
                    };

                
                
                #line default
                #line hidden
WriteLiteral("\r\n            ");


WriteLiteral("\r\n            ");


            
            #line 26 "..\..\Views\CannedReport\ContainerList.cshtml"
 foreach (var selectedContainerList in containerList) {
                
            
            #line default
            #line hidden
            
            #line 27 "..\..\Views\CannedReport\ContainerList.cshtml"
          foreach (var container in selectedContainerList)
                {

            
            #line default
            #line hidden
WriteLiteral("                    <div class=\"pa7-js-related SelectedContainersList underline displayNone\" id=\"selected");


            
            #line 29 "..\..\Views\CannedReport\ContainerList.cshtml"
                                                                                      Write(container.Name);

            
            #line default
            #line hidden
WriteLiteral("\">\r\n                       ");


WriteLiteral("\r\n                            <input id=\"selected");


            
            #line 31 "..\..\Views\CannedReport\ContainerList.cshtml"
                                 Write(container.Name);

            
            #line default
            #line hidden
WriteLiteral("\" value=\"");


            
            #line 31 "..\..\Views\CannedReport\ContainerList.cshtml"
                                               Write(container.IdValue);

            
            #line default
            #line hidden
WriteLiteral("\" name=\"");


            
            #line 31 "..\..\Views\CannedReport\ContainerList.cshtml"
                                                                         Write(container.Name);

            
            #line default
            #line hidden
WriteLiteral("\" type=\"checkbox\" class=\"checkChildren checkChildren");


            
            #line 31 "..\..\Views\CannedReport\ContainerList.cshtml"
                                                                                                            Write((container.ParentIdValue ?? container.IdValue) ?? null);

            
            #line default
            #line hidden
WriteLiteral("\" checked=\"checked\" />\r\n                        <span class=\"searchResultHeading\">");


            
            #line 32 "..\..\Views\CannedReport\ContainerList.cshtml"
                                                      Write(container.Name);

            
            #line default
            #line hidden
            
            #line 32 "..\..\Views\CannedReport\ContainerList.cshtml"
                                                                     Write(container.IdValue);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n                    </div>\r\n");


            
            #line 33 "..\..\Views\CannedReport\ContainerList.cshtml"
                }
            }

            
            #line default
            #line hidden
WriteLiteral("        </div>\r\n        <div id=\"CannedReports\">\r\n\r\n            ");


WriteLiteral("\r\n\r\n            <table border=\"0\" cellspacing=\"2\" cellpadding=\"6\">\r\n                <tr>\r\n                    <td colspan=\"4\" valign=\"top\">\r\n                    </td>\r\n                    <td colspan=\"2\" align=\"right\" valign=\"bottom\">\r\n                        <div style=\"font-size:24pt;font-family:ARIAL;color:#000000;display:inline;cursor:pointer;\" onclick=\"gCR.CannedReport_BackToOptions();\">&lsaquo; back</div>&nbsp;&nbsp;<div colspan=\"2\" style=\"font-size:24pt;font-family:ARIAL;color:#000000;display:inline;\">Report Options</div>\r\n                    </td>\r\n                </tr>\r\n                <tr>\r\n                    <td colspan=\"4\" valign=\"top\" style=\"background-color:#c4c4d9;\">\r\n                        <div id=\"ReportTemplates\" style=\"position:absolute;display:none;height:200px;overflow:auto;\">\r\n                            <div style=\"font-size:12pt;font-family:ARIAL;float:left;border-left:solid 2px #ffffff;width:130px;height:75px;border-bottom:solid 2px #ffffff;display:table-cell;vertical-align:middle;border-right:solid 1px #ffffff;background:#c4c4d9;\" align=\"center\">\r\n     ");


            
            #line 45 "..\..\Views\CannedReport\ContainerList.cshtml"
                      Write(Html.Partial("TemplateList", (object) ViewBag.CannedReportList));

            
            #line default
            #line hidden
WriteLiteral("                           </div>\r\n                            <div style=\"font-size:12pt;font-family:ARIAL;float:left;border-left:none;width:10px;height:75px;border-right:none;display:inline-block;vertical-align:middle;\"></div>\r\n                        </div>\r\n                    </td>\r\n                 </tr>\r\n               \r\n                ");


WriteLiteral("\r\n            </table>\r\n");


WriteLiteral("        </div>\r\n ");

});

        }
    }
}
#pragma warning restore 1591
