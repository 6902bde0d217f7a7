namespace ASP
{
    #line hidden
    using System;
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
    using BrareTra.RALNOTEC.Web;
    using BrareTra.RALNOTEC.Web.Helpers;
    using WebGrease;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/EmbeddedDeviceHP/CustomConfiguration.cshtml")]
    public class _Views_EmbeddedDeviceHP_CustomConfiguration_cshtml : System.Web.Mvc.WebViewPage<BrareTra.RALNOTEC.Web.ViewModels.EmbeddedDeviceHP.EditCustomViewModel>
    {


        public _Views_EmbeddedDeviceHP_CustomConfiguration_cshtml()
        {
        }

        public override void Execute()
        {

            
            #line 1 "..\..\Views\EmbeddedDeviceHP\CustomConfiguration.cshtml"
  
    Html.SetTab("HostedWidgets");
    Layout = dtechFrontEnd.EmbedPages ? "~/Views/Shared/_BlankPage.cshtml" : "~/Views/Shared/_Layout.cshtml";

    var host = Url.SiteUrl();
    var widgetLoaderToken = (string)ViewContext.RouteData.Values["id"];

    dtechJavaScript.Require("AddScript");

    // Append host/token data variable
    var assets = Assets.As<dtechHtml.ResourceSets.dtstkHPMVC09>();
    Func<dynamic, object> dataHostTokenTemplate = d => new HelperResult(__razor_helper_writer => {


            
            #line default
            #line hidden
WriteLiteral("        <script> window.dataHostToken = { \"host\": \"");


            
            #line 17 "..\..\Views\EmbeddedDeviceHP\CustomConfiguration.cshtml"
                                  Write(host);

            
            #line default
            #line hidden
WriteLiteral("\", \"token\": \"");


            
            #line 17 "..\..\Views\EmbeddedDeviceHP\CustomConfiguration.cshtml"
                                                        Write(widgetLoaderToken);

            
            #line default
            #line hidden
WriteLiteral("\" } </script>\r\n        ");


            
            #line 18 "..\..\Views\EmbeddedDeviceHP\CustomConfiguration.cshtml"
   Write(assets.Get.Css.Scripts);

            
            #line default
            #line hidden
WriteLiteral("\r\n    <script type=\'application/json\' id=\'widgetsJson\'>\r\n        ");


            
            #line 20 "..\..\Views\EmbeddedDeviceHP\CustomConfiguration.cshtml"
   Write(new JsonNetResult(Model.Configuration));

            
            #line default
            #line hidden
WriteLiteral("\r\n    </script>\r\n");
});

            dtechJavaScript.AddScript(dataHostTokenTemplate);
            

WriteLiteral("    <!-- Main content -->\r\n    <section class=\"content\" style=\"width: 100%;\"\r\n  " +
"           data-ng-class=\"{\'left-show\' : $root.sidebarExpanded, \'right-show\' : $r" +
"oot.rightBarExpanded}\" flex-container>\r\n\r\n");


            
            #line default
            #line hidden
WriteLiteral("\r\n        <div data-ng-controller=\"WidgetLoader\" style=\"width: 100%\">\r\n            <w" +
"idget-responsive-board-definition\r\n                               widgets=\"widge" +
"tDatas\"\r\n                               host=\'");


            
            #line 109 "..\..\Views\EmbeddedDeviceHP\CustomConfiguration.cshtml"
                                Write(host);

            
            #line default
            #line hidden
WriteLiteral("\'\r\n                               token=\'");


            
            #line 110 "..\..\Views\EmbeddedDeviceHP\CustomConfiguration.cshtml"
                                 Write(widgetLoaderToken);

            
            #line default
            #line hidden
WriteLiteral("\'></widget-responsive-board-definition>\r\n        </div>\r\n");



WriteLiteral("\r\n    </section>\r\n");




            
            #line 126 "..\..\Views\EmbeddedDeviceHP\CustomConfiguration.cshtml"
Write(Html.PartialView("~/Views/EmbeddedDeviceHP/_BackToHardwareSetup.cshtml"));

            
            #line default
            #line hidden
WriteLiteral("\r\n");


        }
    }
}
#pragma warning restore 1591
