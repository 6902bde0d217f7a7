namespace ASP
{
    using System;
    using System.Linq;
    using System.Web;
    using System.Web.Security;
    using BrareTra.RALNOTEC.Web.ViewModels.CannedReport;
    using System.Web.UI;
    
    #line 1 "..\..\Views\CannedReport\EditSimpleContainer.cshtml"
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
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/CannedReport/EditSimpleContainer.cshtml")]
    public class _Views_CannedReport_EditSimpleContainer_cshtml : System.Web.Mvc.WebViewPage<BrareTra.RALNOTEC.Web.ViewModels.CannedReport.EditSimpleContainerViewModel>
    {
        static _Views_CannedReport_EditSimpleContainer_cshtml()
        {
        }
        public _Views_CannedReport_EditSimpleContainer_cshtml()
        {
        }
        public override void Execute()
        {
            
            #line 3 "..\..\Views\CannedReport\EditSimpleContainer.cshtml"
  
    ViewBag.Title = "Edit Single Report Catalog";

    Layout = "~/Views/Shared/_Layout.cshtml";
	var user = (IUserOptions)Session[RuntimeSessionKey.User];
    Html.RenderPartial("BreadCrumbs", Model.breadCrumbsViewModel);


            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");


WriteLiteral("\r\n<div class=\"page catalog2\">\r\n    <div class=\"box\">\r\n        <h1>Single Report Catalo" +
"g</h1>\r\n");


            
            #line 16 "..\..\Views\CannedReport\EditSimpleContainer.cshtml"
         using (Html.BeginForm("EditSimpleContainer", "CannedReport", FormMethod.Post, new { id = "editContainerForm", @class = "usual" }))
        {
            

            
            #line default
            #line hidden
            
            #line 18 "..\..\Views\CannedReport\EditSimpleContainer.cshtml"
       Write(Html.AntiForgeryToken());

            
            #line default
            #line hidden
WriteLiteral("\r\n            <h3>Shared Settings</h3>\r\n            ");


            
            #line 20 "..\..\Views\CannedReport\EditSimpleContainer.cshtml"
       Write(Html.Partial("_EditContainerSharedFields", new EditContainerViewModel()
             {
                 ReportFriendlyName = Model.ReportFriendlyName,
                 ContainerId = Model.ContainerId,
                 SearchParameters = Model.SearchParameters,
                 SelectedEligiblePrinterIds = user.IsWebUserPrinterSpecific
                            ? Model.AvailableEligiblePrinters.Select(x => x.Value).ToList()
                            : Model.SelectedEligiblePrinterIds,
                 SelectedEligibleUserIds = user.IsWebUserUserSpecific
                            ? Model.AvailableEligibleUsers.Select(x => x.Value).ToList()
                            : Model.SelectedEligibleUserIds,
                 SelectedEligibleWorkstationIds = user.IsWebUserWorkstationSpecific
                            ? Model.AvailableEligibleWorkstations.Select(x => x.Value).ToList()
                            : Model.SelectedEligibleWorkstationIds,
                 SelectedEligiblePrinterGroupIds = Model.SelectedEligiblePrinterGroupIds,
                 AvailableEligiblePrinters = Model.AvailableEligiblePrinters,
                 AvailableEligibleUsers = Model.AvailableEligibleUsers,
                 AvailableEligibleWorkstations = Model.AvailableEligibleWorkstations,
                 AvailableEligiblePrinterGroups = Model.AvailableEligiblePrinterGroups,
                 DateFrom = Model.DateFrom,
                 DateTo = Model.DateTo,
                 
                 DefaultOutputFormat = Model.DefaultOutputFormat,
                 DefaultGroupingLevel = Model.DefaultGroupingLevel,
                 DefaultService = Model.DefaultService
             }));

            
            #line default
            #line hidden
WriteLiteral(@"

            <br />     
            <table class=""grid table-add"" id=""scheduled-reports-panel"">
                <thead>
                    <tr>
                        <th>Report you want to execute - </th>
                    </tr>
                </thead>
                <tbody>
                    <tr>
                        <td class=""param"">");


            
            #line 52 "..\..\Views\CannedReport\EditSimpleContainer.cshtml"
                                    Write(Html.DropDownList("templateId", Model.AvailableSubReportTemplates));

            
            #line default
            #line hidden
WriteLiteral("</td>\r\n                    </tr>\r\n                </tbody>\r\n            </tabl" +
"e>\r\n                                        \r\n                    <div class=\"" +
"Xregion\">\r\n                        <button class=\"btn\" type=\"submit\">Save Repo" +
"rt Catalog</button>\r\n                    </div>\r\n");


            
            #line 57 "..\..\Views\CannedReport\EditSimpleContainer.cshtml"
        }

            
            #line default
            #line hidden
WriteLiteral("\r\n    </div>\r\n</div>\r\n\r\n");


DefineSection("scripts", () =>
{
#line 62 "..\..\Views\CannedReport\EditSimpleContainer.cshtml"
                              Write(Scripts.Render("~/bundles/report-add"));

#line default
#line hidden
#line 62 "..\..\Views\CannedReport\EditSimpleContainer.cshtml"
                                                                        Write(Styles.Render("~/bundles/report-add-css"));

#line default
#line hidden
});

            
            #line default
            #line hidden
WriteLiteral("    \r\n\r\n");


        }
    }
}
#pragma warning restore 1591
