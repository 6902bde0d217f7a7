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
    using BrareTra.RALNOTEC.JobExport;


    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/JobExport/ExporterColumns/ColumnList.cshtml")]
    public class _Views_JobExport_ExporterColumns_ColumnList_cshtml : System.Web.Mvc.WebViewPage<BrareTra.RALNOTEC.Web.ViewModels.JobExport.EditExportViewModel>
    {
        public _Views_JobExport_ExporterColumns_ColumnList_cshtml()
        {
        }
        public override void Execute()
        {

WriteLiteral("\r\n");

WriteLiteral("\r\n<div");

WriteLiteral(" class=\"pa-export-columns\"");

WriteLiteral(">\r\n    ");

WriteLiteral("<div");

WriteLiteral(" class=\"widget-row\"");

WriteLiteral(">\r\n        ");

WriteLiteral("<div");

WriteLiteral(" class=\"widget-col\"");

WriteLiteral(">\r\n");

WriteLiteral("            ");

            
            #line 12 "..\..\Views\JobExport\ExporterColumns\ColumnList.cshtml"
       Write(Html.Partial((Model.IsEditMode ? PAJobExporterType.FromID(Model.EditedExportTypeID) : PAJobExporterType.FromID(Model.LastSelectedExportType.Id)).ColumnListViewPath));

            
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
