#pragma warning disable 1591

namespace ASP
{
    #line hidden
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.UI;
    using BrareTra;
    using BrareTra.RALNOTEC.Web.Extensions;
    using BrareTra.RALNOTEC.Web.ViewModels.Rule;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Rule/Conditions/DriverColorMode.cshtml")]
    public class _Views_Rule_Conditions_DriverColorMode_cshtml : System.Web.Mvc.WebViewPage<BrareTra.RALNOTEC.Web.ViewModels.Rule.RuleConditionViewModel>
    {
        public _Views_Rule_Conditions_DriverColorMode_cshtml()
        {
        }
        public override void Execute()
        {
WriteLiteral("\r\n  ");

Write(Html.PA7DropDownForPickOne(x => Model.ColorMode,  BrareTra.NameValueConverter.FormatValues(Model.ColorModeChoices),
                                    null, htmlAttributes: new { @class = "combo fullwidth" },
                                    htmlFieldPrefix: "Parameters[" + Model.ConditionType + "]"));

WriteLiteral("\r\n");

        }
    }
}
#pragma warning restore 1591
