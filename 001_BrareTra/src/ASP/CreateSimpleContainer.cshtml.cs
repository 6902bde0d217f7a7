namespace ASP
{
    using System;
    using System.Linq;
    using System.Web;
    using System.Web.Security;
    using BrareTra.RALNOTEC.Web.ViewModels.CannedReport;
    using System.Web.UI;
    
    #line 1 "..\..\Views\CannedReport\CreateSimpleContainer.cshtml"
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
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/CannedReport/CreateSimpleContainer.cshtml")]
    public class _Views_CannedReport_CreateSimpleContainer_cshtml : System.Web.Mvc.WebViewPage<BrareTra.RALNOTEC.Web.ViewModels.CannedReport.CreateSimpleContainerViewModel>
    {
        static _Views_CannedReport_CreateSimpleContainer_cshtml()
        {
        }
        public _Views_CannedReport_CreateSimpleContainer_cshtml()
        {
        }
        public override void Execute()
        {
            
            #line 3 "..\..\Views\CannedReport\CreateSimpleContainer.cshtml"
  
    ViewBag.Title = "Create Single Report Catalog";

    Layout = "~/Views/Shared/_Layout.cshtml";
    Html.RenderPartial("BreadCrumbs", Model.breadCrumbsViewModel);
	var user = (IUserOptions)Session[RuntimeSessionKey.User];

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");


WriteLiteral("\r\n<div class=\"page catalog2\">\r\n    <div class=\"box\">\r\n        <h1>Single" +
" Report Catalog</h1>\r\n");


            
            #line 17 "..\..\Views\CannedReport\CreateSimpleContainer.cshtml"
         using (Html.BeginForm("CreateSimpleContainer", "CannedReport", FormMethod.Post, new { id = "createContainerForm", @class = "usual" }))
        {
            

            
            #line default
            #line hidden
            
            #line 19 "..\..\Views\CannedReport\CreateSimpleContainer.cshtml"
       Write(Html.AntiForgeryToken());

            
            #line default
            #line hidden
WriteLiteral(@"
            <input type=""hidden"" class=""nowhere"" id=""members-ids"" name=""members-ids"" data-items=""[]"" />
            <input type=""hidden"" class=""nowhere"" id=""params-ids"" name=""params-ids"" />

  

            <h3>Shared Settings</h3>
            ");


            
            #line 28 "..\..\Views\CannedReport\CreateSimpleContainer.cshtml"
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
WriteLiteral("\r\n\r\n        <br />\r\n            <table class=\"grid table-add\" id=\"scheduled-" +
"reports-panel\">\r\n                <thead>\r\n                    <tr>\r\n         " +
"               <th>Report you want to execute - </th>\r\n                    </" +
"tr>\r\n                </thead>\r\n                <tbody>\r\n                    <" +
"tr>\r\n                        <td class=\"param\">\r\n                            " +
"");


            
            #line 59 "..\..\Views\CannedReport\CreateSimpleContainer.cshtml"
                       Write(Html.DropDownList("templateId", Model.AvailableSubReportTemplates));

            
            #line default
            #line hidden
WriteLiteral("\r\n                        </td>                \r\n                    </tr>" +
"\r\n                </tbody>\r\n            </table>\r\n");


WriteLiteral("\r\n            <div class=\"Xregion\">\r\n                     <button class=\"btn\"" +
 " type=\"submit\">Create Report Catalog</button>\r\n            </div>\r\n");


            
            #line 63 "..\..\Views\CannedReport\CreateSimpleContainer.cshtml"
        }

            
            #line default
            #line hidden
WriteLiteral("\r\n    </div>\r\n</div>\r\n\r\n");


DefineSection("scripts", () =>
{
#line 68 "..\..\Views\CannedReport\CreateSimpleContainer.cshtml"
                              Write(Scripts.Render("~/bundles/report-add"));

#line default
#line hidden
#line 68 "..\..\Views\CannedReport\CreateSimpleContainer.cshtml"
                                                                Write(Styles.Render("~/bundles/report-add-css"));

#line default
#line hidden
});

            
            #line default
            #line hidden
WriteLiteral("    \r\n");


        }
    }
}
#pragma warning restore 1591
