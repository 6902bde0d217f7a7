namespace ASP
{
    #line 3 "..\..\Views\Error\AuthorizedError.cshtml"
    using System.Web.Mvc;
    
    #line default
    #line hidden
    
    #line 5 "..\..\Views\Error\AuthorizedError.cshtml"
    using System.Web.Mvc.Ajax;
    
    #line default
    #line hidden
    
    #line 4 "..\..\Views\Error\AuthorizedError.cshtml"
    using System.Web.Optimization;
    
    #line default
    #line hidden
    
    #line 1 "..\..\Views\Error\AuthorizedError.cshtml"
    using BrareTra.BZ;
    
    #line default
    #line hidden
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Error/AuthorizedError.cshtml")]
    public class _Views_Error_AuthorizedError_cshtml : System.Web.Mvc.WebViewPage<string>
    {
        public _Views_Error_AuthorizedError_cshtml()
        {
        }
        public override void Execute()
        {
WriteLiteral("\r\n");

            
            #line 4 "..\..\Views\Error\AuthorizedError.cshtml"
  
    Layout = Application.Instance.UILayoutName;

            
            #line default
            #line hidden
WriteLiteral("\r\n<div");

WriteLiteral(" class=\"parent-container m-top-add\"");

WriteLiteral(">\r\n  <div");

WriteLiteral(" class=\"child-container\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" class=\"user-login-wrapper\"");

WriteLiteral(">\r\n      <div");

WriteLiteral(" class=\"col-sm-2\"");

WriteLiteral(">\r\n        <h2");

WriteLiteral(" style=\"font-size: 180px; color: #047cbe; font-weight: bold;\"");

WriteLiteral(">");

            
            #line 11 "..\..\Views\Error\AuthorizedError.cshtml"
                                                                        Write(Model);

            
            #line default
            #line hidden
WriteLiteral("</h2>\r\n      </div>\r\n      <div");

WriteLiteral(" class=\"col-sm-10\"");

WriteLiteral(">\r\n        <h2");

WriteLiteral(" class=\"m-bottom-add\"");

WriteLiteral(">");

            
            #line 13 "..\..\Views\Error\AuthorizedError.cshtml"
                                        Write(BrareTra.RALNOTEC.Web.Resources.Strings.AccessDeniedHeader);

            
            #line default
            #line hidden
WriteLiteral("</h2>\r\n        <div>");

            
            #line 14 "..\..\Views\Error\AuthorizedError.cshtml"
        Write(BrareTra.RALNOTEC.Web.Resources.Strings.AccessDeniedDetails);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n      </div>\r\n    </div>\r\n  </div>\r\n</div>\r\n");

WriteLiteral("\r\n<style>\r\n  .user-login-wrapper {\r\n    display: table !important;\r\n    w" +
"idth: 100%;\r\n    height: 100%;\r\n  }\r\n\r\n    .user-login-wrapper > div {\r\n      d" +
"isplay: table-cell !important;\r\n      vertical-align: middle !important;\r\n   " +
" }\r\n</style>");

        }
    }
}
#pragma warning restore 1591
