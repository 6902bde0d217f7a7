#pragma warning disable 1591

namespace ASP
{
    using System;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.UI;
    using System.Web.WebPages;
    using BrareTra.RALNOTEC.Models;
    using BrareTra.RALNOTEC.Web.ViewModels.Authentication;
    
    #line 1 "..\..\Views\SecureSettings\GoogleEnableImmediate.cshtml"
    using BrareTra.RALNOTEC.Utility;
    
    #line default
    #line hidden
    
    #line 2 "..\..\Views\SecureSettings\GoogleEnableImmediate.cshtml"
    using BrareTra.RALNOTEC.Web.ViewModels.SecureSettings;
    
    #line default
    #line hidden
    
    #line 3 "..\..\Views\SecureSettings\GoogleEnableImmediate.cshtml"
    using BrareTra.RALNOTEC.Web.ViewModels.Station;
    
    #line default
    #line hidden
    
    #line 4 "..\..\Views\SecureSettings\GoogleEnableImmediate.cshtml"
    using Telerik.Web.Mvc.UI;
    
    #line default
    #line hidden
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/SecureSettings/GoogleEnableImmediate.cshtml")]
    public class _Views_SecureSettings_GoogleEnableImmediate_cshtml : System.Web.Mvc.WebViewPage<BrareTra.RALNOTEC.Web.ViewModels.SecureSettings.GoogleEnableViewModel>
    {
        static _Views_SecureSettings_GoogleEnableImmediate_cshtml()
        {
        }
        public _Views_SecureSettings_GoogleEnableImmediate_cshtml()
        {
        }
        public override void Execute()
{



WriteLiteral("<link");

WriteAttribute("id", Tuple.Create(" id=\"", 5), Tuple.Create("\"", 65)
, Tuple.Create(Tuple.Create("", 10), Tuple.Create<System.Object, System.Int32>(Html.StylesheetId()
, 10), false)
);

WriteLiteral(" rel=\"stylesheet\"");

WriteLiteral(" href=\"");

#line 5 "..\..\Views\SecureSettings\GoogleEnableImmediate.cshtml"
              Write(Url.Content("~/Content/Site.min.css"));

#line default
#line hidden

WriteLiteral("\" />\r\n");

WriteLiteral("\r\n");



WriteLiteral(" \r\n");



DefineSection("heading", () => {

WriteLiteral(" Secure Settings");

});


#line 12 "..\..\Views\SecureSettings\GoogleEnableImmediate.cshtml"
Write(Html.RenderRouteBreadCrumbs());

#line default
#line hidden



Write(Html.RenderMessage());

WriteLiteral("\r\n\r\n");


#line 15 "..\..\Views\SecureSettings\GoogleEnableImmediate.cshtml"
 using (Html.BeginForm())
{

#line default
#line hidden

#line 17 "..\..\Views\SecureSettings\GoogleEnableImmediate.cshtml"
Write(Html.FormButtonsTelerik(
                 new ButtonControlNew(ButtonAction.Cancel, "GoogleEnableSelect", "SecureSettings")));

#line default
#line hidden

WriteLiteral(" \r\n");

WriteLiteral("    <br>\r\n");

WriteLiteral("    <div");

WriteLiteral(" class=\"formpanel\"");

WriteLiteral(">\r\n        ");

#line 20 "..\..\Views\SecureSettings\GoogleEnableImmediate.cshtml"
   Write(Html.LabelFor(model => model.Password, new { @for = GoogleEnableViewModel.NamedPassword }));

#line default
#line hidden

WriteLiteral("\r\n        <br>\r\n        ");

#line 22 "..\..\Views\SecureSettings\GoogleEnableImmediate.cshtml"
   Write(Html.TextBoxFor(model => model.Password, GoogleEnableViewModel.GetPasswordHtmlEmpty));

#line default
#line hidden

WriteLiteral("\r\n        <br>\r\n        ");

#line 24 "..\..\Views\SecureSettings\GoogleEnableImmediate.cshtml"
   Write(Html.ValidationMessageFor(model => model.Password));

#line default
#line hidden

WriteLiteral("<br>\r\n    </div>\r\n");

#line 26 "..\..\Views\SecureSettings\GoogleEnableImmediate.cshtml"
}

#line default
#line hidden

WriteLiteral("\r\n");

WriteLiteral("<script");

WriteAttribute("src", Tuple.Create(" src=\"", 1051), Tuple.Create("\"", 1087)
        , Tuple.Create(Tuple.Create("", 1057), Tuple.Create<System.Object, System.Int32>(BundleConfig.WebControlsBundleLocal
        , 1057), false)
);

WriteLiteral("></script>\r\n");

}
    }
}
#pragma warning restore 1591
