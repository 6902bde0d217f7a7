#pragma warning disable 1591
namespace ASP
{
    using System;
    using System.CodeDom.Compiler;
    using System.Linq;
    using System.Security;
    using System.Runtime.CompilerServices;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.UI;
    using System.Web.WebPages;
    using Microsoft.Owin.Security;
    using Microsoft.CSharp.RuntimeBinder;
    using RazorGenerator.Mvc;
    using BrareTra;
    using BrareTra.Web.Html;
    using BrareTra.Web.Infrastructure;
    using BrareTra.RALNOTEC.BLL;
    using BrareTra.RALNOTEC.Models;
    using BrareTra.RALNOTEC.Web;
    
    [PageVirtualPath("~/Views/Printer/LogicalPrintersList.cshtml")]
    #line hidden
    [GeneratedCode("RazorGenerator", "2.0.0.0")]
    public partial class _Views_Printer_LogicalPrintersList_cshtml : System.Web.Mvc.WebViewPage<BrareTra.Web.Infrastructure.PA7WebGridPage>
    {

        static _Views_Printer_LogicalPrintersList_cshtml()
        {
        }
        public _Views_Printer_LogicalPrintersList_cshtml()
                : base()
        {
        }

        public override void Execute()
        {
            #line 7 "..\..\Views\Printer\LogicalPrintersList.cshtml"
  
    var webgrid = Model;
            
            #line default
            #line hidden
#line 9 "..\..\Views\Printer\LogicalPrintersList.cshtml"

WriteLiteral("\r\n");

            #line default
            #line hidden

            
            #line 11 "..\..\Views\Printer\LogicalPrintersList.cshtml"
  
    Write(webgrid.GetHtml(
            tableStyle: "table table-bordered",
            headerStyle: "bg-gray color-palette",
            footerStyle: "bg-gray color-palette",
            mode: WebGridPagerModes.All,
            firstText: "<< First",
            previousText: "< Prev",
            nextText: "Next >",
            lastText: "Last >>",
            columns: new[] {
                webgrid.Column(format: item => Html.ActionLink(Convert.ToString((object)item.GroupName), "GroupDetails", new { id = item.Id })),
                webgrid.Column("PrinterCount", header: "Printers"),
                webgrid.Column(format: item => Html.Raw(BrareTra.RALNOTEC.Web.SupportingLibrary.GetConfigDescription(item.MergeType, BrareTra.RALNOTEC.Web.SupportingLibrary.ConfigDescTypes.PrintMergeType, "None")), header: "Type"),
                webgrid.Column("MergeOPL", header: "Merge OPL", format: item => (bool)item.MergeOPL ? Html.Raw("<span class='fa glyphicons text-red'>&#xe072;</span>") : Html.Raw("<span class='fa glyphicons text-navy'>&#xe073;</span>")),
                webgrid.Column(format: item => Html.ActionLink("Group Details", "LogicalPrinterGroup", new { id = item.Id }))
            },
            exclusions: null, rowStyle: null, alternatingRowStyle: null, selectedRowStyle: null, caption: null, displayHeader: true, fillEmptyRows: false, emptyRowCellValue: null)
);

            
            #line default
            #line hidden
        }
        #pragma warning restore 1591
    }
}
#pragma warning restore 1591
