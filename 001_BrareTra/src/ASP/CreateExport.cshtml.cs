#pragma warning disable 1591

namespace ASP
{
	using System;
	using System.Web.Mvc.Html;

	[System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
	[System.Web.WebPages.PageVirtualPathAttribute("~/Views/JobMerge/CreateExport.cshtml")]
	public class _Views_JobMerge_CreateExport_cshtml : System.Web.Mvc.WebViewPage<BrareTra.RALNOTEC.Web.ViewModels.JobMerge.CreateExportViewModel>
	{
		#line hidden

		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
public _Views_JobMerge_CreateExport_cshtml()
		{
		}
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
public override void Execute()
		{
WriteLiteral("\r\n");
#line 2 "..\..\JobMerge\CreateExport.cshtml"
  
    Layout = "~/Views/Shared/_basicLinkSelect.cshtml";


#line default
#line hidden
WriteLiteral("<form");

WriteLiteral(" method=\"POST\" class=\"export-form\"");

WriteLiteral(">\r\n");
#line 5 "..\..\JobMerge\CreateExport.cshtml"
Write(Html.LabelFor(e => e.Destination));

#line default
#line hidden
WriteLiteral("\r\n");
#line 6 "..\..\JobMerge\CreateExport.cshtml"
Write(Html.EnumDropDownListFor((e => e.Destination), new { @class = "form-control" }));

#line default
#line hidden
WriteLiteral("\r\n<div");

WriteAttribute("class", Tuple.Create(" class=\"", 322), Tuple.Create("\"", 330)
);

WriteLiteral(">\r\n");
#line 7 "..\..\JobMerge\CreateExport.cshtml"
Write(Html.Partial($"CreateExport_{Model.Destination}", Tuple.Create(Model.Config, false)));

#line default
#line hidden
WriteLiteral("\r\n</div>\r\n<div");

WriteAttribute("id", Tuple.Create(" id=\"", 387), Tuple.Create("\"", 395)
);

WriteLiteral(">\r\n    <input type=\"submit\" value=\"Save\" class=\"action-button\"");

WriteAttribute("onclick", Tuple.Create(" onclick=\"", 469), Tuple.Create("\"", 568)
, Tuple.Create(Tuple.Create("", 479), Tuple.Create("onCreateExportSubmitClicked(", 479), true)
, Tuple.Create(Tuple.Create("", 507), Tuple.Create("event,", 507), true)
, Tuple.Create(Tuple.Create(" ", 513), Tuple.Create("\'#non_existent\',", 514), true)
, Tuple.Create(Tuple.Create(" ", 530), Tuple.Create("\'.export-form\',", 531), true)
, Tuple.Create(Tuple.Create(" ", 546), Tuple.Create("\'.export-successful\'", 547), true)
, Tuple.Create(Tuple.Create("", 567), Tuple.Create(")", 567), true)
);

WriteLiteral(" />\r\n</div>\r\n</form>\r\n");
		}
	}
}
#pragma warning restore 1591
