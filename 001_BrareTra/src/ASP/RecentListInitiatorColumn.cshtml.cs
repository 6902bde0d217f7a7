#pragma warning disable 1591

namespace ASP
{
    #line hidden

    using System;
    using System.Dynamic;
    using System.EnterpriseServices;
    using System.IO;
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
    
    #line 1 "..\..\Views\Task\RecentListInitiatorColumn.cshtml"
    using Resources;
    
    #line default
    #line hidden
    using YAF.Controls;
    using YAF.Types;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Task/RecentListInitiatorColumn.cshtml")]
    public class _Views_Task_RecentListInitiatorColumn_cshtml : System.Web.Mvc.WebViewPage<BrareTra.RALNOTEC.Web.ViewModels.Task.RecentListItemViewModel>
    {
        public _Views_Task_RecentListInitiatorColumn_cshtml()
        {
        }
        public override void Execute()
        {
            
            #line 3 "..\..\Views\Task\RecentListInitiatorColumn.cshtml"
WriteLiteral("<span");

WriteLiteral(" class=\"tasks-has-commands\"");

WriteLiteral(">\r\n");

WriteLiteral("    <span");

WriteLiteral(" class=\"tasks-main\"");

WriteLiteral(">");

            
            #line 4 "..\..\Views\Task\RecentListInitiatorColumn.cshtml"
                      Write(Model.TaskInitiatorDisplayName);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n");

            
            #line 5 "..\..\Views\Task\RecentListInitiatorColumn.cshtml"
    
            
            #line default
            #line hidden
            
            #line 5 "..\..\Views\Task\RecentListInitiatorColumn.cshtml"
      
        var iconClass = Model.TaskInitiatorType == PATaskInitiatorType.Alert ? "os16_office_03_2" : "user305 os16 rotle";
        var tooltipTitle = Model.TaskInitiatorType == PATaskInitiatorType.Alert ? TasksLocalized.InitiatedByAlert : TasksLocalized.InitiatedByUser;
        
            
            #line default
            #line hidden
WriteLiteral("    <span");

WriteAttribute("class", Tuple.Create(" class=\"", 330), Tuple.Create("\"", 361)
            
            #line 9 "..\..\Views\Task\RecentListInitiatorColumn.cshtml"
, Tuple.Create(Tuple.Create("", 338), Tuple.Create<System.Object, System.Int32>(iconClass
            
            #line default
            #line hidden
, 338), false)
);

WriteLiteral(">\r\n        ");

WriteLiteral("<i");

WriteAttribute("class", Tuple.Create(" class=\"", 375), Tuple.Create("\"", 404)
, Tuple.Create(Tuple.Create("", 383), Tuple.Create<System.Object, System.Int32>(iconClass
            
            #line 10 "..\..\Views\Task\RecentListInitiatorColumn.cshtml"
        , 383), false)
);

WriteLiteral(" title=\"");

            
            #line 10 "..\..\Views\Task\RecentListInitiatorColumn.cshtml"
                                 Write(tooltipTitle);

            
            #line default
            #line hidden
WriteLiteral("\"");

WriteLiteral("></i>\r\n    </span>\r\n</span>");

        }
    }
}
#pragma warning restore 1591
