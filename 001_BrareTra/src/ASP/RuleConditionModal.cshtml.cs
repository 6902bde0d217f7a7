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
    using Microsoft.AspNet.Identity;
    using WebGrease;

    #line 1 "..\..\Views\Rule\RuleConditionModal.cshtml"
    using BrareTra.RALNOTEC.Web.ViewModels.Rule;
    
    #line default
    #line hidden
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Rule/RuleConditionModal.cshtml")]
    public class _Views_Rule_RuleConditionModal_cshtml : System.Web.Mvc.WebViewPage<RuleConditionViewModel>
    {
        [System.Diagnostics.DebuggerHiddenAttribute()]
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
        public _Views_Rule_RuleConditionModal_cshtml()
        {
        }
        public override void Execute()
        {





        }
    }
}
#pragma warning restore 1591
