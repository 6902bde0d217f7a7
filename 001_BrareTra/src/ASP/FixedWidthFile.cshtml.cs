namespace ASP
{
    using System;
    using System.Data.Common;
    using System.Data.SqlClient;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using WebGrease.Css.Extensions;
    using BrareTra.RALNOTEC.Web.ViewModels.JobExport;
    using BrareTra.RALNOTEC.Core.Extensions;
    using BrareTra.RALNOTEC.Core.Extensions.Html;
    using BrareTra.RALNOTEC.Core.Extensions.String;
    using BrareTra.RALNOTEC.Core.Extensions.URL;
    using BrareTra.RALNOTEC.Core.Extensions.Web;
    using BrareTra.RALNOTEC.Web.App_Code;
    using BrareTra.RALNOTEC.Web.Optimization;
    using BrareTra.RALNOTEC.Web.UI;
    using BrareTra.RALNOTEC.MVC.Helpers.URL;
    using BrareTra.RALNOTEC.MVC.Helpers.Web;
    using BrareTra.RALNOTEC.MVC.Helpers.Html;
    using BrareTra.RALNOTEC.MVC.Helpers.Validation;
    using BrareTra.RALNOTEC.Web.HelperClasses.Table;
    using BrareTra.RALNOTEC.Web.HelperClasses.AdvancedFilter;
    using BrareTra.RALNOTEC.Web.Controllers;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
    using System.Security.Claims;
    using System.Security.Principal;


    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/JobExport/Exporters/FixedWidthFile.cshtml")]
    public class _Views_JobExport_Exporters_FixedWidthFile_cshtml : System.Web.Mvc.WebViewPage<BrareTra.RALNOTEC.Web.ViewModels.JobExport.JobFixedWidthFileExporterViewModel>
    {
        public _Views_JobExport_Exporters_FixedWidthFile_cshtml()
        {
        }
        public override void Execute()
        {

WriteLiteral("\r\n\r\n<div");

WriteLiteral(" class=\"pa-export-row pa-o-list-item\"");

WriteLiteral(" data-widget=\"pa-export-row\"");

WriteLiteral(" data-state=\"expanded\"");

WriteLiteral("");

WriteAttribute("data-uid", Tuple.Create(" data-uid=\"", 409), Tuple.Create("\"", 425)
             
            #line 11 "..\..\Views\JobExport\Exporters\FixedWidthFile.cshtml"
, Tuple.Create(Tuple.Create("", 423), Tuple.Create<System.Object, System.Int32>(Model.UID
            
            #line default
            #line hidden
, 423), false)
);

WriteLiteral(">\r\n    ");

WriteLiteral("<header");

WriteLiteral(" class=\"pa-export-row__header\"");

WriteLiteral(">\r\n        ");

WriteLiteral("<div");

WriteLiteral(" class=\"pa-export-row__indicator\"");

WriteLiteral("></div>\r\n        ");

WriteLiteral("<div");

WriteLiteral(" class=\"pa-export-row__name\"");

WriteLiteral(">File Information</div>\r\n    </header>\r\n\r\n    ");

WriteLiteral("<ul");

WriteLiteral(" class=\"pa-fixed-width-definition\"");

WriteLiteral(">\r\n        <li");

WriteLiteral(" class=\"pa-fixed-width-definition__property\"");

WriteLiteral(">Filename: <span");

WriteLiteral(" class=\"pa-fixed-width-definition__file-name\"");

WriteLiteral(">");

            
            #line 25 "..\..\Views\JobExport\Exporters\FixedWidthFile.cshtml"
                                                                      Write(this.Model.FileName);

            
            #line default
            #line hidden
WriteLiteral("</span></li>\r\n        <li");

WriteLiteral(" class=\"pa-fixed-width-definition__property\"");

WriteLiteral(">Row Delimiter: <span");

WriteLiteral(" class=\"pa-fixed-width-definition__file-name\"");

WriteLiteral(">");

            
            #line 26 "..\..\Views\JobExport\Exporters\FixedWidthFile.cshtml"
                                                                                                                      Write(((BrareTra.RALNOTEC.JobExport.PAJobExportRowDelimiterType)this.Model.RowDelimeterType).GetFriendlyName());

            
            #line default
            #line hidden
WriteLiteral("</span></li>\r\n    ");

WriteLiteral("</ul>\r\n\r\n    ");

WriteLiteral("<div");

WriteLiteral(" class=\"widget-row\"");

WriteLiteral(">\r\n        ");

WriteLiteral("<div");

WriteLiteral(" class=\"pa-export-col-management\"");

WriteLiteral(">\r\n");

WriteLiteral("            ");

            
            #line 32 "..\..\Views\JobExport\Exporters\FixedWidthFile.cshtml"
       Write(Html.WidgetReport("export-col-" + ((BrareTra.RALNOTEC.Web.ViewModels.JobExport.JobExportViewModel)this.Model).Uid, ((BrareTra.RALNOTEC.Web.ViewModels.JobExport.JobExportViewModel)this.Model).ExportReportUrl, BrareTra.RALNOTEC.Web.Reports.ReportFile.FixedWidthFileFormat, new
            {
                jobExportID = ((BrareTra.RALNOTEC.Web.ViewModels.JobExport.JobExportViewModel)this.Model).Uid,

                var = Sha1.Encode(((BrareTra.RALNOTEC.Web.ViewModels.JobExport.JobExportViewModel)this.Model).ExportReportUrl + ((BrareTra.RALNOTEC.Web.ViewModels.JobExport.JobExportViewModel)this.Model).Uid)
            }));

            
            #line default
            #line hidden
WriteLiteral("\r\n        ");

WriteLiteral("</div>\r\n    ");

WriteLiteral("</div>\r\n");

WriteLiteral("</div>\r\n");

        }
    }
}
#pragma warning restore 1591
