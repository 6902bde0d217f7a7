namespace ASP
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using Microsoft.AspNet.Identity;
    using WebGrease;

    #line 1 "..\..\Views\Queue\Index.cshtml"
    using System.Web.Optimization;
    
    #line default
    #line hidden
    
    #line 3 "..\..\Views\Queue\Index.cshtml"
    using BrareTra.RALNOTEC.Web.ViewModels.Queue;
    
    #line default
    #line hidden
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Queue/Index.cshtml")]
    public class _Views_Queue_Index_cshtml : System.Web.Mvc.WebViewPage<IndexViewModel>
    {
        [System.Diagnostics.DebuggerHiddenAttribute()]
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
        public _Views_Queue_Index_cshtml()
        {
        }
        public override void Execute()
        {


#line 4 "..\..\Views\Queue\Index.cshtml"
 
    ViewBag.Title = "Queue";
    

#line default
#line hidden
WriteLiteral("\r\n\r\n");

#line 9 "..\..\Views\Queue\Index.cshtml"
Write(Html.Partial("_Modals"));

#line default
#line hidden
WriteLiteral("\r\n\r\n");

            DefineSection("sidebar", () => { });
            
WriteLiteral("\r\n");

            DefineSection("topmenu", () => { });
            

#line 13 "..\..\Views\Queue\Index.cshtml"
 if (Model.InScheduler)
{

#line default
#line hidden
WriteLiteral("    <p>The BrareTra content cannot be displayed when its corresponding sched" +
"uler is processing jobs. </p>\r\n    <p>End the scheduler\'s job processing to view" +
" this content.</p>\r\n");

#line 16 "..\..\Views\Queue\Index.cshtml"
} else if (Model.HasValidQueue){

    Write(Html.Partial("_Filters", Model.ReportFilter)); 

WriteLiteral("\r\n    <form");

WriteLiteral(" id=\"frmReport\"");

WriteLiteral(" method=\"post\"");

WriteAttribute("action", Tuple.Create(" action=\"", 631), Tuple.Create("\"", 677)
#line 18 "..\..\Views\Queue\Index.cshtml"
, Tuple.Create(Tuple.Create("", 640), Tuple.Create<System.Object, System.Int32>(Url.Action(Html.ViewContext.RouteData.GetRequiredString("action")+"Report")
#line default
#line hidden
, 640), false)
);

WriteLiteral(" data-ajax=\"false\"");

WriteLiteral(">\r\n        <telerik:ReportViewer");

WriteLiteral(" ID=\"ReportViewer\"");

WriteLiteral(" Height=\"605\"");

WriteLiteral(" runat=\"server\"");

WriteLiteral(" Width=\"100%\"");

WriteLiteral(" EncryptionMode=\"Auto\"");

WriteLiteral(" KeepSessionAlive=\"true\"");

WriteLiteral(" ViewMode=\"PrintPreview\"");

WriteLiteral(" AutoSize=\"false\"");

WriteLiteral(" ParametersAreaVisible=\"false\"");

WriteLiteral(">\r\n        </telerik:ReportViewer>\r\n    </form>\r\n\r\n    \r\n");

#line 25 "..\..\Views\Queue\Index.cshtml"
} 
else 
{ 

#line default
#line hidden
WriteLiteral("    <p>A valid Queue is currently unavailable. This could be caused if the Q" +
"ueue was deleted or no Queues currently exist for the module type.</p>    \r\n");

#line 28 "..\..\Views\Queue\Index.cshtml"
}

#line default
#line hidden
WriteLiteral("\r\n");

        }
    }
}
#pragma warning restore 1591
