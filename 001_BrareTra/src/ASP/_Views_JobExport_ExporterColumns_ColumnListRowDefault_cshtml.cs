#pragma warning disable 1591

namespace ASP
{
    #line hidden
    using System;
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
    
    #line 2 "..\..\Views\JobExport\ExporterColumns\ColumnListRowDefault.cshtml"
    using BrareTra.RALNOTEC.Web.ViewModels.JobExport;
    
    #line default
    #line hidden
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/JobExport/ExporterColumns/ColumnListRowDefault.cshtml")]
    public class _Views_JobExport_ExporterColumns_ColumnListRowDefault_cshtml : System.Web.Mvc.WebViewPage<BrareTra.RALNOTEC.Web.ViewModels.JobExport.JobExportColumnViewModel>
    {
public _Views_JobExport_ExporterColumns_ColumnListRowDefault_cshtml()
{
}
public override void Execute()
{
WriteLiteral("        <tr>\r\n            <td>");
    
    #line 8 "..\..\Views\JobExport\ExporterColumns\ColumnListRowDefault.cshtml"
           Write(Html.Label(Model.Name, new { @class = "SectionLabel" }));

    
    #line default
    #line hidden
WriteLiteral("</td>\r\n            <td>");
    
    #line 9 "..\..\Views\JobExport\ExporterColumns\ColumnListRowDefault.cshtml"
           Write(Model.Action.Description());

    
    #line default
    #line hidden
WriteLiteral("</td>\r\n            <td>");
    
    #line 10 "..\..\Views\JobExport\ExporterColumns\ColumnListRowDefault.cshtml"
           Write(Model.Aggregate.Description());

    
    #line default
    #line hidden
WriteLiteral("</td>\r\n        </tr>\r\n");
}
    }
}
#pragma warning restore 1591
