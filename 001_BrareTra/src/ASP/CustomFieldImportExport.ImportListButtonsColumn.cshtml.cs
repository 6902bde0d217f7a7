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
    
    #line 1 "..\..\Views\CustomFieldImportExport\ImportListButtonsColumn.cshtml"
    using Resources;
    
    #line default
    #line hidden
    using YAF.Controls;
    using YAF.Types;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/CustomFieldImportExport/ImportListButtonsColumn.cshtml")]
    public class _Views_CustomFieldImportExport_ImportListButtonsColumn_cshtml : System.Web.Mvc.WebViewPage<BrareTra.RALNOTEC.Web.ViewModels.CustomFieldImportExport.ImportListItemViewModel>
    {
        public _Views_CustomFieldImportExport_ImportListButtonsColumn_cshtml()
        {
        }
        public override void Execute()
        {
            
            #line 2 "..\..\Views\CustomFieldImportExport\ImportListButtonsColumn.cshtml"
WriteLiteral("<span");

WriteLiteral(" class=\"tasks-has-commands\"");

WriteLiteral(">\r\n");

            
            #line 3 "..\..\Views\CustomFieldImportExport\ImportListButtonsColumn.cshtml"
    
            #line default
            #line hidden
            
            #line 3 "..\..\Views\CustomFieldImportExport\ImportListButtonsColumn.cshtml"
     if (Model.PASource == PAImportSourceType.User || Model.PASource == PAImportSourceType.Device)
    {

            
            #line default
            #line hidden
WriteLiteral("        <div");

WriteLiteral(" class=\"tasks-commands-left\"");

WriteLiteral(">\r\n            ");

            
            #line 6 "..\..\Views\CustomFieldImportExport\ImportListButtonsColumn.cshtml"
       Write(Html.Raw(Html.ActionLink("&nbsp;", "Revert", "CustomFieldImportExport", new { id = Model.Id }, new { @class = "share46 os16", title = CustomFieldDataImports.Revert })));

            
            #line default
            #line hidden
WriteLiteral("\r\n        </div>\r\n");

            
            #line 8 "..\..\Views\CustomFieldImportExport\ImportListButtonsColumn.cshtml"
    }

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n");

        }
    }
}
#pragma warning restore 1591
