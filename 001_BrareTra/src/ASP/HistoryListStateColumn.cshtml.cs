namespace ASP
{
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Task/HistoryListStateColumn.cshtml")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    public class _Views_Task_HistoryListStateColumn_cshtml : System.Web.Mvc.WebViewPage<BrareTra.RALNOTEC.Web.ViewModels.Task.HistoryListItemViewModel>
    {
        static _Views_Task_HistoryListStateColumn_cshtml()
        {
        }
        public _Views_Task_HistoryListStateColumn_cshtml()
        {
        }
        public override void Execute()
        {
            WriteLiteral("\n");

            if (Model.State == BrareTra.RALNOTEC.Models.PATaskState.Running)
            {

                WriteLiteral("    <td><i class=\"fa fa-pencil-square-o fa-lg\"></i></td>\n");

            }
            WriteLiteral("\n\n");

            WriteLiteral("<td");

            WriteLiteral(" class=\"text-nowrap\"");

            WriteLiteral(">\n    <span");

            WriteLiteral(" title=\"");

            Write(Model.Created.ToString("yyyy-MM-dd HH:mm:ss"));


            WriteLiteral("\"");

            WriteLiteral(">");

            Write(Model.Created.ToShortDateString());


            WriteLiteral("</span><br>\n");

            WriteLiteral("    ");

            Write(Model.Created.ToString("(HH:mm)"));


            WriteLiteral("\n");

            if (Model.State != BrareTra.RALNOTEC.Models.PATaskState.Running)
            {

                WriteLiteral("        <br>\n        <span");

                WriteLiteral(" title=\"");

                Write(Model.Completed.ToString("yyyy-MM-dd HH:mm:ss"));


                WriteLiteral("\"");

                WriteLiteral(">");

                Write(Model.Completed.ToShortDateString());


                WriteLiteral("</span>\n        <br>\n    ");

                WriteLiteral("    ");

                Write(Model.Completed.ToString("(HH:mm)"));


                WriteLiteral("\n");

            }
            WriteLiteral("</td>\n");

        }
    }
}
#pragma warning restore 1591
