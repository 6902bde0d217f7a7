namespace ASP
{
    #line 1 "..\..\Views\_ViewStart.cshtml"
    using BrareTra.BZ;
    
    #line default
    #line hidden
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Optimization;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/_ViewStart.cshtml")]
    public class _Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {
        public _Views__ViewStart_cshtml()
        {
        }
        public override void Execute()
        {
            Layout = Application.Instance.UILayoutName;
        }
    }
}
#pragma warning restore 1591
