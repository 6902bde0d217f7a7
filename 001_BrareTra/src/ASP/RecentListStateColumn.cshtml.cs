#pragma warning disable 1591

namespace ASP
{
    #line hidden

    using System.Dynamic;
    using System.EnterpriseServices;
    using System.Runtime.CompilerServices;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.HtmlControls;
    using System.Web.Http;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using Microsoft.AspNet.Identity.Owin;
    using Microsoft.Owin.Security;
    using BrareTra.RALNOTEC.Models;
    using BrareTra.RALNOTEC.Web;
#if VIEW_IMPORTS_OTHER_VERSION
    using BrareTra.RALNOTEC.Web.Models;
#endif
    using BrareTra.RALNOTEC.Web.ViewModels.Task;
    
    #line 1 "..\..\Views\Task\RecentListStateColumn.cshtml"
    using Resources;
    
    #line default
    #line hidden
    using YAF.Controls;
    using YAF.Types;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Task/RecentListStateColumn.cshtml")]
    public class _Views_Task_RecentListStateColumn_cshtml : System.Web.Mvc.WebViewPage<BrareTra.RALNOTEC.Web.ViewModels.Task.RecentListItemViewModel>
    {
        public _Views_Task_RecentListStateColumn_cshtml()
        {
        }
        public override void Execute()
        {
            
            #line 3 "..\..\Views\Task\RecentListStateColumn.cshtml"
WriteLiteral("<span");

WriteLiteral(" class=\"tasks-has-commands\"");

WriteLiteral(">\r\n    ");

            
            #line 4 "..\..\Views\Task\RecentListStateColumn.cshtml"
Write(Html.TaskStateLabel(Model.State, addSpan: false));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("    <span");

WriteLiteral(" class=\"tasks-commands-left\"");

WriteLiteral(">");

            
            #line 5 "..\..\Views\Task\RecentListStateColumn.cshtml"
                                       Write(Model.StateUpdateTime.Value.GetBrareTraDateTimeAbbreviated());

            
            #line default
            #line hidden
WriteLiteral(" @ ");

            
            #line 5 "..\..\Views\Task\RecentListStateColumn.cshtml"
                                                                                                             Write(Model.StateUpdateTime.Value.GetBrareTraFormattedTime());

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n");

WriteLiteral("</span>");

        }
    }
}
#pragma warning restore 1591
