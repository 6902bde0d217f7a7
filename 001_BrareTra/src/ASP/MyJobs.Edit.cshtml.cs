#pragma warning disable 1591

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

    #line 2 "..\..\Views\MyJobs\Edit.cshtml"
    using BrareTra.RALNOTEC.Web.ViewModels.MyJobs;
    
    #line default
    #line hidden

    using RazorGenerator.Mvc;

    [System.CodeDom.Compiler.GeneratedCode("RazorGenerator", "2.0.0.0")]
    #line hidden
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/MyJobs/Edit.cshtml")]
    public class _Views_MyJobs_Edit_cshtml : System.Web.Mvc.WebViewPage<BrareTra.RALNOTEC.Web.ViewModels.MyJobs.EditViewModel>
    {
        public _Views_MyJobs_Edit_cshtml()
        {
        }

        public override void Execute()
        {
        }
    }
}
#pragma warning restore 1591
