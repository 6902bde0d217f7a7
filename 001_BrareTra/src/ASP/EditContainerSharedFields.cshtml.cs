namespace ASP
{
    using System;
    using System.Web;
    using System.Web.Security;
    using BrareTra.RALNOTEC.Web.ViewModels.CannedReport;
    using System.Web.UI;
    
    #line 1 "..\..\Views\CannedReport\EditContainerSharedFields.cshtml"
    using System.Web.UI.HtmlControls;
    
    #line default
    #line hidden
    using System.Web.UI.WebControls;
    using System.Web.WebPages;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/CannedReport/EditContainerSharedFields.cshtml")]
    public class _Views_CannedReport_EditContainerSharedFields_cshtml : System.Web.Mvc.WebViewPage<BrareTra.RALNOTEC.Web.ViewModels.CannedReport.EditContainerViewModel>
    {
        static _Views_CannedReport_EditContainerSharedFields_cshtml()
        {
        }
        public _Views_CannedReport_EditContainerSharedFields_cshtml()
        {
        }
        public override void Execute()
        {
            
            #line 1 "..\..\Views\CannedReport\EditContainerSharedFields.cshtml"
            Write(Html.ValidationSummary(true));

#line default
#line hidden
WriteLiteral(@"
<input type=""hidden"" name=""ReportFriendlyName"" id=""ReportFriendlyName"" value=""");


            
            #line 2 "..\..\Views\CannedReport\EditContainerSharedFields.cshtml"
                                                                            Write(Model.ReportFriendlyName);

#line default
#line hidden
WriteLiteral("\" />\r\n<input type=\"hidden\" name=\"ContainerId\" id=\"ContainerId\" value=\"");


            
            #line 3 "..\..\Views\CannedReport\EditContainerSharedFields.cshtml"
                                                                Write(Model.ContainerId);

#line default
#line hidden
WriteLiteral("\" />\r\n\r\n<div class=\"region2 firstSync\">\r\n");


            
            #line 6 "..\..\Views\CannedReport\EditContainerSharedFields.cshtml"
       Write(Html.Partial("_EditReportSearchParameters", Model.SearchParameters));

            
            #line default
            #line hidden
WriteLiteral("\r\n");


WriteLiteral("\r\n<div class=\"region2 secondSync\">\r\n    <div class=\"region\">\r\n        <div cla" +
"ss =\"ins\">\r\n            <div class=\"\">\r\n                <table class=\"grid t" +
"able-add\" id=\"scheduled-reports-panel\">\r\n                    <thead>\r\n        " +
"                <tr>\r\n                            <th width =\"20\">Day</th>\r\n  " +
"                          <th>Date Time</th>\r\n                            <t" +
"h>Date Range</th>\r\n                            <th>Output</th>\r\n             " +
"               <th>E-Mail</th>\r\n                            <th>Print</th>\r\n " +
"                           <th>Schedule</th>\r\n");


WriteLiteral(@"                            <th class=""hide-if-add-mode"">Remove</th>
                            <th></th>
                        </tr>
                    </thead>
                    <tbody>
                    </tbody>
                    <tfoot>
                        <tr class=""row-add"">
                            <td>
                                ");


            
            #line 39 "..\..\Views\CannedReport\EditContainerSharedFields.cshtml"
                           Write(Html.DropDownListFor(m => m.DefaultDay,
                                    new SelectList(Model.AvailableDays, "Value", "Text"), new { id = "day" }));

            
            #line default
            #line hidden
WriteLiteral("\r\n                            </td>\r\n                            <td>\r\n          " +
"                      ");


            
            #line 42 "..\..\Views\CannedReport\EditContainerSharedFields.cshtml"
                           Write(Html.EditorFor(m => m.DefaultStartDateTime, new { @class = "tip", id = "start-date-time" }));

            
            #line default
            #line hidden
WriteLiteral(@"
                            </td>
                            <td>
                                <label>Date Range<span class=""required tip"" title=""Example of some little tip"">*</span></label>
                                ");


            
            #line 45 "..\..\Views\CannedReport\EditContainerSharedFields.cshtml"
                           Write(Html.DropDownListFor(m => m.DefaultDateRange,
                                    new SelectList(Model.AvailableDateRanges, "Value", "Text"), new { id = "date-range" }));

            
            #line default
            #line hidden
WriteLiteral("\r\n                            </td>\r\n                            <td>\r\n          " +
"                      ");


            
            #line 48 "..\..\Views\CannedReport\EditContainerSharedFields.cshtml"
                           Write(Html.DropDownListFor(m => m.DefaultOutputFormat,
                                    new SelectList(Model.AvailableFileTypes, "Value", "Text"), new { id = "outfmt" }));

            
            #line default
            #line hidden
WriteLiteral("\r\n                            </td>     \r\n                            <td>\r\n       " +
"                         ");


            
            #line 51 "..\..\Views\CannedReport\EditContainerSharedFields.cshtml"
                           Write(Html.EditorFor(m => m.DefaultDistributionEmail, new { @class = "tip", id = "email" }));

            
            #line default
            #line hidden
WriteLiteral("\r\n                            </td>\r\n                            <td>\r\n     " +
"                           ");


            
            #line 53 "..\..\Views\CannedReport\EditContainerSharedFields.cshtml"
                           Write(Html.DropDownListFor(m => m.DefaultPrinterId,
                                    new SelectList(Model.AvailableDistributionPrinters, "Value", "Text"), new { id = "prt" }));

            
            #line default
            #line hidden
WriteLiteral("\r\n                            </td>\r\n                            <td>\r\n       " +
"                         ");


            
            #line 55 "..\..\Views\CannedReport\EditContainerSharedFields.cshtml"
                           Write(Html.DropDownListFor(m => m.DefaultService,
                                    new SelectList(Model.AvailableServices, "Value", "Text"), new { id = "svc" }));

            
            #line default
            #line hidden
WriteLiteral("\r\n                            </td>\r\n                            <td>\r\n       " +
"                         ");


            
            #line 57 "..\..\Views\CannedReport\EditContainerSharedFields.cshtml"
                           Write(Html.EditorFor(m => m.DefaultScheduledTime, new { @class = "tip", id = "time" }));

            
            #line default
            #line hidden
WriteLiteral(@"
                            </td>
                            <td class=""hide-if-add-mode"">
                                &nbsp;
                            </td>
                            <td>
                                <button class=""default icon"" id=""add-scheduled-report"">
                                    <span class=""add"">Action Button</span></button>
                            </td>
                        </tr>
                    </tfoot>
                </table>
                <div class=""frame e2"">
");


WriteLiteral(@"                    <table width=""200"" class=""grid table-add"" id=""eligibility-panel"">
                        <thead>
                            <tr>
                                <th colspan=""10"">
                                    Who can execute this report
                                </th>
                            </tr>
                            <tr>
");


            
            #line 100 "..\..\Views\CannedReport\EditContainerSharedFields.cshtml"
                                 if (Model.AvailableEligiblePrinterGroups.Count > 1)
                                {
                                    

            
            #line default
            #line hidden
WriteLiteral("                                    <th class=\"filter eligiblePrinterGroup\">Print" +
"er Group</th>\r\n");


            
            #line 103 "..\..\Views\CannedReport\EditContainerSharedFields.cshtml"
                                }

            
            #line default
            #line hidden
WriteLiteral("                                <th class=\"filter eligiblePrinter\">Printer</th>\r" +
"\n                                <th class=\"filter eligibleUser\">User</th>\r\n" +
"                                <th class=\"filter eligibleWorkstation\">Workst" +
"ation</th>\r\n                            </tr>\r\n                        </thead>\r" +
"\n                        <tbody>\r\n                        </tbody>\r\n        " +
"            </table>\r\n                </div>\r\n\r\n            </div>\r\n      " +
"  </div>\r\n    </div>\r\n</div>");


        }
    }
}
#pragma warning restore 1591
