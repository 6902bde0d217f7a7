namespace ASP
{
    using System.Data.Common;
    using System.Data.SqlClient;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using WebGrease.Css.Extensions;
    using BrareTra.RALNOTEC.Web.ViewModels.UserImportExport;
    using BrareTra.RALNOTEC.Core.Extensions;
    using BrareTra.RALNOTEC.Core.Extensions.Html;
    using BrareTra.RALNOTEC.Core.Extensions.String;
    using BrareTra.RALNOTEC.Core.Extensions.URL;
    using BrareTra.RALNOTEC.Core.Extensions.Web;
    using BrareTra.RALNOTEC.Web.App_Code;
    using BrareTra.RALNOTEC.Web.Optimization;
    using BrareTra.RALNOTEC.Web.UI;
    using BrareTra.RALNOTEC.MVC.Helpers.URL;
    using BrareTra.RALNOTEC.MVC.Helpers.Web;
    using BrareTra.RALNOTEC.MVC.Helpers.Html;
    using BrareTra.RALNOTEC.MVC.Helpers.Validation;
    using BrareTra.RALNOTEC.Web.HelperClasses.Table;
    using BrareTra.RALNOTEC.Web.HelperClasses.AdvancedFilter;
    using BrareTra.RALNOTEC.Web.Controllers;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
    using System.Security.Claims;
    using System.Security.Principal;


    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/UserImportExport/ZalnoBexSourceSettings.cshtml")]
    public class _Views_UserImportExport_ZalnoBexSourceSettings_cshtml : System.Web.Mvc.WebViewPage<BrareTra.RALNOTEC.Web.ViewModels.UserImportExport.ZalnoBexImporterViewModel>
    {
        public _Views_UserImportExport_ZalnoBexSourceSettings_cshtml()
        {
        }
        public override void Execute()
        {

            
            #line 4 "..\..\Views\UserImportExport\ZalnoBexSourceSettings.cshtml"
  
    var sourceType = (BrareTra.RALNOTEC.ImportExport.PAImportSourceType)this.Model.ImportSourceTypeId;

            
            #line default
            #line hidden
WriteLiteral("\r\n<div");

WriteLiteral(" class=\"settings-body\"");

WriteLiteral(">\r\n    <p");

WriteLiteral(" class=\"hint wizard-validation-error\"");

WriteLiteral(">Please select an import source.</p>\r\n    <h1");

WriteLiteral(" class=\"title\"");

WriteLiteral(">Settings</h1>\r\n    <div");

WriteLiteral(" class=\"content-body\"");

WriteLiteral(">\r\n");

WriteLiteral("        ");

            
            #line 10 "..\..\Views\UserImportExport\ZalnoBexSourceSettings.cshtml"
   Write(Html.Partial(sourceType.GetTemplate(), new ViewDataDictionary() { { "forEdit", false } }));

            
            #line default
            #line hidden
WriteLiteral("\r\n    ");

WriteLiteral("</div>\r\n</div>\r\n");

        }
    }
}
#pragma warning restore 1591
