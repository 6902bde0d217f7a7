namespace ASP
{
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Task/HistoryList.cshtml")]
    public class _Views_Task_HistoryList_cshtml : System.Web.Mvc.WebViewPage<BrareTra.Web.Infrastructure.PA7WebGridPage>
    {
        static _Views_Task_HistoryList_cshtml()
        {
        }
        public _Views_Task_HistoryList_cshtml()
        {
        }
        public override void Execute()
        {
            WriteLiteral("\r\n");




            WriteLiteral("\r\n<script type=\"text/ng-template\" id=\"taskHistoryPopup.html\">\r\n\t<div class=\"modal-header\">\r\n\t\t<h3 class=\"modal-title\">{{showTaskModalTitle}}</h3>\r\n\t</div>\r\n\t<div class=\"modal-body\">\r\n\t\t<div ng-include=\"\'/Task/View/\' + showingTaskId\"></div>\r\n\t</div>\r\n</script>\r\n<div class=\"box box-info\" ng-controller=\"TaskHistoryController as history\">\r\n    <div class=\"box-header\">\r\n    \t<h3 class=\"panel-title\">\r\n    \t\t<span translate=\"historyTask\"></span>\r\n    \t\t<!-- <span class=\"labs\">\r\n\t\t\t<span ng-show=\"history.showTitle\">{{history.title}}</span>\r\n\t\t\t<span translate=\"total\"></span>: {{history.filteredItems.length}}\r\n    \t\t</span> --!>\r\n    \t</h3>\r\n        <div class=\"box-tools pull-right\">\r\n            <button class=\'btn btn-box-tool\' data-widget=\'collapse\'><i class=\'fa fa-minus\'></i></button>\r\n        </div><!-- /.box-tools -->\r\n    </div>\r\n    <!-- </div><div class=\"panel-body\"> -->\r\n\t<div class=\"box-body with-border\">\r\n\t\t<header class=\"panel-heading form-horizontal\">\r\n\t\t\t<div class=\"col-sm-10\">\r\n\t\t\t\t<div class=\"form-group\">\r\n\t\t\t\t\t");


            Write(Html.BootstrapDateTimePicker(
                "startDate",
                @Html.Label("dateStart", Resources.TaskResx.MonitorTask_MonitorTask_StartDate, new { @class="control-label" }), 
                "y",
                "en",
                @"mo\nth"));


            WriteLiteral("\r\n\t\t\t\t\t");


            Write(Html.BootstrapDateTimePicker(
                "endDate",
                @Html.Label("dateEnd", Resources.TaskResx.MonitorTask_MonitorTask_EndDate, new { @class="control-label" }),
                "y",
                "en",
                @"mo\nth"));


            WriteLiteral("\r\n\t\t\t\t</div>\r\n\t\t\t</div>\r\n\r\n\t\t\t<div class=\"row\">\r\n\t\t\t\t<div class=\"col-sm-4\">\r\n\t\t\t\t\t");


            Write(Html.DropDownListFor(model => model.ItemsPerPage, Html.GetWebGridPageItemsPerPageSelectList(), (object)new { @class = "form-control with-pagination-ddl", ng_model = "history.tasksPerPage" }));


            WriteLiteral(" ");

            Write(Html.LabelFor(model => model.ItemsPerPage, Resources.TaskResx.Index_PerPage));


            WriteLiteral("\r\n\t\t\t\t</div>\r\n\t\t\t</div>\r\n\t\t</header>\r\n\r\n        <div class=\"panel-body\">\r\n            <div class=\"table-responsive\">\r\n                <table class=\"table table-striped table-vmiddle\">\r\n                    <thead>\r\n                        <tr>\r\n                            ");


            WriteLiteral("\r\n                            ");


            WriteLiteral("\r\n                            ");


            WriteLiteral("\r\n                            ");


            WriteLiteral("\r\n                        </tr>\r\n                    </thead>\r\n\r\n                    <tr ng-cloak ng-repeat=\"task in history.visibleItems\" ng-click=\"history.selectItem(task.taskId)\" ng-class=\"{\'active\': history.selectedTaskId === task.taskId}\" row=\"/Task/View/{{task.taskId}}\">\r\n                        <td>");

            Write(Html.Raw(@WebGridRenderExtensions.BuildRazorGridController<BrareTra.RALNOTEC.Web.ViewModels.Task.HistoryListItemViewModel>(this, @Url.Action("Virtual_HistoryList","Task",null), item => Html.Partial("HistoryListInitiatorColumn", item), "").ToString()));


            WriteLiteral("</td>\r\n\r\n                        <td>");

            Write(Html.Raw(@WebGridRenderExtensions.BuildRazorGridController<BrareTra.RALNOTEC.Web.ViewModels.Task.HistoryListItemViewModel>(this, @Url.Action("Virtual_HistoryList","Task",null), item => Html.Partial("HistoryListStateColumn", item), "").ToString()));


            WriteLiteral("</td>\r\n                    </tr>\r\n                </table>\r\n            </div>\r\n        </div>\r\n\r\n        <footer class=\"panel-footer\">\r\n            <div class=\"row\">\r\n                <h5 ng-if=\"history.isFetching && !history._initialLoad\" class=\"text-center\">\r\n                    <!-- isFetching shows that jsonp request is still awaiting for response -->\r\n                    <img src=\"/Areas/Core/Content/img/ajax-loader.gif\" />\r\n                </h5>\r\n                <div class=\"col-sm-12 text-center\">\r\n                    <pagination page=\"history.currentPage\" on-select-page=\"history.pageChanged(currentPage)\" items-per-page=\"history.tasksPerPage\" total-items=\"history.filteredItems.length\" class=\"pagination-sm pagination\" boundary-links=\"true\" rotate=\"false\" first-text=\"«\" previous-text=\"‹\" next-text=\"›\" last-text=\"»\">\r\n\t\t\t\t\t\r\n\t\t\t\t</div>\r\n            </div>\r\n        </footer>\r\n    </div>\r\n</div>\r\n\r\n");

        }

    }
}
#pragma warning restore 1591
