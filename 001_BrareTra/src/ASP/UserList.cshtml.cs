namespace ASP
{
    #line 3 "..\..\Views\Queue\UserList.cshtml"
    using System.Web.Mvc;
    
    #line default
    #line hidden
    
    #line 5 "..\..\Views\Queue\UserList.cshtml"
    using System.Web.Mvc.Ajax;
    
    #line default
    #line hidden
    
    #line 4 "..\..\Views\Queue\UserList.cshtml"
    using System.Web.Optimization;
    
    #line default
    #line hidden
    
    #line 2 "..\..\Views\Queue\UserList.cshtml"
    using BrareTra.BZ;
    
    #line default
    #line hidden
    
    #line 3 "..\..\Views\Queue\UserList.cshtml"
    using BrareTra.RALNOTEC.Web.Utilities;
    
    #line default
    #line hidden
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Queue/UserList.cshtml")]
    public class _Views_Queue_UserList_cshtml : System.Web.Mvc.WebViewPage<BrareTra.RALNOTEC.Web.ViewModels.Queue.RemotePrintServiceUserWebGridModel>
    {
        public _Views_Queue_UserList_cshtml()
        {
        }
        public override void Execute()
        {
            
            #line 5 "..\..\Views\Queue\UserList.cshtml"
  
    Layout = "";
    var grid = new WebGrid(canPage: true, canSort: true, ajaxUpdateContainerId: "gridContent");
    grid.Bind(Model.RemotePrintServiceUsers, rowCount: Model.Count, autoSortAndPage: false);
    grid.Pager(WebGridPagerModes.All);

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("\r\n<div>\r\n");

WriteLiteral("    <div");

WriteLiteral(" class=\"table-responsive grid-container m-top-add\"");

WriteLiteral(">\r\n        ");

            
            #line 16 "..\..\Views\Queue\UserList.cshtml"
   Write(grid.GetHtml(
            tableStyle: "grid aspnetgrid table table-bordered table-hover",
            headerStyle: "GridHeader",
            footerStyle: "gridFooter",
            columns: grid.Columns(grid.Column(header: "ID", columnName: "RemotePrintServiceUserID", canSort: false,
            style: "hide-column"),
            grid.Column(header: "Domain", columnName: "DomainName", canSort: false),
            grid.Column(header: "UserId", columnName: "UserId", canSort: false),
            grid.Column(header: "UserName", columnName: "UserName", canSort: false))
         ));

            
            #line default
            #line hidden
WriteLiteral("\r\n    </div>\r\n</div>");

        }
    }
}
#pragma warning restore 1591
