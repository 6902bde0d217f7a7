namespace ASP {
    using System.Collections.Generic;
    using System.Linq;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.WebPages;
    using Microsoft.AspNet.Identity;
    using Microsoft.Security.Application;
    using BrareTra.Web.Infrastructure;
    using System.IO.Compression;
    using System.Net.Http;
    using System.Net.Http.Headers;
    using Newtonsoft.Json;
    using BrareTra.RALNOTEC.Web.Infrastructure;
    using BrareTra.RALNOTEC.Web.ViewModels;
    using BrareTra.RALNOTEC.Web.ViewModels.JobDataView;
    using BrareTra.RALNOTEC.Web.ViewModels.Shared;
    using System.Data.Entity;
    using BrareTra.Web.Models;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/JobDataView/JobDataViewList.cshtml")]
    public class _Views_JobDataView_JobDataViewList_cshtml : System.Web.Mvc.WebViewPage<BrareTra.RALNOTEC.Web.ViewModels.JobDataView.JobDataViewWebGridPage> {
        static _Views_JobDataView_JobDataViewList_cshtml() {
        }
		public _Views_JobDataView_JobDataViewList_cshtml() {
        }

        public override void Execute() {
    var gridModel = Model.Grid;

    var gridHelper = Html.WebGrid(gridModel);
    var columns = new List<WebGridColumn>();

    var imageColumn = gridHelper.Column(
        canSort: false,
        format: _item =>
        {
            var item = (JobDataViewListViewModel)_item;
            return new HelperResult(__razor_template_writer =>
            {
                WriteLiteralTo(__razor_template_writer, "                ");
                WriteTo(__razor_template_writer, this.Html.ActionLink(HttpContext.GetGlobalResourceObject("Resources", "Edit", null).ToString(), "Edit", "JobDataView", new {id = item.OptionsString}, null));
            });
        });

    columns.Add(imageColumn);

    var printerColumn = gridHelper.Column("Printer", canSort: true, header: HttpContext.GetGlobalResourceObject("Resources", "JobDataViewPrinterColHeader", null).ToString(), format: _item =>
    {
    var item = (JobDataViewListViewModel)_item;
        return new HelperResult(__razor_template_writer =>
        {
            WriteLiteralTo(__razor_template_writer, "        ");
            WriteTo(__razor_template_writer, item.Printer);
            WriteLiteralTo(__razor_template_writer, " ");
            WriteTo(__razor_template_writer, item.Site);
            WriteLiteralTo(__razor_template_writer, "\r\n    ");
        });
});
    printerColumn.Style("nameColumn");
    columns.Add(printerColumn);

    var computerColumn = gridHelper.Column("Computer", canSort: true, header: HttpContext.GetGlobalResourceObject("Resources", "JobDataViewComputerColHeader", null).ToString());
    computerColumn.Style("emailColumn");
    columns.Add(computerColumn);

    var dateColumn = gridHelper.Column("DateCreated", canSort: true, header: HttpContext.GetGlobalResourceObject("Resources", "JobDataViewDateColHeader", null).ToString(), style: "roleColumn",
        format: _item =>
        {
            var item = (JobDataViewListViewModel)_item;
            return new HelperResult(__razor_template_writer =>
            {
                WriteTo(__razor_template_writer, item.DateCreated);
                WriteLiteralTo(__razor_template_writer, " ");
                WriteTo(__razor_template_writer, item.TimeCreated);
            });
        });
    columns.Add(dateColumn);

    gridHelper.Columns(columns.ToArray());
    gridHelper.EmptyRowCellFormat(_viewModel => Html.Raw("No Entries Found"));
    gridHelper.EmptyRowStyle("emptyRow");

    if (Model.IsPostBack)
    {
        Response.Write(gridHelper.GetHtml(columns: gridModel.Columns, mode: WebGridPagerModes.All, numericLinksCount: 14, tableStyle: "webgrid-table", headerStyle: "webgrid-header", footerStyle: "webgrid-footer", rowStyle: "webgrid-row-style", alternatingRowStyle: "webgrid-alternating-row", selectedRowStyle: "webgrid-selected-row"));
    } 
    else {
WriteLiteral("        ");

Write(gridHelper.GetHtml(columns: gridModel.Columns, mode: WebGridPagerModes.All, numericLinksCount: 14, tableStyle: "webgrid-table", headerStyle: "webgrid-header", footerStyle: "webgrid-footer", rowStyle: "webgrid-row-style", alternatingRowStyle: "webgrid-alternating-row", selectedRowStyle: "webgrid-selected-row"));

WriteLiteral("\r\n");
    }
        }
    }
}
