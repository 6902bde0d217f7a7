#pragma warning disable 1591
namespace ASP
{
    using System;
    using System.CodeDom.Compiler;
    using System.Linq;
    using System.Security;
    using System.Runtime.CompilerServices;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.UI;
    using System.Web.WebPages;
    using Microsoft.Owin.Security;
    using Microsoft.CSharp.RuntimeBinder;
    using RazorGenerator.Mvc;
    using BrareTra;
    using BrareTra.Web.Html;
    using BrareTra.Web.Infrastructure;
    using BrareTra.RALNOTEC.BLL;
    using BrareTra.RALNOTEC.Models;
    using BrareTra.RALNOTEC.Web;
    
    [PageVirtualPath("~/Views/Shared/_licenseError.cshtml")]
    #line hidden
    [GeneratedCode("RazorGenerator", "2.0.0.0")]
    public partial class _Views_Shared__licenseError_cshtml : System.Web.Mvc.WebViewPage<BrareTra.Web.Infrastructure.CachedLicense>
    {

        static _Views_Shared__licenseError_cshtml()
        {
        }
        public _Views_Shared__licenseError_cshtml()
                : base()
        {
        }

        public override void Execute()
        {
            #line 7 "..\..\Views\Shared\_licenseError.cshtml"
            
            
            #line default
            #line hidden
#line 9 "..\..\Views\Shared\_licenseError.cshtml"
     if (!System.Web.HttpContext.Current.Request.Path.ToLower().Contains("/setup/setlicensing") && !System.Web.HttpContext.Current.Request.Path.ToLower().Contains("/setup/setlicensingmanual") && Model.LicenseValid && (Model.ValidState == PALicenseState.Expired || Model.ValidState == PALicenseState.SupportOnly))
    {

#line default
#line hidden
WriteLiteral("        <div class=\"alert alert-danger alert-dismissable\">\r\n            <a href=\"" +
"#\" class=\"close\" data-dismiss=\"alert\">&times;</a>\r\n            ");



            
            #line 12 "..\..\Views\Shared\_licenseError.cshtml"
  Write(BrareTra.RALNOTEC.Localization.EnumDescription.GetDescription(Model.ValidState));

            
            #line default
            #line hidden
WriteLiteral("&nbsp;&nbsp;\r\n        </div>\r\n");


            
            #line 14 "..\..\Views\Shared\_licenseError.cshtml"
    }

#line default
#line hidden
WriteLiteral("    <script>\r\n        var controllerUrl = \'");



            
            #line 16 "..\..\Views\Shared\_licenseError.cshtml"
                        Write(Url.Content("~"));

            
            #line default
            #line hidden
WriteLiteral("\';\r\n\r\n    </script>");

        }
        #pragma warning restore 1591
    }
}
#pragma warning restore 1591
