#pragma warning disable 1591

namespace ASP
{
    #line hidden
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using BrareTra.RALNOTEC;
    using BrareTra.RALNOTEC.UserImportExport;
    using BrareTra.RALNOTEC.Utils;
    using BrareTra.RALNOTEC.Web;
#if VIEW_IMPORTS_OTHER_VERSION
    using BrareTra.RALNOTEC.Web.Models;
#endif
    using Telerik.Reporting;
    
    #line 29 "..\..\Views\UserImportExport\DestinationSettings.cshtml"
    using Telerik.Reporting.Drawing;
    
    #line default
    #line hidden
    using System.ComponentModel.DataAnnotations;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/UserImportExport/DestinationSettings.cshtml")]
    public partial class _Views_UserImportExport_DestinationSettings_cshtml : System.Web.Mvc.WebViewPage<BrareTra.RALNOTEC.Web.ViewModels.UserImportExport.EditExportViewModel>
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
public _Views_UserImportExport_DestinationSettings_cshtml()
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
public override void Execute()
        {
WriteLiteral("\r\n");

WriteLiteral("\r\n");

            
            #line 6 "..\..\Views\UserImportExport\DestinationSettings.cshtml"
  
    ViewBag.FormActionController = "UserImportExport";
    ViewBag.FormActionVerb = "PostEdit";
    ViewBag.PostUrl = $"/UserImportExport/DestinationSettings/{Model.Id}";
    ViewBag.ShowPreviewAll = (Model.ExporterType == PAUserExporterTypes.SingleFileCsv);

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("\r\n");

            
            #line 12 "..\..\Views\UserImportExport\DestinationSettings.cshtml"
 using (Html.BeginForm())
{
    
            
            #line default
            #line hidden
WriteLiteral("    ");

WriteLiteral("    ");

            
            #line 13 "..\..\Views\UserImportExport\DestinationSettings.cshtml"
Write(Html.Partial("DestinationSettingsEdit", Model));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

            
            #line 14 "..\..\Views\UserImportExport\DestinationSettings.cshtml"
}

            
            #line default
            #line hidden
WriteLiteral("\r\n");

        }
    }
}
