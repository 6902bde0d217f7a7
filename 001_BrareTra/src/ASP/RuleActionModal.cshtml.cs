namespace ASP
{
    using System.Linq;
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

    #line 1 "..\..\Views\Rule\RuleActionModal.cshtml"
    using BrareTra.RALNOTEC.Web.ViewModels.Rule;
    
    #line default
    #line hidden
    #line 7 "..\..\Views\Rule\RuleActionModal.cshtml"
    using BrareTra.RALNOTEC.Rules;
    
    #line default
    #line hidden
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Rule/RuleActionModal.cshtml")]
    public class _Views_Rule_RuleActionModal_cshtml : System.Web.Mvc.WebViewPage<RuleActionViewModel>
    {
        [System.Diagnostics.DebuggerHiddenAttribute()]
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
        public _Views_Rule_RuleActionModal_cshtml()
        {
        }
        public override void Execute()
        {











DefineSection("scripts", () => {

WriteLiteral("\r\n<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n\r\n    var txtActionOption = $(\'#ActionType\');\r\n    var actionOptions = [");

#line 27 "..\..\Views\Rule\RuleActionModal.cshtml"
                   Write(string.Join(",",EnumHelper.GetSelectList(typeof(RuleActionType)).Where(option=> option.Text=="None" || option.Text == "Actions").Select(item => string.Format("['{0}', '{1}']", item.Text, item.Value))));

#line default
#line hidden
WriteLiteral("]; \r\n                                                                                                                \r\n    $(\"#ActionTypes[name=\'c-action-type\']\").keyup(function() {\r\n        SearchActionOptions();\r\n    });\r\n\r\n    $( function() {\r\n           $( \"#ActionTypes[name=\'c-action-type\']\" ).autocomplete({ source: actionOptions, delay: 0 }); \r\n    });\r\n\r\n    function SearchActionOptions() {\r\n        $(\".action-settings\").hide();\r\n        $(\"#action-headers>li\").hide();\r\n        $(\"#action-headers\").show();\r\n\r\n        // be sure search value is in actionOptions\r\n        var actionOptionSelected = $(\"#ActionTypes[name=\'c-action-type\']\").val();\r\n        var index  = [];\r\n        $(actionOptions).each(function(i, v) {\r\n            var option = v[0];\r\n            if (option.toLowerCase().indexOf(actionOptionSelected.toLowerCase()) != -1) {\r\n                index.push(option);\r\n            }\r\n        });\r\n      \r\n        \r\n        for(i = 0; i < index.length; i++) {\r\n            if($(\"#action-\" + index[i]).length > 0){\r\n                $(\"#action-\" + index[i]).show();\r\n            }\r\n            \r\n        }       \r\n    };\r\n\r\n</script>\r\n");

});

#line 60 "..\..\Views\Rule\RuleActionModal.cshtml"
Write(Html.Partial("_RuleActionItem", Model));

#line default
#line hidden
#line 60 "..\..\Views\Rule\RuleActionModal.cshtml"
                                            
        }
    }
}
#pragma warning restore 1591
