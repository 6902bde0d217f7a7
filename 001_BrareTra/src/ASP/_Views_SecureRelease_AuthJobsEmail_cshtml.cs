namespace ASP
{
    using System.Linq;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using WebGrease.Css.Extensions;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/SecureRelease/AuthJobsEmail.cshtml")]
    public class _Views_SecureRelease_AuthJobsEmail_cshtml : System.Web.Mvc.WebViewPage<object>
    {
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public _Views_SecureRelease_AuthJobsEmail_cshtml()
        {
        }
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void Execute()
        {
            
            #line 2 "..\..\Views\SecureRelease\AuthJobsEmail.cshtml"
       using(@Html.BeginForm("Login", "Auth")){
            
            #line default
            #line hidden
WriteLiteral(" <br/>\r\n    <p>You have encountered an unexpected error that has stopped your requested a" +
"ctions from being carried out.  The error has been logged and passed to our DB" +
"A team and will be investigated shortly.\r\n    </p>\r\n");

WriteLiteral("    <p>We\'re sorry for the inconvenience and appreciate your patience.</p>\r\n");

WriteLiteral("    <p>Please click continue to return back to your events.</p>\r\n");

WriteLiteral(" <br/>\r\n    <a style=\"margin-right:45px;margin-left:10px\" class=\"btn btn-secondary\" href" +
"=\"javascript:history.back()\">Back</a>\r\n    <span>");

            
            #line 16 "..\..\Views\SecureRelease\AuthJobsEmail.cshtml"
     Write(Html.Hidden("returnUrl", Request.QueryString["ReturnUrl"] ?? Url.Content("~/")));

            
            #line default
            #line hidden
WriteLiteral(" </span>\r\n    <input class=\"btn btn-primary\" type=\"submit\" value=\"Continue\"/>\r\n");

            
            #line 18 "..\..\Views\SecureRelease\AuthJobsEmail.cshtml"
 }

            
            #line default
            #line hidden
WriteLiteral("\r\n");

        }
    }
}
#pragma warning restore 1591
