namespace ASP {
    #line 1 "d:\users\devuser\desktop\pa7.1-master\obriria\Views\Servers\Statistics.cshtml"
    
    #line default
    #line hidden
    using System.Collections.Generic;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    
    #line 14 "d:\users\devuser\desktop\pa7.1-master\obriria\Views\Servers\Statistics.cshtml"
    using BrareTra.RALNOTEC.ClientServices;
    
    #line default
    #line hidden
    using BrareTra.RALNOTEC.Web.Helpers;
    
    #line 2 "d:\users\devuser\desktop\pa7.1-master\obriria\Views\Servers\Statistics.cshtml"
    using BrareTra.RALNOTEC.Web.Membership;
    
    #line default
    #line hidden
    using RazorGenerator.Mvc;
    
    #line 5 "d:\users\devuser\desktop\pa7.1-master\obriria\Views\Servers\Statistics.cshtml"
    using testNamespace;
    
    #line default
    #line hidden
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Servers/Statistics.cshtml")]
    public class _Views_Servers_Statistics_cshtml : System.Web.Mvc.WebViewPage<BrareTra.RALNOTEC.ClientServices.ServerStatistics> {
        public _Views_Servers_Statistics_cshtml() {
        }
        public override void Execute() {
            
            #line 17 "d:\users\devuser\desktop\pa7.1-master\obriria\Views\Servers\Statistics.cshtml"
 foreach (testClass test in (IEnumerable<testClass>)this.ViewBag.dataSource) { 
            
            #line default
            #line hidden
            
            #line 18 "d:\users\devuser\desktop\pa7.1-master\obriria\Views\Servers\Statistics.cshtml"
               Write(Html.Raw(test.name));

            
            #line default
            #line hidden
            WriteLiteral("\r\n");
            
            #line 19 "d:\users\devuser\desktop\pa7.1-master\obriria\Views\Servers\Statistics.cshtml"
               Write(Html.Raw(test.anotherName));

            
            #line default
            #line hidden
            WriteLiteral("\r\n");
            
            #line 20 "d:\users\devuser\desktop\pa7.1-master\obriria\Views\Servers\Statistics.cshtml"
               Write(Html.Raw(test.anotherName));


            
            #line default
            #line hidden
            
            #line 21 "d:\users\devuser\desktop\pa7.1-master\obriria\Views\Servers\Statistics.cshtml"
            
        }

            
            #line default
            #line hidden
            WriteLiteral("<h1>Hello </h1>\r\n");
        }
    }
}
#pragma warning restore 1591
