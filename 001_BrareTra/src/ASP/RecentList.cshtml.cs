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
    
    #line 1 "..\..\Views\Task\RecentList.cshtml"
    using BrareTra.RALNOTEC.Web.ViewModels.Task;
    
    #line default
    #line hidden
    using BrareTra.Web.Infrastructure;
    
    #line 2 "..\..\Views\Task\RecentList.cshtml"
    using Resources;
    
    #line default
    #line hidden
    using YAF.Controls;
    using YAF.Types;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Task/RecentList.cshtml")]
    public class _Views_Task_RecentList_cshtml : System.Web.Mvc.WebViewPage<BrareTra.Web.Infrastructure.PA7WebGridPage>
    {
        public _Views_Task_RecentList_cshtml()
        {
        }
        public override void Execute()
        {

            #line 4 "..\..\Views\Task\RecentList.cshtml"
  
    var Title = TasksLocalized.RecentTasks;
    this.ViewBag.Title = Title;
    
    Layout = "_Layout.cshtml";
    ViewBag.SectionFolder = PA7Section.Task;
    ViewBag.SectionCategory = PA7SectionCategory.Tasks;

            
            #line default
            #line hidden

DefineSection("BreadCrumbText", () =>
{

    
    #line 11 "..\..\Views\Task\RecentList.cshtml"
      Write(TasksLocalized.RecentTasks);

    
    #line default
    #line hidden


});



            
            #line 13 "..\..\Views\Task\RecentList.cshtml"
Write(Html.KendoGrid("recenttasks", item => new System.Web.WebPages.HelperResult(__razor_template_writer =>
{
    WriteLiteralTo(__razor_template_writer, "\r\n    <div");

    WriteLiteralTo(__razor_template_writer, " class=\"row\"");

    WriteLiteralTo(__razor_template_writer, ">\r\n        <div");

    WriteLiteralTo(__razor_template_writer, " class=\"col-md-12\"");

    WriteLiteralTo(__razor_template_writer, ">\r\n\r\n            ");

    
    #line 19 "..\..\Views\Task\RecentList.cshtml"
    WriteTo(__razor_template_writer, Html.RenderPartialToString("HtmlOptions/Task/RecentListOptions", new BrareTra.RALNOTEC.Web.ViewModels.Task.RecentOptionsViewModel()));
            
    #line default
    #line hidden
    WriteLiteralTo(__razor_template_writer, "\r\n   \r\n        </div>\r\n    </div>\r\n\r\n");

}), item => new System.Web.WebPages.HelperResult(__razor_template_writer =>
{
    WriteLiteralTo(__razor_template_writer, "\r\n    <div");

    WriteLiteralTo(__razor_template_writer, " class=\"row\"");

    WriteLiteralTo(__razor_template_writer, ">\r\n        <div");

    WriteLiteralTo(__razor_template_writer, " class=\"col-lg-12\"");

    WriteLiteralTo(__razor_template_writer, ">\r\n\r\n            ");

    
    #line 29 "..\..\Views\Task\RecentList.cshtml"
    WriteTo(__razor_template_writer, Html.RenderPartialToString("HtmlOptions/Task/RecentListOptions", new BrareTra.RALNOTEC.Web.ViewModels.Task.RecentOptionsViewModel()));
            
    #line default
    #line hidden
    WriteLiteralTo(__razor_template_writer, "\r\n   \r\n        </div>\r\n    </div>\r\n");

})));

            
            #line default
            #line hidden
            
            #line 36 "..\..\Views\Task\RecentList.cshtml"
Write(Html.Script(item => new System.Web.WebPages.HelperResult(__razor_template_writer =>
{
    WriteLiteralTo(__razor_template_writer, "<script");

    WriteLiteralTo(__razor_template_writer, " type=\"text/javascript\"");

    WriteLiteralTo(__razor_template_writer, ">\r\n\r\n        $.fn.dataTableExt.afnFiltering.push(\r\n            function (oSettings, aData, iDataIndex) {\r\n\r\n");

    WriteLiteralTo(__razor_template_writer, "                if ($.trim(aData[1].replace(/<.*?>/g, '')) == \"Completed\" || $.trim(aData[1].replace(/<.*?>/g, '')) == \"Aborted\" || $.trim(aData[1].replace(/<.*?>/g, '')) == \"Failed\") {\r\n");

    WriteLiteralTo(__razor_template_writer, "                    return true;\r\n                }\r\n            }\r\n        );\r\n\r\n    </script>");

})));

            
            #line default
            #line hidden
        }
    }
}
#pragma warning restore 1591
