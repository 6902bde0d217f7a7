#pragma warning disable 1591

namespace ASP
{
    #line hidden
    using System;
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
    using System.Web.WebPages;
    
    #line 2 "..\..\Views\JobExport\ExporterColumns\ColumnListRowFixedWidth.cshtml"
    using BrareTra.RALNOTEC.Web.ViewModels.JobExport;
    
    #line default
    #line hidden
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/JobExport/ExporterColumns/ColumnListRowFixedWidth.cshtml")]
    public class _Views_JobExport_ExporterColumns_ColumnListRowFixedWidth_cshtml : System.Web.Mvc.WebViewPage<BrareTra.RALNOTEC.Web.ViewModels.JobExport.JobExportColumnViewModel>
    {
public _Views_JobExport_ExporterColumns_ColumnListRowFixedWidth_cshtml()
{
}
public override void Execute()
{
WriteLiteral("        <tr>\r\n            <td>");
    
    #line 8 "..\..\Views\JobExport\ExporterColumns\ColumnListRowFixedWidth.cshtml"
           Write(Html.Label(Model.Name, new { @class = "SectionLabel" }));

    
    #line default
    #line hidden
WriteLiteral("</td>\r\n            <td>");
    
    #line 9 "..\..\Views\JobExport\ExporterColumns\ColumnListRowFixedWidth.cshtml"
           Write(Model.Action.Description());

    
    #line default
    #line hidden
WriteLiteral("</td>\r\n            <td>");
    
    #line 10 "..\..\Views\JobExport\ExporterColumns\ColumnListRowFixedWidth.cshtml"
           Write(Model.Aggregate.Description());

    
    #line default
    #line hidden
WriteLiteral("</td>\r\n            <td>");
    
    #line 11 "..\..\Views\JobExport\ExporterColumns\ColumnListRowFixedWidth.cshtml"
           Write(Model.Size);

    
    #line default
    #line hidden
WriteLiteral("</td>\r\n            <td>");
    
    #line 12 "..\..\Views\JobExport\ExporterColumns\ColumnListRowFixedWidth.cshtml"
           Write(Model.DefaultValue);

    
    #line default
    #line hidden
WriteLiteral("</td>\r\n            <td class=\"Actions\">\r\n               <a title=\"Edit\"  class=" +
"\"BrareTraButton iconbutton editIconbutton rowEditButton\" href=\"");
    
    #line 14 "..\..\Views\JobExport\ExporterColumns\ColumnListRowFixedWidth.cshtml"
                                                                                                    Write(Url.Action("ExporterColumnEdit", "JobExport", new { id = Model.Name, filter = Model.Filter, type = Model.Type }));

    
    #line default
    #line hidden
WriteLiteral("\">\r\n                   Edit\r\n               </a>\r\n            </td>\r\n        " +
"</tr>\r\n");
    
    #line 18 "..\..\Views\JobExport\ExporterColumns\ColumnListRowFixedWidth.cshtml"
 using (Html.BeginForm("ExportColumnRemove", "JobExport", FormMethod.Post, new { id = Model.Name }))
{
    
    #line default
    #line hidden
    
    #line 19 "..\..\Views\JobExport\ExporterColumns\ColumnListRowFixedWidth.cshtml"
WriteLiteral(Html.AntiForgeryToken());

    
    #line default
    #line hidden
    
    #line 20 "..\..\Views\JobExport\ExporterColumns\ColumnListRowFixedWidth.cshtml"
WriteLiteral(Html.Hidden("Name", Model.Name));

    
    #line default
    #line hidden
    
    #line 21 "..\..\Views\JobExport\ExporterColumns\ColumnListRowFixedWidth.cshtml"
WriteLiteral(Html.Hidden("Filter", Model.Filter));

    
    #line default
    #line hidden
    
    #line 22 "..\..\Views\JobExport\ExporterColumns\ColumnListRowFixedWidth.cshtml"
WriteLiteral(Html.Hidden("Type", Model.Type));

    
    #line default
    #line hidden
WriteLiteral("        <tr class=\"RemoveColumn\">\r\n            <td>");
    
    #line 24 "..\..\Views\JobExport\ExporterColumns\ColumnListRowFixedWidth.cshtml"
           Write(Html.Label(Model.Name, new { @class = "SectionLabel" }));

    
    #line default
    #line hidden
WriteLiteral("</td>\r\n            <td>");
    
    #line 25 "..\..\Views\JobExport\ExporterColumns\ColumnListRowFixedWidth.cshtml"
           Write(Html.Hidden("Action", Model.Action));

    
    #line default
    #line hidden
    
    #line 25 "..\..\Views\JobExport\ExporterColumns\ColumnListRowFixedWidth.cshtml"
                                                Write(Model.Action.Description());

    
    #line default
    #line hidden
WriteLiteral("</td>\r\n            <td>");
    
    #line 26 "..\..\Views\JobExport\ExporterColumns\ColumnListRowFixedWidth.cshtml"
           Write(Html.Hidden("Aggregate", Model.Aggregate));

    
    #line default
    #line hidden
    
    #line 26 "..\..\Views\JobExport\ExporterColumns\ColumnListRowFixedWidth.cshtml"
                                                  Write(Model.Aggregate.Description());

    
    #line default
    #line hidden
WriteLiteral("</td>\r\n            <td>");
    
    #line 27 "..\..\Views\JobExport\ExporterColumns\ColumnListRowFixedWidth.cshtml"
           Write(Html.Hidden("Size", Model.Size));

    
    #line default
    #line hidden
    
    #line 27 "..\..\Views\JobExport\ExporterColumns\ColumnListRowFixedWidth.cshtml"
                                          Write(Model.Size);

    
    #line default
    #line hidden
WriteLiteral("</td>\r\n            <td>");
    
    #line 28 "..\..\Views\JobExport\ExporterColumns\ColumnListRowFixedWidth.cshtml"
           Write(Html.Hidden("DefaultValue", Model.DefaultValue));

    
    #line default
    #line hidden
    
    #line 28 "..\..\Views\JobExport\ExporterColumns\ColumnListRowFixedWidth.cshtml"
                                                  Write(Model.DefaultValue);

    
    #line default
    #line hidden
WriteLiteral("</td>\r\n            <td class=\"Actions\">\r\n               <button type=\"submit\" t" +
"itle=\"Remove\" class=\"BrareTraButton iconbutton deleteIconbutton\">\r\n            " +
"        Remove\r\n               </button>\r\n            </td>\r\n        </" +
"tr>\r\n");
    
    #line 36 "..\..\Views\JobExport\ExporterColumns\ColumnListRowFixedWidth.cshtml"
}

    
    #line default
    #line hidden
WriteLiteral("             ");
    
    #line 37 "..\..\Views\JobExport\ExporterColumns\ColumnListRowFixedWidth.cshtml"
        Write(WebPageExtensions.BundleTag(Html, ASP.Global_asax.BrareTra_RALNOTEC_Web_Scripts_JobExport_exporterinfo()));

    
    #line default
    #line hidden
WriteLiteral("\r\n");
}
    }
}
#pragma warning restore 1591
