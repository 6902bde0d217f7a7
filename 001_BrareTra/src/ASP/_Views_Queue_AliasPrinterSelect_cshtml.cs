namespace ASP
{
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.IO;
    using System.Runtime.CompilerServices;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using BrareTra.RALNOTEC;
    using BrareTra.RALNOTEC.Model;
    using BrareTra.RALNOTEC.Models;
    using BrareTra.RALNOTEC.ViewModels;
    using BrareTra.RALNOTEC.Web;
    using BrareTra.RALNOTEC.Web.Code;
    using BrareTra.RALNOTEC.Web.ViewModels;
    using BrareTra.RALNOTEC.Web.ViewModels.Client;
    using BrareTra.RALNOTEC.Web.ViewModels.ClientSettings;
    using BrareTra.RALNOTEC.Web.ViewModels.Display;
    using BrareTra.RALNOTEC.Web.ViewModels.Reports;
    using BrareTra.RALNOTEC.Web.ViewModels.Shared;
    using BrareTra.RALNOTEC.Web.ViewModels.UserManagement;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Queue/AliasPrinterSelect.cshtml")]
    public class _Views_Queue_AliasPrinterSelect_cshtml : System.Web.Mvc.WebViewPage<System.Collections.Generic.List<BrareTra.RALNOTEC.Models.PrinterListItem>>
    {
        public _Views_Queue_AliasPrinterSelect_cshtml()
        {
        }
        public override void Execute()
        {
WriteLiteral("\r\n");

WriteLiteral("<div");

WriteLiteral(" class=\"form-group\"");

WriteLiteral(">\r\n    <label");

WriteLiteral(" class=\"control-label\"");

WriteLiteral(" for=\"LocalPrinterPath\"");

WriteLiteral(">Local Printer Path <span");

WriteLiteral(" class=\"pm-field-required\"");

WriteLiteral(">*</span></label>\r\n    <select");

WriteLiteral(" class=\"form-control\"");

WriteLiteral(" data-bind=\"value: LocalPrinterPath\"");

WriteLiteral(@">
        <!-- ko foreach:  $root.ServerPrinters-->
        <option data-bind=""text: $data, value: $data""></option>
        <!--/ko-->
    </select>
</div>
");

#line 11 "..\..\Views\Queue\AliasPrinterSelect.cshtml"
 foreach (var p in Model)
{
    Write(Html.Raw(@"<div class=""form-group"">
                <label class=""control-label"" for=""SelectedPrinter"">Alias Path <span class=""pm-field-required"">*</span></label>
                <select class=""form-control"" data-bind=""options: $root.ServerPrinters, optionsText: function(item) { return item; }, optionsValue: function(item) { return item; }, value: PrinterAliases[" + p.PrinterId + "]\"></select>\r\n            </div>\r\n"));

#line 22 "..\..\Views\Queue\AliasPrinterSelect.cshtml"
}

        }
    }
}
#pragma warning restore 1591
