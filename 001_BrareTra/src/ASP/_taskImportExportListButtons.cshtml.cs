#pragma warning disable 1591

namespace ASP
{
	using System;
	using System.Web.WebPages;

	[System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
	[System.Web.WebPages.PageVirtualPathAttribute("~/Views/Shared/_taskImportExportListButtons.cshtml")]
	public class _Views_Shared__taskImportExportListButtons_cshtml : System.Web.Mvc.WebViewPage<BrareTra.RALNOTEC.Web.ViewModels.Shared.TaskImportExportListItemViewModel>
	{
		#line hidden

		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
public _Views_Shared__taskImportExportListButtons_cshtml()
		{
		}
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
public override void Execute()
		{
WriteLiteral("\r\n");
#line 2 "..\..\Shared\_taskImportExportListButtons.cshtml"
  
    Layout = null;

    var disableRemove = (Model.SourceType == BrareTra.RALNOTEC.ImportExport.PAImportSourceType.FolderMonitor && Model.CurrentState != BrareTra.RALNOTEC.Models.PATaskState.WaitingToRun);
    var disableEdit = (Model.SourceType == BrareTra.RALNOTEC.ImportExport.PAImportSourceType.FolderMonitor && Model.CurrentState != BrareTra.RALNOTEC.Models.PATaskState.WaitingToRun);
    Func<dynamic, object> disableRemoveClass = a => new HelperResult(__razor_helper_writer => {
        __razor_helper_writer.Write(disableRemove ? "disabled" : "pa-remove-export");
    });
    Func<dynamic, object> disableEditClass = a => new HelperResult(__razor_helper_writer => {
        __razor_helper_writer.Write(disableEdit ? "pa-unlinked" : "pa-edit-export");
    });

#line default
#line hidden
WriteLiteral("\r\n<div>\r\n    <button");

WriteAttribute("class", Tuple.Create(" class=\"", 628), Tuple.Create("\"", 723)
, Tuple.Create(Tuple.Create("", 636), Tuple.Create("btn", 636), true)
, Tuple.Create(Tuple.Create(" ", 639), Tuple.Create<System.Object, System.Int32>(disableRemoveClass(
#line 9 "..\..\Shared\_taskImportExportListButtons.cshtml"
                                          new {}

#line default
#line hidden
).ToString(), 640), false)
, Tuple.Create(Tuple.Create(" ", 658), Tuple.Create("btn-danger", 659), true)
, Tuple.Create(Tuple.Create(" ", 669), Tuple.Create("remove-export", 670), true)
);

WriteLiteral(">Remove ");

#line 9 "..\..\Shared\_taskImportExportListButtons.cshtml"
                                                                                      Write(Model.Name);

#line default
#line hidden
WriteLiteral("</button>\r\n    <button");

WriteAttribute("class", Tuple.Create(" class=\"", 745), Tuple.Create("\"", 838)
, Tuple.Create(Tuple.Create("", 753), Tuple.Create("btn", 753), true)
, Tuple.Create(Tuple.Create(" ", 756), Tuple.Create<System.Object, System.Int32>(disableEditClass(
#line 10 "..\..\Shared\_taskImportExportListButtons.cshtml"
                                         new {}

#line default
#line hidden
).ToString(), 757), false)
, Tuple.Create(Tuple.Create(" ", 774), Tuple.Create("btn-primary", 775), true)
, Tuple.Create(Tuple.Create(" ", 787), Tuple.Create("edit-export", 788), true)
);

WriteLiteral(">Edit ");

#line 10 "..\..\Shared\_taskImportExportListButtons.cshtml"
                                                                                    Write(Model.Name);

#line default
#line hidden
WriteLiteral("</button>");

WriteLiteral("</div>\r\n<div>\r\n<button");

WriteAttribute("class", Tuple.Create(" class=\"", 876), Tuple.Create("\"", 924)
, Tuple.Create(Tuple.Create("", 884), Tuple.Create("btn", 884), true)
, Tuple.Create(Tuple.Create(" ", 887), Tuple.Create<System.Object, System.Int32>(disableEditClass(
#line 12 "..\..\Shared\_taskImportExportListButtons.cshtml"
                                                  new {}

#line default
#line hidden
).ToString(), 888), false)
, Tuple.Create(Tuple.Create(" ", 905), Tuple.Create("btn-success", 906), true)
);

WriteLiteral(" onclick=\"onEmailExport(\'");

#line 12 "..\..\Shared\_taskImportExportListButtons.cshtml"
                                                                                                   Write(Model.pocoObject.Guid.ToString());

#line default
#line hidden
WriteLiteral("\')\">Email ");

#line 12 "..\..\Shared\_taskImportExportListButtons.cshtml"
                                                                                                                                          Write(Model.Name);

#line default
#line hidden
WriteLiteral("</button>\r\n");
WriteLiteral("</div>\r\n");
		}
	}
}
#pragma warning restore 1591
