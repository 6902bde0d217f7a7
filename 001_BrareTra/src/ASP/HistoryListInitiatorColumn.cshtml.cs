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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Task/HistoryListInitiatorColumn.cshtml")]
    public class _Views_Task_HistoryListInitiatorColumn_cshtml : System.Web.Mvc.WebViewPage<BrareTra.RALNOTEC.Web.ViewModels.Task.HistoryListItemViewModel>
    {
        static _Views_Task_HistoryListInitiatorColumn_cshtml()
        {
        }
        public _Views_Task_HistoryListInitiatorColumn_cshtml()
        {
        }
        public override void Execute()
        {
            WriteLiteral("\n<a ui-sref=\"reports\"  ng-click=\"$event.stopPropagation()\">");

            Write(Model.Initiator.Name);


            WriteLiteral("</a>");

            WriteLiteral("\n");

            if (Model.Initiator.TypeName != BrareTra.RALNOTEC.Models.PATaskInitiatorType.Schedule)
            {

                WriteLiteral("    (<a href=\"/User/");

                Write(Model.Initiator.TypeName.ToString());


                WriteLiteral("/");

                Write(Model.Initiator.Id);


                WriteLiteral("\" ng-click=\"$event.stopPropagation()\">view</a>)\n");

            }
        }
    }
}
#pragma warning restore 1591
