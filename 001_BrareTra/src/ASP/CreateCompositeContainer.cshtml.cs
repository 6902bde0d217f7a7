namespace ASP
{
    using System.Linq;
    using System.Web;
    using System.Web.Security;
    using BrareTra.RALNOTEC.Web.ViewModels.CannedReport;
    using System.Web.UI;
    
    #line 1 "..\..\Views\CannedReport\CreateCompositeContainer.cshtml"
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
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/CannedReport/CreateCompositeContainer.cshtml")]
    public class _Views_CannedReport_CreateCompositeContainer_cshtml : System.Web.Mvc.WebViewPage<BrareTra.RALNOTEC.Web.ViewModels.CannedReport.CreateCompositeContainerViewModel>
    {
        static _Views_CannedReport_CreateCompositeContainer_cshtml()
        {
        }
        public _Views_CannedReport_CreateCompositeContainer_cshtml()
        {
        }
        public override void Execute()
        {
            
            #line 3 "..\..\Views\CannedReport\CreateCompositeContainer.cshtml"
  
    ViewBag.Title = "Create Composite Report Catalog";

    Layout = "~/Views/Shared/_Layout.cshtml";
	var user = (IUserOptions)Session[RuntimeSessionKey.User];
    Html.RenderPartial("BreadCrumbs", Model.breadCrumbsViewModel);


            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");


WriteLiteral("\r\n<div class=\"page catalog2\">\r\n    <div class=\"box\">\r\n        <h1>Composi" +
"te Report Catalog</h1>\r\n");


            
            #line 24 "..\..\Views\CannedReport\CreateCompositeContainer.cshtml"
         using (Html.BeginForm("CreateCompositeContainer", "CannedReport", FormMethod.Post, new { id = "createContainerForm", @class = "usual" }))
        {
            
            #line default
            #line hidden
WriteLiteral(@"            <input type=""hidden"" class=""nowhere"" id=""members-ids"" name=""members-ids"" data-items=""[]"" />
            <input type=""hidden"" class=""nowhere"" id=""params-ids"" name=""params-ids"" />
");


            
            #line 27 "..\..\Views\CannedReport\CreateCompositeContainer.cshtml"

            
            #line default
            #line hidden
            
            #line 27 "..\..\Views\CannedReport\CreateCompositeContainer.cshtml"
       Write(Html.AntiForgeryToken());

            
            #line default
            #line hidden
WriteLiteral("\r\n            <h3>Shared Settings</h3>\r\n            ");


            
            #line 29 "..\..\Views\CannedReport\CreateCompositeContainer.cshtml"
       Write(Html.Partial("_EditContainerSharedFields", new EditContainerViewModel()
             {
                 ContainerId = Model.ContainerId,
                 ReportFriendlyName = Model.ReportFriendlyName,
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
                        <th>Catalog</th>
                        <th>Parameters</th>
                        <th>Reports</th>
");


WriteLiteral("                    </tr>\r\n                </thead>\r\n                <tbody>\r\n" +
"                </tbody>\r\n            </table>\r\n");


            
            #line 67 "..\..\Views\CannedReport\CreateCompositeContainer.cshtml"
            
            
            #line default
            #line hidden
WriteLiteral("            <div class=\"Xregion\">\r\n                     <button class=\"btn\"" +
" type=\"submit\">Create Report Catalog</button>\r\n            </div>\r\n");


            
            #line 69 "..\..\Views\CannedReport\CreateCompositeContainer.cshtml"
        }

            
            #line default
            #line hidden
WriteLiteral("    </div>\r\n</div>\r\n\r\n");


            
            #line 73 "..\..\Views\CannedReport\CreateCompositeContainer.cshtml"
Write(Html.Partial("_SearchParameters", new SearchParametersViewModel() { AvailableGroupingLevels = Model.AvailableGroupingLevels, AvailableServices = Model.AvailableServices }));

            
            #line default
            #line hidden
WriteLiteral(@"
<script id=""scheduled-report-template"" type=""text/x-handlebars-template"">
    {{> analysisReportRow}}
</script>

<script id=""scheduled-report-add-template"" type=""text/x-handlebars-template"">
    <select name=""templateId"">
		");


            
            #line 79 "..\..\Views\CannedReport\CreateCompositeContainer.cshtml"
   Write(Html.Raw(string.Join(string.Empty, Model.AvailableSubReportTemplates.OrderBy(x => x.Text).Select(x => string.Format("<option value=\"{0}\">{1}</option>", HttpUtility.HtmlEncode(x.Value), HttpUtility.HtmlEncode(x.Text))))));

            
            #line default
            #line hidden
WriteLiteral("\r\n    </select>\r\n</script>\r\n\r\n\r\n");


            
            #line 83 "..\..\Views\CannedReport\CreateCompositeContainer.cshtml"
DefineSection("scripts", () =>
{
                            Write(Scripts.Render("~/bundles/report-add"));
                            Write(Styles.Render("~/bundles/report-add-css"));
});

            
            #line default
            #line hidden
WriteLiteral("    \r\n");


        }
    }
}
#pragma warning restore 1591
