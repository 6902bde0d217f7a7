#pragma warning disable 1591

namespace ASP
{
    #line hidden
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
    
    #line 2 "..\..\Views\JobExport\ChangeExporterFilter.cshtml"
    using BrareTra.RALNOTEC.Web.ViewModels.JobExport;
    
    #line default
    #line hidden
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/JobExport/ChangeExporterFilter.cshtml")]
    public class _Views_JobExport_ChangeExporterFilter_cshtml : System.Web.Mvc.WebViewPage<BrareTra.RALNOTEC.Web.ViewModels.JobExport.EditExportViewModel>
    {
public _Views_JobExport_ChangeExporterFilter_cshtml()
{
}
public override void Execute()
{
WriteLiteral("<select name=\"Filter\" id=\"Filter\" class=\"Large filterSelect\">\r\n");
    
    #line 4 "..\..\Views\JobExport\ChangeExporterFilter.cshtml"
     foreach (var filter in ASP.Global_asax.FilteredReportExportersList(Model.Name)) {  

    
    #line default
    #line hidden
WriteLiteral("        <option value=\"");
    
    #line 5 "..\..\Views\JobExport\ChangeExporterFilter.cshtml"
                 Write(filter);

    
    #line default
    #line hidden
WriteLiteral("\">");
    
    #line 5 "..\..\Views\JobExport\ChangeExporterFilter.cshtml"
                           Write(filter);

    
    #line default
    #line hidden
WriteLiteral("</option>\r\n");
    
    #line 6 "..\..\Views\JobExport\ChangeExporterFilter.cshtml"
    }

    
    #line default
    #line hidden
WriteLiteral("</select>\r\n");
}
}
}
#pragma warning restore 1591
