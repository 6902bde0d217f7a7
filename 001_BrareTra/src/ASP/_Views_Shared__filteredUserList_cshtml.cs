#pragma warning disable 1591

namespace ASP {
    #line 1 "..\..\Views\Shared\_filteredUserList.cshtml"
    
    #line default
    #line hidden
    #line 2 "..\..\Views\Shared\_filteredUserList.cshtml"
    
    #line default
    #line hidden
    #line 3 "..\..\Views\Shared\_filteredUserList.cshtml"
    using System.Collections.Generic;
    
    #line default
    #line hidden
    #line 4 "..\..\Views\Shared\_filteredUserList.cshtml"
    
    #line default
    #line hidden
    #line 5 "..\..\Views\Shared\_filteredUserList.cshtml"

#line default
#line hidden

    using System.Collections.Generic;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;

    using BrareTra.RALNOTEC.Models;
    using BrareTra.RALNOTEC.Models.ActionResultModel;
    using BrareTra.RALNOTEC.Web.Helpers;
    using BrareTra.RALNOTEC.Web.Helpers.HtmlHelpers;
    using BrareTra.RALNOTEC.Web.Resources;
    using BrareTra.RALNOTEC.Web.ViewModels;
    using BrareTra.RALNOTEC.Web.ViewModels.AdUser;
    using BrareTra.RALNOTEC.Web.ViewModels.Common;
    using BrareTra.RALNOTEC.Web.ViewModels.Employee;
    using BrareTra.RALNOTEC.Web.ViewModels.Group;
    using BrareTra.RALNOTEC.Web.ViewModels.Jobs;
    using BrareTra.RALNOTEC.Web.ViewModels.Policy;
    using BrareTra.RALNOTEC.Web.ViewModels.Printer;
    using BrareTra.RALNOTEC.Web.ViewModels.Report;
    using BrareTra.RALNOTEC.Web.ViewModels.Setup;
    using BrareTra.RALNOTEC.Web.ViewModels.Terminal;
    using BrareTra.RALNOTEC.Web.ViewModels.Tools;
    using BrareTra.RALNOTEC.Web.ViewModels.User;
    using BrareTra.Web.Extensions;
    using BrareTra.Web.Extensions.HelperExtensions;
    using BrareTra.Web.Infrastructure;
    
    #line 12 "..\..\Views\Shared\_filteredUserList.cshtml"
    using BrareTra.RALNOTEC.Models;
    
    #line default
    #line hidden
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Shared/_filteredUserList.cshtml")]
    public class _Views_Shared__filteredUserList_cshtml : System.Web.Mvc.WebViewPage<BrareTra.Web.Infrastructure.PA7WebGridPage>
    {
        public _Views_Shared__filteredUserList_cshtml()
        {
        }

        public override void Execute()
        {
WriteLiteral("    <table class=\"table table-striped\">\r\n        <thead>\r\n            <tr>\r" +
"\n");

            
            #line 18 "..\..\Views\Shared\_filteredUserList.cshtml"
                  
                    var Grid = new PA7WebGridPage();
                    Grid.columns = new List<PA7WebGridPage.ColumnDetails>();
                    foreach (PA7WebGridPage.ColumnDetails ColDetail in Model.columns) {
                        if (ColDetail.IsSortable == false) {
                            Grid.columns.Add(new PA7WebGridPage.ColumnDetails(ColDetail.ColumnName, ColDetail.DisplayName));
                        } else {
                            Grid.columns.Add(new PA7WebGridPage.ColumnDetails(ColDetail.ColumnName, ColDetail.DisplayName, ColDetail.IsSortable));
                        }
                    }
                    Grid.AddNavigationHeaders_FromColumnCollection();
                    
                    foreach (var column in Grid.NavHeaders_bySortOrder()) {

#line default
#line hidden
WriteLiteral("                ");

            
            #line 32 "..\..\Views\Shared\_filteredUserList.cshtml"
           Write(Html.DisplayHeaderCellFor(column.Col_SortProp, column.Col_Name, column.Col_ClassName, column.Col_Width, column.Col_Align, column.Col_IsSortable, (int)ViewBag.ColCount, column.Col_IsCheckbox));
                    }

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

WriteLiteral("            </tr>\r\n        </thead>\r\n        <tbody>\r\n\r\n");

            
            #line 38 "..\..\Views\Shared\_filteredUserList.cshtml"
              
                var userCount = Model.items.Count; 
                object oData = null; int emptyrows=0; int datarows=0;

#line default
#line hidden
WriteLiteral("                ");

            
            #line 39 "..\..\Views\Shared\_filteredUserList.cshtml"
           oData = @Model.items;

#line default
#line hidden
WriteLiteral("                    \r\n");

WriteLiteral("                ");

            
            #line 40 "..\..\Views\Shared\_filteredUserList.cshtml"
             if (userCount == 0) { emptyrows += 1; } else { datarows += userCount; }
                
                if (userCount == 0) {
            
            #line default
            #line hidden
WriteLiteral("                <tr>\r\n                    <td scope=\"row\"");

WriteLiteral(ViewBag.ColumnWidth_Username);

WriteLiteral(">");

            
            #line 43 "..\..\Views\Shared\_filteredUserList.cshtml"
                                           Write("No users found");

            
            #line default
            #line hidden
WriteLiteral("</td>\r\n                    <td");

WriteLiteral(ViewBag.ColumnWidth_Name);

WriteLiteral(">&nbsp;</td>\r\n                </tr>\r\n");

            
            #line 45 "..\..\Views\Shared\_filteredUserList.cshtml"
                } else {

            
            #line default
            #line hidden
WriteLiteral("                    ");

            
            #line 46 "..\..\Views\Shared\_filteredUserList.cshtml"
               Write(Html.Repeat(oData, rows =>
                        rows.Repeat<BrareTra.RALNOTEC.Web.ViewModels.AdUser.AdUserViewModel>(item => __RazorOutput1(item))
                    ));
                }

            
            #line default
            #line hidden
WriteLiteral("\r\n                   ");

            
            #line 56 "..\..\Views\Shared\_filteredUserList.cshtml"
              
                    for (int m = 1; m <= emptyrows; m++) { 
            
            #line default
            #line hidden
WriteLiteral("                        <tr><td");

WriteLiteral(ViewBag.ColumnWidth_Username);

WriteLiteral(">");

            
            #line 57 "..\..\Views\Shared\_filteredUserList.cshtml"
                                                             Write("No users found");

            
            #line default
            #line hidden
WriteLiteral("</td><td");

WriteLiteral(ViewBag.ColumnWidth_Name);

WriteLiteral("/></tr>\r\n");

            
            #line 58 "..\..\Views\Shared\_filteredUserList.cshtml"
                    }

                
            
            #line default
            #line hidden
WriteLiteral("  </tbody>\r\n</table>");

WriteLiteral("\r\n");

        }
        private object __RazorOutput1(dynamic item) {
            return new System.Web.WebPages.HelperResult(__razor_template_writer => {
            WriteLiteralTo(__razor_template_writer, "                        <tr>\r\n                            <td scope=\"row\">");

            
            #line 50 "..\..\Views\Shared\_filteredUserList.cshtml"
                                       WriteTo(__razor_template_writer, item.username);

            
            #line default
            #line hidden
WriteLiteralTo(__razor_template_writer, "</td>\r\n                            <td>");

            
            #line 51 "..\..\Views\Shared\_filteredUserList.cshtml"
                            WriteTo(__razor_template_writer, item.name);

            
            #line default
            #line hidden
WriteLiteralTo(__razor_template_writer, "</td>\r\n                            ");

WriteLiteralTo(__razor_template_writer, "\r\n                        </tr>\r\n                        ");

            });
        }
    }
}
#pragma warning restore 1591
