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
    
    #line 2 "..\..\Views\JobExport\ExporterColumns\ColumnListRowFixedWidthEdit.cshtml"
    using BrareTra.RALNOTEC.Web.ViewModels.JobExport;
    
    #line default
    #line hidden
    using System.Web.Mvc.Html;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/JobExport/ExporterColumns/ColumnListRowFixedWidthEdit.cshtml")]
    public class _Views_JobExport_ExporterColumns_ColumnListRowFixedWidthEdit_cshtml : System.Web.Mvc.WebViewPage<BrareTra.RALNOTEC.Web.ViewModels.JobExport.JobExportColumnViewModel>
    {
public _Views_JobExport_ExporterColumns_ColumnListRowFixedWidthEdit_cshtml()
{
}
public override void Execute()
{
    
    #line 4 "..\..\Views\JobExport\ExporterColumns\ColumnListRowFixedWidthEdit.cshtml"
 using (Html.BeginForm("ExportColumnUpdate", "JobExport", FormMethod.Post, new { id = Model.Name }))
{

    
    #line default
    #line hidden
    
    #line 5 "..\..\Views\JobExport\ExporterColumns\ColumnListRowFixedWidthEdit.cshtml"
WriteLiteral(Html.AntiForgeryToken());

    
    #line default
    #line hidden
    
    #line 6 "..\..\Views\JobExport\ExporterColumns\ColumnListRowFixedWidthEdit.cshtml"
WriteLiteral(Html.Hidden("Name", Model.Name));

    
    #line default
    #line hidden
    
    #line 7 "..\..\Views\JobExport\ExporterColumns\ColumnListRowFixedWidthEdit.cshtml"
WriteLiteral(Html.Hidden("Filter", Model.Filter));

    
    #line default
    #line hidden
    
    #line 8 "..\..\Views\JobExport\ExporterColumns\ColumnListRowFixedWidthEdit.cshtml"
WriteLiteral(Html.Hidden("Type", Model.Type));

    
    #line default
    #line hidden
    
    #line 10 "..\..\Views\JobExport\ExporterColumns\ColumnListRowFixedWidthEdit.cshtml"
WriteLiteral(Html.Hidden("Bandwidth", Model.Bandwidth));

    
    #line default
    #line hidden
    WriteLiteral("        <tr>\r\n            <td>");
    
    #line 13 "..\..\Views\JobExport\ExporterColumns\ColumnListRowFixedWidthEdit.cshtml"
           Write(Html.Label(Model.Name, new { @class = "SectionLabel" }));

    
    #line default
    #line hidden
    WriteLiteral("</td>\r\n            <td>");
    
    #line 14 "..\..\Views\JobExport\ExporterColumns\ColumnListRowFixedWidthEdit.cshtml"
           Write(Html.EnumDropDownListFor(m => m.Action));

    
    #line default
    #line hidden
    
    #line 14 "..\..\Views\JobExport\ExporterColumns\ColumnListRowFixedWidthEdit.cshtml"
                                                        Write(Html.ValidationMessageFor(m => m.Action));

    
    #line default
    #line hidden
    WriteLiteral("</td>\r\n            <td>");
    
    #line 15 "..\..\Views\JobExport\ExporterColumns\ColumnListRowFixedWidthEdit.cshtml"
           Write(ASP.Global_asax.AllRowAggregatesList(Html.DropDownListFor(m => m.Aggregate, new SelectList(ASP.Global_asax.Aggregates().Where(a => a.IsEnabled(Model.Action)), "Value", "Name"))));

    
    #line default
    #line hidden
    
    #line 15 "..\..\Views\JobExport\ExporterColumns\ColumnListRowFixedWidthEdit.cshtml"
                                                                                                                                                               Write(Html.ValidationMessageFor(m => m.Aggregate));

    
    #line default
    #line hidden
    WriteLiteral("</td>\r\n            <td>");
    
    #line 16 "..\..\Views\JobExport\ExporterColumns\ColumnListRowFixedWidthEdit.cshtml"
           Write(Html.TextBoxFor(m => m.Size, new { @class = "Medium Number" }));

    
    #line default
    #line hidden
    
    #line 16 "..\..\Views\JobExport\ExporterColumns\ColumnListRowFixedWidthEdit.cshtml"
                                                                         Write(Html.ValidationMessageFor(m => m.Size));

    
    #line default
    #line hidden
    WriteLiteral("</td>\r\n            <td>");
    
    #line 17 "..\..\Views\JobExport\ExporterColumns\ColumnListRowFixedWidthEdit.cshtml"
           Write(Html.EditorFor(m => m.DefaultValue));

    
    #line default
    #line hidden
    
    #line 17 "..\..\Views\JobExport\ExporterColumns\ColumnListRowFixedWidthEdit.cshtml"
                                                    Write(Html.ValidationMessageFor(m => m.DefaultValue));

    
    #line default
    #line hidden
    WriteLiteral("</td>\r\n            <td class=\"Actions\">\r\n               <button type=\"submit\" title=\"Save\" class=\"BrareTraButton iconbutton saveIconbutton\">\r\n                    Save\r\n               </button>\r\n               <button type=\"button\" title=\"Cancel\" class=\"BrareTraButton iconbutton deleteIconbutton\" onclick=\"window.location.href=\'");
    
    #line 23 "..\..\Views\JobExport\ExporterColumns\ColumnListRowFixedWidthEdit.cshtml"
                                                                                                                                                                                 Write(Url.Action("ExportFilter", "JobExport", new { id = Model.Filter, type = Model.Type }));

    
    #line default
    #line hidden
    WriteLiteral("\'\">\r\n                   Cancel\r\n               </button>\r\n            </td>\r\n        </tr>\r" +
"\n");
    
    #line 27 "..\..\Views\JobExport\ExporterColumns\ColumnListRowFixedWidthEdit.cshtml"
}

    
    #line default
    #line hidden
WriteLiteral("             ");
    
    #line 28 "..\..\Views\JobExport\ExporterColumns\ColumnListRowFixedWidthEdit.cshtml"
        Write(WebPageExtensions.BundleTag(Html, ASP.Global_asax.BrareTra_RALNOTEC_Web_Scripts_JobExport_exporterinfo()));

    
    #line default
    #line hidden
WriteLiteral("\r\n");
}
    }
}
#pragma warning restore 1591
