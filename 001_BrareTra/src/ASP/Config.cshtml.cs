#pragma warning disable 1591

namespace ASP
{
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using System.Web.WebPages.Html;
    using Telerik.Web.Mvc.Infrastructure;
    using RazorGenerator.Mvc;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using Newtonsoft.Json;
    using BrareTra;
    using BrareTra.Extensions;
    using BrareTra.Utilities;
    using BrareTra.Web.UI.Controllers;
    using Ninject.Extensions.ContextPreservation;
    using BrareTra.RALNOTEC.CustomFieldImportExport;
    using BrareTra.RALNOTEC.ImportExport;
    using BrareTra.RALNOTEC.Web.App_GlobalResources;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/CustomFieldImportExport/Exporters/Config.cshtml")]
    public partial class _Views_CustomFieldImportExport_Exporters_Config_cshtml : System.Web.Mvc.WebViewPage<BrareTra.RALNOTEC.Web.ViewModels.CustomFieldImportExport.BaseCustomFieldExporterViewModel>
    {
        #line hidden

        public _Views_CustomFieldImportExport_Exporters_Config_cshtml()
        {
        }
        public override void Execute()
        {

            
            #line 2 "..\..\Areas\Tpa7-us.wt-portal.braretra.biz\Views\CustomFieldImportExport\Exporters\Config.cshtml"
 if(Model.ExporterType == PACustomFieldExporterType.Database)
{
if(Model.ExportDestination.DestinationType == PAExportDestinationType.ExcelFile)
{

            
            #line default
            #line hidden

WriteLiteral("<div");

WriteLiteral(" class=\"m-b-md large-12 medium-56 small-2 columns\"");

WriteLiteral(">\r\n    ");

WriteLiteral("<div");

WriteLiteral(" class=\"row\"");

WriteLiteral(">\r\n        ");

WriteLiteral("<div");

WriteLiteral(" class=\"small-24 medium-12 columns\"");

WriteLiteral(">");

WriteLiteral("<h3>");

            
            #line 7 "..\..\Areas\Tpa7-us.wt-portal.braretra.biz\Views\CustomFieldImportExport\Exporters\Config.cshtml"
                         Write(Resources.Strings.ResourceManager.GetString("ExcelExporterOptionsLabel"));

            
            #line default
            #line hidden

WriteLiteral("</h3>");

WriteLiteral("</div>");

WriteLiteral("\r\n        ");

WriteLiteral("<div");

WriteLiteral(" class=\"small-12 medium-12 columns\"");

WriteLiteral(">");

            
            #line 8 "..\..\Areas\Tpa7-us.wt-portal.braretra.biz\Views\CustomFieldImportExport\Exporters\Config.cshtml"
                                                                          Write(Html.Partial("ExcelExportConfigOptions", Model.ExportDestination.DestinationType));

            
            #line default
            #line hidden

WriteLiteral("</div>");

WriteLiteral("\r\n    ");

WriteLiteral("<div");

WriteLiteral(" class=\"small-24 medium-12 columns\"");

WriteLiteral(">");

WriteLiteral("<h3>");

            
            #line 10 "..\..\Areas\Tpa7-us.wt-portal.braretra.biz\Views\CustomFieldImportExport\Exporters\Config.cshtml"
                 Write(Resources.Strings.ResourceManager.GetString("CustomFieldExporter_Database_ExcelOptionsLabel"));

            
            #line default
            #line hidden

WriteLiteral("</h3>");

WriteLiteral("</div>");

WriteLiteral("\r\n    ");

WriteLiteral("<div");

WriteLiteral(" class=\"small-12 medium-12 columns\"");

WriteLiteral(">");

            
            #line 11 "..\..\Areas\Tpa7-us.wt-portal.braretra.biz\Views\CustomFieldImportExport\Exporters\Config.cshtml"
                                                        Write(Html.Partial("ExcelExportConfigOptions", PAExportDestinationType.ExcelFile));

            
            #line default
            #line hidden

WriteLiteral("</div>");

WriteLiteral("\r\n        ");

WriteLiteral("</div>");

WriteLiteral("\r\n    ");

WriteLiteral("</div>");

WriteLiteral("\r\n");

            
            #line 13 "..\..\Areas\Tpa7-us.wt-portal.braretra.biz\Views\CustomFieldImportExport\Exporters\Config.cshtml"
}
else if(Model.ExportDestination.DestinationType == PAExportDestinationType.CsvFile)
{

            
            #line default
            #line hidden

WriteLiteral("<div");

WriteLiteral(" class=\"m-b-md large-12 medium-56 small-2 columns\"");

WriteLiteral(">\r\n\r\n    ");

WriteLiteral("<div");

WriteLiteral(" class=\"row\"");

WriteLiteral(">\r\n        ");

WriteLiteral("<div");

WriteLiteral(" class=\"small-24 medium-12 columns\"");

WriteLiteral(">");

WriteLiteral("<h3>");

            
            #line 18 "..\..\Areas\Tpa7-us.wt-portal.braretra.biz\Views\CustomFieldImportExport\Exporters\Config.cshtml"
                         Write(Resources.Strings.ResourceManager.GetString("CsvExporterOptionsLabel"));

            
            #line default
            #line hidden

WriteLiteral("</h3>");

WriteLiteral("</div>");

WriteLiteral("\r\n        ");

WriteLiteral("<div");

WriteLiteral(" class=\"small-12 medium-12 columns\"");

WriteLiteral(">");

            
            #line 19 "..\..\Areas\Tpa7-us.wt-portal.braretra.biz\Views\CustomFieldImportExport\Exporters\Config.cshtml"
                                                                          Write(Html.Partial("CsvExportConfigOptions", Model.ExportDestination.DestinationType));

            
            #line default
            #line hidden

WriteLiteral("</div>");

WriteLiteral("\r\n    ");

WriteLiteral("<div");

WriteLiteral(" class=\"small-24 medium-12 columns\"");

WriteLiteral(">");

WriteLiteral("<h3>");

            
            #line 21 "..\..\Areas\Tpa7-us.wt-portal.braretra.biz\Views\CustomFieldImportExport\Exporters\Config.cshtml"
                 Write(Resources.Strings.ResourceManager.GetString("CustomFieldExporter_Database_CsvOptionsLabel"));

            
            #line default
            #line hidden

WriteLiteral("</h3>");

WriteLiteral("</div>");

WriteLiteral("\r\n    ");

WriteLiteral("<div");

WriteLiteral(" class=\"small-12 medium-12 columns\"");

WriteLiteral(">");

            
            #line 22 "..\..\Areas\Tpa7-us.wt-portal.braretra.biz\Views\CustomFieldImportExport\Exporters\Config.cshtml"
                                                        Write(Html.Partial("CsvExportConfigOptions", PAExportDestinationType.CsvFile));

            
            #line default
            #line hidden

WriteLiteral("</div>");

WriteLiteral("\r\n        ");

WriteLiteral("</div>");

WriteLiteral("\r\n    ");

WriteLiteral("</div>");

WriteLiteral("\r\n");

            
            #line 24 "..\..\Areas\Tpa7-us.wt-portal.braretra.biz\Views\CustomFieldImportExport\Exporters\Config.cshtml"
}
else
{

            
            #line default
            #line hidden

WriteLiteral("<div");

WriteLiteral(" class=\"m-b-md large-12 medium-56 small-2 columns\"");

WriteLiteral(">");

WriteLiteral("\r\n        ");

WriteLiteral("<span>");

            
            #line 27 "..\..\Areas\Tpa7-us.wt-portal.braretra.biz\Views\CustomFieldImportExport\Exporters\Config.cshtml"
                  Write(Resources.Strings.ResourceManager.GetString("UsingGlobalSettingExporterLabel"));

            
            #line default
            #line hidden

WriteLiteral("</span>");

WriteLiteral("\r\n    ");

WriteLiteral("</div>");

WriteLiteral("\r\n");

            
            #line 29 "..\..\Areas\Tpa7-us.wt-portal.braretra.biz\Views\CustomFieldImportExport\Exporters\Config.cshtml"
}

}
else if(Model.ExporterType == PACustomFieldExporterType.Api)
{

            
            #line default
            #line hidden

WriteLiteral("<div");

WriteLiteral(" class=\"m-b-md large-12 medium-56 small-2 columns\"");

WriteLiteral(">\r\n    Post URL: ");

WriteLiteral("<input");

WriteLiteral(" type=\"text\"");

WriteLiteral(" name=\"url\"");

WriteLiteral(" value=\"\"");

WriteLiteral(" />\r\n");

WriteLiteral("</div>");

WriteLiteral("\r\n");

            
            #line 34 "..\..\Areas\Tpa7-us.wt-portal.braretra.biz\Views\CustomFieldImportExport\Exporters\Config.cshtml"
}
else
{

            
            #line default
            #line hidden

WriteLiteral("<div");

WriteLiteral(" class=\"m-b-md large-12 medium-56 small-2 columns\"");

WriteLiteral(">");

WriteLiteral("\r\n    ");

WriteLiteral("<span>");

            
            #line 36 "..\..\Areas\Tpa7-us.wt-portal.braretra.biz\Views\CustomFieldImportExport\Exporters\Config.cshtml"
          Write(Resources.Strings.ResourceManager.GetString("UsingGlobalSettingExporterLabel"));

            
            #line default
            #line hidden

WriteLiteral("</span>");

WriteLiteral("\r\n");

WriteLiteral("</div>");

WriteLiteral("\r\n");

            
            #line 38 "..\..\Areas\Tpa7-us.wt-portal.braretra.biz\Views\CustomFieldImportExport\Exporters\Config.cshtml"

}

            
            #line default
            #line hidden
        }
        #pragma warning restore 1591
    }
}
#pragma warning restore 1591
