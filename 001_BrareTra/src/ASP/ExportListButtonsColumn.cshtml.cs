#pragma warning disable 1591

namespace ASP
{
    #line hidden

    using System.Dynamic;
    using System.EnterpriseServices;
    using System.Runtime.CompilerServices;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.HtmlControls;
    using System.Web.Http;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using Microsoft.AspNet.Identity.Owin;
    using Microsoft.Owin.Security;
    using BrareTra.RALNOTEC.ImportExport;
    using BrareTra.RALNOTEC.Models;
    using BrareTra.RALNOTEC.Web;
#if VIEW_IMPORTS_OTHER_VERSION
    using BrareTra.RALNOTEC.Web.Models;
#endif
    using BrareTra.RALNOTEC.Web.ViewModels.CustomFieldDataImport;
    using BrareTra.RALNOTEC.Web.ViewModels.CustomFieldImportExport;
    using BrareTra.RALNOTEC.Web.ViewModels.FleetMapping;
    
    #line 1 "..\..\Views\CustomFieldImportExport\ExportListButtonsColumn.cshtml"
    using Resources;
    
    #line default
    #line hidden
    using YAF.Controls;
    using YAF.Types;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/CustomFieldImportExport/ExportListButtonsColumn.cshtml")]
    public class _Views_CustomFieldImportExport_ExportListButtonsColumn_cshtml : System.Web.Mvc.WebViewPage<BrareTra.RALNOTEC.Web.ViewModels.CustomFieldImportExport.ExportListItemViewModel>
    {
        public _Views_CustomFieldImportExport_ExportListButtonsColumn_cshtml()
        {
        }
        public override void Execute()
        {
            
            #line 2 "..\..\Views\CustomFieldImportExport\ExportListButtonsColumn.cshtml"
WriteLiteral("<span");

WriteLiteral(" class=\"tasks-has-commands\"");

WriteLiteral(">\r\n");

WriteLiteral("    ");


#line 4 "..\..\Views\CustomFieldImportExport\ExportListButtonsColumn.cshtml"
Write(Html.ActionLink(Resources.CustomFieldExport.Download, "Download", "CustomFieldImportExport", new { id = Model.Id }, new { @class = "popup64" }));

            
            #line default
            #line hidden
WriteLiteral("\r\n</span>\r\n");

        }
    }
}
#pragma warning restore 1591
