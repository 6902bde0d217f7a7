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
    
    #line 1 "..\..\Views\SecureSettings\GoogleEnable.cshtml"
    using BrareTra.RALNOTEC.Utility;
    
    #line default
    #line hidden
    
    #line 2 "..\..\Views\SecureSettings\GoogleEnable.cshtml"
    using BrareTra.RALNOTEC.Web.ViewModels.SecureSettings;
    
    #line default
    #line hidden
    
    #line 3 "..\..\Views\SecureSettings\GoogleEnable.cshtml"
    using BrareTra.RALNOTEC.Web.ViewModels.Station;
    
    #line default
    #line hidden
    
    #line 4 "..\..\Views\SecureSettings\GoogleEnable.cshtml"
    using Telerik.Web.Mvc.UI;
    
    #line default
    #line hidden
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/SecureSettings/GoogleEnable.cshtml")]
    public class _Views_SecureSettings_GoogleEnable_cshtml : System.Web.Mvc.WebViewPage<BrareTra.RALNOTEC.Web.ViewModels.SecureSettings.GoogleEnableViewModel>
    {
        static _Views_SecureSettings_GoogleEnable_cshtml()
        {
        }
        public _Views_SecureSettings_GoogleEnable_cshtml()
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

#line 5 "..\..\Views\SecureSettings\GoogleEnable.cshtml"
              Write(Url.Content("~/Content/Site.min.css"));

#line default
#line hidden

WriteLiteral("\" />\r\n");

WriteLiteral("\r\n");

WriteLiteral(" \r\n");



DefineSection("heading", () => {

WriteLiteral(" \r\n    Secure Settings\r\n    <div");

WriteLiteral(" class=\"stationActions\"");

WriteLiteral(">\r\n        <a");

WriteLiteral(" href=\"");

#line 13 "..\..\Views\SecureSettings\GoogleEnable.cshtml"
          Write(Url.Action("Index", "SecureSettings"));

#line default
#line hidden

WriteLiteral("\"");

WriteLiteral(" class=\"remove\"");

WriteLiteral(">back</a>\r\n    </div>\r\n");

});


#line 15 "..\..\Views\SecureSettings\GoogleEnable.cshtml"
Write(Html.RenderRouteBreadCrumbs());

#line default
#line hidden



Write(Html.RenderMessage());

WriteLiteral("\r\n\r\n");


#line 18 "..\..\Views\SecureSettings\GoogleEnable.cshtml"
 using (Html.BeginForm())
{

#line default
#line hidden

#line 20 "..\..\Views\SecureSettings\GoogleEnable.cshtml"
Write(Html.FormButtonsTelerik(
                 new ButtonControlNew(ButtonAction.Cancel, "Index", "SecureSettings")));

#line default
#line hidden

WriteLiteral(" \r\n");

WriteLiteral("    <br>\r\n");

WriteLiteral("    <div");

WriteLiteral(" class=\"formpanel\"");

WriteLiteral(">\r\n        ");

#line 23 "..\..\Views\SecureSettings\GoogleEnable.cshtml"
   Write(Html.LabelFor(model => model.Password, new { @for = GoogleEnableViewModel.NamedPassword }));

#line default
#line hidden

WriteLiteral("\r\n        <br>\r\n        ");

#line 25 "..\..\Views\SecureSettings\GoogleEnable.cshtml"
   Write(Html.TextBoxFor(model => model.Password, GoogleEnableViewModel.GetPasswordHtmlEmpty));

#line default
#line hidden

WriteLiteral("\r\n        <br>\r\n        ");

#line 27 "..\..\Views\SecureSettings\GoogleEnable.cshtml"
   Write(Html.ValidationMessageFor(model => model.Password));

#line default
#line hidden

WriteLiteral("<br>\r\n    </div>\r\n");

#line 29 "..\..\Views\SecureSettings\GoogleEnable.cshtml"
}

#line default
#line hidden

WriteLiteral("\r\n");

WriteLiteral("<script");

WriteAttribute("src", Tuple.Create(" src=\"", 1011), Tuple.Create("\"", 1047)
        , Tuple.Create(Tuple.Create("", 1017), Tuple.Create<System.Object, System.Int32>(BundleConfig.WebControlsBundleLocal
        , 1017), false)
);

WriteLiteral("></script>\r\n");

}
    }
}
#pragma warning restore 1591
