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
    using System.Web.WebPages;
    
    #line 2 "..\..\Views\Rule\Conditions\UserGroup.cshtml"
    using System.Web.Mvc;
    
    #line default
    #line hidden
    
    #line 5 "..\..\Views\Rule\Conditions\UserGroup.cshtml"
    using BrareTra.RALNOTEC.Web.Helpers;
    
    #line default
    #line hidden
    
    #line 4 "..\..\Views\Rule\Conditions\UserGroup.cshtml"
    using BrareTra.RALNOTEC.Web.Helpers.Extensions;
    
    #line default
    #line hidden
    
    #line 3 "..\..\Views\Rule\Conditions\UserGroup.cshtml"
    using BrareTra.RALNOTEC.Web.Resources;
    
    #line default
    #line hidden
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Rule/Conditions/UserGroup.cshtml")]
    public class _Views_Rule_Conditions_UserGroup_cshtml : System.Web.Mvc.WebViewPage<BrareTra.RALNOTEC.Web.ViewModels.Rule.RuleConditionViewModel>
    {
        public _Views_Rule_Conditions_UserGroup_cshtml()
        {
        }
        public override void Execute()
        {
        }
    }
}
#pragma warning restore 1591
