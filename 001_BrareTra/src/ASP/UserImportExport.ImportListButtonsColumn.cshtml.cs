#pragma warning disable 1591

namespace ASP
{
    using System;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using System.Web.WebPages.Html;
    using Telerik.Web.Mvc.Infrastructure;
    using RazorGenerator.Mvc;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using Newtonsoft.Json;
    using BrareTra;
    using BrareTra.Extensions;
    using BrareTra.Utilities;
    using BrareTra.Web.UI.Controllers;
    using Ninject.Extensions.ContextPreservation;
    using BrareTra.RALNOTEC.ImportExport;
    using BrareTra.RALNOTEC.Web.App_GlobalResources;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/UserImportExport/ImportListButtonsColumn.cshtml")]
    public partial class _Views_UserImportExport_ImportListButtonsColumn_cshtml : System.Web.Mvc.WebViewPage<BrareTra.RALNOTEC.Web.ViewModels.UserImportExport.ListImportViewModel>
    {
        #line hidden

        public _Views_UserImportExport_ImportListButtonsColumn_cshtml()
        {
        }
        public override void Execute()
        {

WriteLiteral("\r\n");

            
            #line 3 "..\..\Areas\tpa7-us.wt-portal.braretra.biz\Views\UserImportExport\ImportListButtonsColumn.cshtml"
 if (Model.Status == BrareTra.RALNOTEC.Models.PATaskState.Done)
{

            
            #line default
            #line hidden

WriteLiteral("    <input");

WriteLiteral(" type=\"button\"");

WriteLiteral(" id=\"quickimportbutton-");

            
            #line 5 "..\..\Areas\tpa7-us.wt-portal.braretra.biz\Views\UserImportExport\ImportListButtonsColumn.cshtml"
                                                       Write(Model.CustomFieldImportId);

            
            #line default
            #line hidden

WriteLiteral("\"");

WriteLiteral(" data-target=\"#reportDIV\"");

WriteLiteral(" data-template=\"UserImportLogReport\"");

WriteLiteral(" class=\"button medium secondary\"");

WriteLiteral(" value=\"");

            
            #line 5 "..\..\Areas\tpa7-us.wt-portal.braretra.biz\Views\UserImportExport\ImportListButtonsColumn.cshtml"
                                                                                                                                              Write(Resources.Strings.ResourceManager.GetString("LastImportLog"));

            
            #line default
            #line hidden

WriteLiteral("\"");

WriteLiteral(" />\r\n");

            
            #line 6 "..\..\Areas\tpa7-us.wt-portal.braretra.biz\Views\UserImportExport\ImportListButtonsColumn.cshtml"
}

            
            #line default
            #line hidden

WriteLiteral("\r\n");

            
            #line 8 "..\..\Areas\tpa7-us.wt-portal.braretra.biz\Views\UserImportExport\ImportListButtonsColumn.cshtml"
if (Model.Status != BrareTra.RALNOTEC.Models.PATaskState.InProgress)
{
    switch (Model.ImportExportType)
    {
        case PAImportSourceType.WAFactoryDomain:
            {

            
            #line default
            #line hidden

WriteLiteral("                <input");

WriteLiteral(" type=\"button\"");

WriteLiteral(" id=\"quickimportbutton-");

            
            #line 13 "..\..\Areas\tpa7-us.wt-portal.braretra.biz\Views\UserImportExport\ImportListButtonsColumn.cshtml"
                                                           Write(Model.CustomFieldImportId);

            
            #line default
            #line hidden

WriteLiteral("\"");

WriteLiteral(" data-href=\"");

            
            #line 13 "..\..\Areas\tpa7-us.wt-portal.braretra.biz\Views\UserImportExport\ImportListButtonsColumn.cshtml"
                                                                                      Write(Url.Action("QuickImport", "UserImportExport", new { Area = "ims.wt-portal.braretra.biz", importId = Model.CustomFieldImportId }));

            
            #line default
            #line hidden

WriteLiteral("\"");

WriteLiteral(" class=\"button secondary small\"");

WriteLiteral(" value=\"");

            
            #line 13 "..\..\Areas\tpa7-us.wt-portal.braretra.biz\Views\UserImportExport\ImportListButtonsColumn.cshtml"
                                                                                                                                              Write(BrareTra.RALNOTEC.Resources.ResourceManager.GetString("ImportBtn"));

            
            #line default
            #line hidden

WriteLiteral("\"");

WriteLiteral(" />");

WriteLiteral("\r\n                \r\n");

            
            #line 15 "..\..\Areas\tpa7-us.wt-portal.braretra.biz\Views\UserImportExport\ImportListButtonsColumn.cshtml"
            }
            break;
        default:
            {

            
            #line default
            #line hidden

WriteLiteral("                <input");

WriteLiteral(" type=\"button\"");

WriteLiteral(" id=\"quickimportbutton-");

            
            #line 17 "..\..\Areas\tpa7-us.wt-portal.braretra.biz\Views\UserImportExport\ImportListButtonsColumn.cshtml"
                                                           Write(Model.CustomFieldImportId);

            
            #line default
            #line hidden

WriteLiteral("\"");

WriteLiteral(" data-href=\"");

            
            #line 17 "..\..\Areas\tpa7-us.wt-portal.braretra.biz\Views\UserImportExport\ImportListButtonsColumn.cshtml"
                                                                                      Write(Url.Action("QuickImport", "UserImportExport", new { Area = "LDAP.Base", importId = Model.CustomFieldImportId }));

            
            #line default
            #line hidden

WriteLiteral("\"");

WriteLiteral(" class=\"button secondary small\"");

WriteLiteral(" value=\"");

            
            #line 17 "..\..\Areas\tpa7-us.wt-portal.braretra.biz\Views\UserImportExport\ImportListButtonsColumn.cshtml"
                                                                                                                                              Write(BrareTra.RALNOTEC.Resources.ResourceManager.GetString("ImportBtn"));

            
            #line default
            #line hidden

WriteLiteral("\"");

WriteLiteral(" />");

WriteLiteral("\r\n");

            
            #line 18 "..\..\Areas\tpa7-us.wt-portal.braretra.biz\Views\UserImportExport\ImportListButtonsColumn.cshtml"
            }
            break;
    }
}

            
            #line default
            #line hidden

WriteLiteral("\r\n");

        }
        #pragma warning restore 1591
    }
}
#pragma warning restore 1591
