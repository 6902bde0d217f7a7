namespace ASP
{
    using System.Collections.Concurrent;
#line hidden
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
    using BrareTra.RALNOTEC;
    using BrareTra.RALNOTEC.ExportHost;
    using BrareTra.RALNOTEC.Services;
    using BrareTra.RALNOTEC.Web;
    using BrareTra.RALNOTEC.Web.ViewModels.User;
    using BrareTra.Reporting.Engine;
    using System.Web.UI;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Error/AnonymousError.cshtml")]
    public class _Views_Error_AnonymousError_cshtml : System.Web.Mvc.WebViewPage<string>
    {
        static _Views_Error_AnonymousError_cshtml()
        {
        }

        public override void Execute()
        {



            
            #line 4 "..\..\..\PrintAudit.RALNOTEC.Web\Views\Error\AnonymousError.cshtml"
  
    ViewBag.Title = Libs.Localize("Anonymous Access Required");

            
            #line default
            #line hidden
WriteLiteral("\r\n<div class=\"uk-position-center feature-wrapper\">\r\n    <div class=\"feature-header " +
"\">\r\n        <span class=\"title\">");
            
            #line 9 "..\..\..\PrintAudit.RALNOTEC.Web\Views\Error\AnonymousError.cshtml"
                        Write(Libs.Localize("Access Denied"));

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n        <div class=\"feature-divider\"></div>\r\n    </div>\r\n    <div class=\"features" +
"-row\">\r\n        <p class=\"message\">");
            
            #line 12 "..\..\..\PrintAudit.RALNOTEC.Web\Views\Error\AnonymousError.cshtml"
                      Write(Libs.Localize("This web server is configured to connect to SQL Using Windows authentication. Therefore, Anonymous Authentication is disabled for basic diagnostics."));

            
            #line default
            #line hidden
WriteLiteral("</p>\r\n    </div>\r\n    <div class=\"uk-text-center\">\r\n        <a class=\"uk-button uk-button-s" +
"econdary\" href=\"");
            
            #line 14 "..\..\..\PrintAudit.RALNOTEC.Web\Views\Error\AnonymousError.cshtml"
                                       Write(Url.ContentWithAppPath("/"));

            
            #line default
            #line hidden
WriteLiteral("\">");
            
            #line 14 "..\..\..\PrintAudit.RALNOTEC.Web\Views\Error\AnonymousError.cshtml"
                                                                        Write(Libs.Localize("Retry"));

            
            #line default
            #line hidden
WriteLiteral("</a>\r\n    </div>\r\n</div>");
        }
    }
}
#pragma warning restore 1591
