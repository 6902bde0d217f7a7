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
    
    #line 8 "..\..\Views\Rule\Conditions\OperatorSelectorInput.cshtml"
    using System.Web.Mvc;
    
    #line default
    #line hidden
    
    #line 11 "..\..\Views\Rule\Conditions\OperatorSelectorInput.cshtml"
    using BrareTra.RALNOTEC.Common;
    
    #line default
    #line hidden
    
    #line 12 "..\..\Views\Rule\Conditions\OperatorSelectorInput.cshtml"
    using BrareTra.RALNOTEC.Web.Helpers;
    
    #line default
    #line hidden
    
    #line 9 "..\..\Views\Rule\Conditions\OperatorSelectorInput.cshtml"
    using BrareTra.RALNOTEC.Web.Helpers.Extensions;
    
    #line default
    #line hidden
    
    #line 10 "..\..\Views\Rule\Conditions\OperatorSelectorInput.cshtml"
    using BrareTra.RALNOTEC.Web.Resources;
    
    #line default
    #line hidden
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Rule/Conditions/OperatorSelectorInput.cshtml")]
    public class _Views_Rule_Conditions_OperatorSelectorInput_cshtml : System.Web.Mvc.WebViewPage<BrareTra.RALNOTEC.Web.ViewModels.Rule.RuleConditionViewModel>
    {
        public _Views_Rule_Conditions_OperatorSelectorInput_cshtml()
        {
        }
        public override void Execute()
        {
        }
    }
}
#pragma warning restore 1591
