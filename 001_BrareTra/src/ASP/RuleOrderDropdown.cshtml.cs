#pragma warning disable 1591

namespace ASP
{
	using BrareTra.RALNOTEC.Web.ViewModels.Rule;

	using System.Web.Optimization;

	
	#line 1 "Z:\Files\Branches\10.5.x\apps\lanrarix-main\Views\Rule\RuleOrderDropdown.cshtml"
	[System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
	[System.Web.WebPages.PageVirtualPathAttribute("~/Views/Rule/RuleOrderDropdown.cshtml")]
	public class _Views_Rule_RuleOrderDropdown_cshtml : System.Web.Mvc.WebViewPage<BrareTra.RALNOTEC.Web.ViewModels.Rule.RuleViewModel>
	{
		#line hidden
		public _Views_Rule_RuleOrderDropdown_cshtml()
		{
		}

		public override void Execute()
		{
		}
	}
}
#pragma warning restore 1591
