namespace ASP
{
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
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/SecureSettings/Edit.cshtml")]
    public class _Views_SecureSettings_Edit_cshtml : System.Web.Mvc.WebViewPage<BrareTra.RALNOTEC.Web.ViewModels.SecureSettings.SecureSettingsViewModel>
    {
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public _Views_SecureSettings_Edit_cshtml()
        {
        }
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void Execute()
        {
        
        
        #line 1 "..\..\Views\SecureSettings\Edit.cshtml"
  
    ViewBag.Title = "RALNOTEC Card Reader";
    ViewBag.Header = "Card Reader Setup";
    ViewBag.Description = new MvcHtmlString("View and edit the settings used to validate when an ID card is presented.");

#line default
#line hidden
            
            #line 38 "..\..\Views\SecureSettings\Edit.cshtml"
 using (Html.BeginForm())  { 
            
            #line default
            #line hidden
WriteLiteral(" ");

            
            #line 39 "..\..\Views\SecureSettings\Edit.cshtml"
Write(Html.AntiForgeryToken());

            
            #line default
            #line hidden
WriteLiteral("\r\n");

            
            #line 40 "..\..\Views\SecureSettings\Edit.cshtml"
 }

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

        }
    }
}
#pragma warning restore 1591
