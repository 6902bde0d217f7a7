#pragma warning disable 1591

namespace ASP
{
	using System;
	using System.Web.WebPages;

	[System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
	[System.Web.WebPages.PageVirtualPathAttribute("~/Views/JobMerge/ImporterExporterList.cshtml")]
	public class _Views_JobMerge_ImporterExporterList_cshtml : System.Web.Mvc.WebViewPage<System.Collections.Generic.List<BrareTra.RALNOTEC.Web.ViewModels.Shared.TaskImportExportListItemViewModel>>
	{
		#line hidden

		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
public _Views_JobMerge_ImporterExporterList_cshtml()
		{
		}
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
public override void Execute()
		{
#line 3 "..\..\JobMerge\ImporterExporterList.cshtml"
  
    Layout = null;

#line default
#line hidden
WriteLiteral("\r\n<div");

WriteLiteral(" class=\"col-md-1\"");

WriteLiteral(">\r\n");
WriteLiteral("        <button");

WriteLiteral(" class=\"btn btn-primary\"");

WriteLiteral(" onclick=\"onCreateExport()\"");

WriteLiteral(" style=\"align-content:center\"");

WriteLiteral(">New Export</button>\r\n</div>\r\n<table");

WriteLiteral(" id=\"PA7importerExporterTask\"");

WriteLiteral(" style=\"height: 500px; width: 100%;\"");

WriteLiteral(" class=\"table table-bordered table-hover table-striped\"");

WriteLiteral(">\r\n    <thead>\r\n        <tr");

WriteLiteral(" style=\"background-color: cornflowerblue\"");

WriteLiteral(">\r\n            <th>Name</th>\r\n            <th>Source Type</th>\r\n          " +
"  <th>Start Time</th>\r\n            <th>Stop Time</th>\r\n            <th>Task Sta" +
"te</th>\r\n\r\n        </tr>\r\n    </thead>\r\n    <tbody>\r\n");
#line 20 "..\..\JobMerge\ImporterExporterList.cshtml"
      
        foreach (var importExport in Model)
        {
            var disableEditExport = (importExport.SourceType == BrareTra.RALNOTEC.ImportExport.PAImportSourceType.FolderMonitor && importExport.CurrentState != BrareTra.RALNOTEC.Models.PATaskState.WaitingToRun);
            Func<dynamic, object> disableEditExportEditClass = a => new HelperResult(__razor_helper_writer => {
            if (disableEditExport)
            {

#line default
#line hidden
__razor_helper_writer.Write(@"pa-unlinked");

#line 23 "..\..\JobMerge\ImporterExporterList.cshtml"

            }
            else
            {

#line default
#line hidden
__razor_helper_writer.Write(@"edit-export");

#line 23 "..\..\JobMerge\ImporterExporterList.cshtml"

            }

#line default
#line hidden
});

#line 23 "..\..\JobMerge\ImporterExporterList.cshtml"
            
#line default
#line hidden
WriteLiteral("            <tr>\r\n                <td><a");

WriteAttribute("class", Tuple.Create(" class=\"", 680), Tuple.Create("\"", 720)
, Tuple.Create(Tuple.Create("", 688), Tuple.Create<System.Object, System.Int32>(disableEditExportEditClass(
#line 25 "..\..\JobMerge\ImporterExporterList.cshtml"
                                                                                       new {}

#line default
#line hidden
).ToString(), 688), false)
);

WriteLiteral(">");

#line 25 "..\..\JobMerge\ImporterExporterList.cshtml"
                                                                                         Write(importExport.Name);

#line default
#line hidden
WriteLiteral("</a></td>\r\n                <td>");

#line 26 "..\..\JobMerge\ImporterExporterList.cshtml"
               Write(importExport.SourceType);

#line default
#line hidden
WriteLiteral("</td>\r\n                <td>");

#line 27 "..\..\JobMerge\ImporterExporterList.cshtml"
               Write(importExport.LastRunStart);

#line default
#line hidden
WriteLiteral("</td>\r\n                <td>");

#line 28 "..\..\JobMerge\ImporterExporterList.cshtml"
               Write(importExport.LastRunComplete);

#line default
#line hidden
WriteLiteral("</td>\r\n                <td>");

#line 29 "..\..\JobMerge\ImporterExporterList.cshtml"
               Write(importExport.CurrentState.ToString());

#line default
#line hidden
WriteLiteral("</td>\r\n          </tr>\r\n");
#line 32 "..\..\JobMerge\ImporterExporterList.cshtml"
        }
    

#line default
#line hidden
WriteLiteral("    </tbody>\r\n</table>\r\n");
		}
	}
}
#pragma warning restore 1591
