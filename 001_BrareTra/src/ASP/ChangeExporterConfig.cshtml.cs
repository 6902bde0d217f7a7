namespace ASP
{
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
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/JobExport/ChangeExporterConfig.cshtml")]
    public class _Views_JobExport_ChangeExporterConfig_cshtml : System.Web.Mvc.WebViewPage<BrareTra.RALNOTEC.Web.ViewModels.JobExport.EditExportViewModel>
    {
        public _Views_JobExport_ChangeExporterConfig_cshtml()
        {
        }
        public override void Execute()
        {

WriteLiteral("\r\n\r\n<div");

WriteLiteral(" class=\"dialog-arrow down-right\"");

WriteLiteral("></div>\r\n");

            
            #line 9 "..\..\Views\JobExport\ChangeExporterConfig.cshtml"
 using (Html.BeginForm("ChangeExporterConfiguration", "JobExport", FormMethod.Post, new
{
    id = "frmChangeExporterConfig",
    data_form = "dialog",
    data_form_close = "#dialog",
    data_form_target = "#dialog > .ui-dialog-content",
    data_form_validate = "pa-validator",
    data_controller = "pa-advfilter",
    data_type = "json",
    data_options = "{paging:true}"
}))
{
    

            
            #line default
            #line hidden
WriteLiteral("    ");

WriteLiteral("<article");

WriteLiteral(" class=\"export-config-form\"");

WriteLiteral(">\r\n        ");

WriteLiteral("<ul");

WriteLiteral(" class=\"pa-base-list pa-report-options\"");

WriteLiteral(">\r\n");

WriteLiteral("            ");

            
            #line 23 "..\..\Views\JobExport\ChangeExporterConfig.cshtml"
       Write(Html.Partial((Model.IsEditMode ? BrareTra.RALNOTEC.JobExport.PAJobExporterType.FromID(Model.EditedExportTypeID) : BrareTra.RALNOTEC.JobExport.PAJobExporterType.FromID(Model.LastSelectedExportType.Id)).ConfigFormViewPath));

            
            #line default
            #line hidden
WriteLiteral(@"
            <li class=""pa-base-list__item"">
                <div class=""pa-report-options__action pa-report-options__action--centered"">
"); 
            
            #line 26 "..\..\Views\JobExport\ChangeExporterConfig.cshtml"
                       Write(Html.SubmitButton("Close", Html.Icon("check"), new
                  {
                      data_close_target = "#advfilter-dialog",
                      data_validate = "disabled",
                      id = "btn-apply-exporter-config"
                  }));

            
            #line default
            #line hidden
WriteLiteral("\r\n                ");

WriteLiteral("</div>\r\n            ");

WriteLiteral("</li>\r\n        ");

WriteLiteral("</ul>\r\n    ");

WriteLiteral("</article>\r\n");

            
            #line 31 "..\..\Views\JobExport\ChangeExporterConfig.cshtml"
}

            
            #line default
            #line hidden
WriteLiteral("\r\n<script>\r\n    ;(function () {\r\n        var lastUID = document.querySelector(\"[name=\'L" +
"astSelectedExportType.UID\']\").value;\r\n\r\n        $(\"input[name=\'ExporterType.I" +
"d\']\").on(\"change\", function (e) {\r\n            var newUID = $(this).data(\"uid\");\r\n" +
"            if (newUID != lastUID) {\r\n                document.querySelector(\".exp" +
"ort-config-form\").classList.add(\"hidden\");\r\n            }\r\n        });\r\n    })(" +
");\r\n</script>\r\n");

        }
    }
}
#pragma warning restore 1591
