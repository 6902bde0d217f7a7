#pragma warning disable 1591

namespace ASP
{
    #line hidden
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Rule/Conditions/DecimalParameters.cshtml")]
    public partial class _Views_Rule_Conditions_DecimalParameters_cshtml : System.Web.Mvc.WebViewPage<BrareTra.RALNOTEC.Web.ViewModels.Rule.RuleConditionViewModel>
    {
        static _Views_Rule_Conditions_DecimalParameters_cshtml()
        {
        }
        public override void Execute()
        {
            
            #line 4 "..\..\Views\Rule\Conditions\DecimalParameters.cshtml"
  
    ViewBag.IsDecimal = true;
    ViewBag.FieldType = "Decimal";
    ViewBag.Operations = new[] { new { Text = "Equal", Value = "Equal" }, new { Text = "Less than", Value = "LessThan" }, new { Text = "More than", Value = "MoreThan" },
                                 new { Text = "Less or Equal to", Value = "LessThanEqual" }, new { Text = "More or equal to", Value = "MoreThanEqual" }, new { Text = "Not Equal", Value = "NotEqual" } };

            
            #line default
            #line hidden
WriteLiteral("\n");

WriteLiteral("\n");

        }
    }
}
#pragma warning restore 1591
