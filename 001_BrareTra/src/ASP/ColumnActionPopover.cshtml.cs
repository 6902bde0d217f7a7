namespace ASP
{
    using System;
    using System.Collections.Concurrent;
#line hidden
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
    using BrareTra.RALNOTEC;
    using System.Web.UI;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/JobExport/ExporterColumns/ColumnActionPopover.cshtml")]
    public class _Views_JobExport_ExporterColumns_ColumnActionPopover_cshtml : System.Web.Mvc.WebViewPage<dynamic>
    {
        static _Views_JobExport_ExporterColumns_ColumnActionPopover_cshtml()
        {
        }

        public override void Execute()
        {
WriteLiteral("<div class=\"column-select-action-type\">\r\n");
WriteLiteral("    <ul style=\"list-style-type: none\">\r\n");
            
            #line 18 "..\..\..\..\..\PrintAudit.RALNOTEC.Web\Areas\Admin\Views\JobExport\ExporterColumns\ColumnActionPopover.cshtml"
         foreach (Enum colActionType in Model.supportedActionTypes)
        {


WriteLiteral("            <li><a href=\"#\" data-action=\"");
            
            #line 21 "..\..\..\..\..\PrintAudit.RALNOTEC.Web\Areas\Admin\Views\JobExport\ExporterColumns\ColumnActionPopover.cshtml"
                                      Write(colActionType);

            
            #line default
            #line hidden
WriteLiteral("\"><span uk-icon=\'");
            
            #line 21 "..\..\..\..\..\PrintAudit.RALNOTEC.Web\Areas\Admin\Views\JobExport\ExporterColumns\ColumnActionPopover.cshtml"
                                                      Write(colActionType.GetAttribute<BrareTra.RALNOTEC.Web.LanraRixActionButtonAttribute>().ActionButtonIconCss);

            
            #line default
            #line hidden
WriteLiteral("\'></span>\r\n                ");
            
            #line 22 "..\..\..\..\..\PrintAudit.RALNOTEC.Web\Areas\Admin\Views\JobExport\ExporterColumns\ColumnActionPopover.cshtml"
           Write(colActionType.GetAttribute<BrareTra.RALNOTEC.Web.LanraRixActionButtonAttribute>().Label);

            
            #line default
            #line hidden
WriteLiteral("\r\n            </a></li>\r\n");
            
            #line 24 "..\..\..\..\..\PrintAudit.RALNOTEC.Web\Areas\Admin\Views\JobExport\ExporterColumns\ColumnActionPopover.cshtml"
        }

            
            #line default
            #line hidden
WriteLiteral("    </ul>\r\n</div>\r\n");
        }
    }
}
#pragma warning restore 1591
