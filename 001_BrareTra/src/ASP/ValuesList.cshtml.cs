#pragma warning disable 1591

namespace ASP
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    
    #line 5 "..\..\Views\CustomField\ValuesList.cshtml"
    using System.Web.Mvc;
    
    #line default
    #line hidden
    
    #line 6 "..\..\Views\CustomField\ValuesList.cshtml"
    using BrareTra.RALNOTEC.Common;
    
    #line default
    #line hidden
    
    #line 7 "..\..\Views\CustomField\ValuesList.cshtml"
    using BrareTra.RALNOTEC.Common.Resources;
    
    #line default
    #line hidden
    
    #line 8 "..\..\Views\CustomField\ValuesList.cshtml"
    using BrareTra.RALNOTEC.Models;
    
    #line default
    #line hidden
    
    #line 9 "..\..\Views\CustomField\ValuesList.cshtml"
    using BrareTra.RALNOTEC.Web.Helpers;
    
    #line default
    #line hidden
    
    #line 10 "..\..\Views\CustomField\ValuesList.cshtml"
    using BrareTra.RALNOTEC.Web.Helpers.Extensions;
    
    #line default
    #line hidden
    
    #line 11 "..\..\Views\CustomField\ValuesList.cshtml"
    using BrareTra.RALNOTEC.Web.Resources;
    
    #line default
    #line hidden
    
    #line 12 "..\..\Views\CustomField\ValuesList.cshtml"
    using BrareTra.RALNOTEC.Web.ViewModels.CustomField;
    
    #line default
    #line hidden
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/CustomField/ValuesList.cshtml")]
    public class _Views_CustomField_ValuesList_cshtml : System.Web.Mvc.WebViewPage<BrareTra.RALNOTEC.Web.ViewModels.CustomField.CustomFieldWebGridPage>
    {
        public _Views_CustomField_ValuesList_cshtml()
        {
        }
        public override void Execute()
        {
WriteLiteral("\r\n");

DefineSection("Header", () => {

WriteLiteral("\r\n    ");

Write(Html.ActionLink("<i class=\"fa fa-plus-circle\" /> " + Strings.New, MVC.CustomField.Add(Model.Parent.CustomFieldItem.ListItemType.Value), new { data_modal = "", @class = "btn btn-success", data_target = "#" + ScrollableModalIds.PrimaryScrollableModal }));

WriteLiteral("\r\n");

});

            
            #line 20 "..\..\Views\CustomField\ValuesList.cshtml"
  
    Layout = MVC.Shared.Views._LayoutInner;

    var pagination = Model.Pagination;
    var grid = new WebGrid(null,
                           canPage: true,
                           canSort: true,
                           rowsPerPage: Model.PageSize,
                           pageIndexParameterName: pagination.PageIndexParameterName,
                           sortColumnParameterName: pagination.SortColumnParameterName,
                           sortDirectionParameterName: pagination.SortDirectionParameterName);
    grid.Bind(Model.CustomFieldValueListItems, rowCount: Model.TotalItems, autoSortAndPage: false);
    grid.Pager(WebGridPagerModes.All);

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("\r\n");

WriteLiteral("\r\n<section id=\"search-bar\" class=\"search-bar\" data-search-action=\"");

            
            #line 33 "..\..\Views\CustomField\ValuesList.cshtml"
                                                                               Write(Model.SearchBaseAction);

#line default
#line hidden
WriteLiteral("\" data-search-params=\"\">\r\n    ");

            
            #line 34 "..\..\Views\CustomField\ValuesList.cshtml"
Write(Html.Partial(MVC.CustomField.Views.Search, Model.Search));

#line default
#line hidden
WriteLiteral("\r\n</section>\r\n\r\n");

            
            #line 37 "..\..\Views\CustomField\ValuesList.cshtml"
Write(grid.GetWebGridHtml(new GridTableStyles() { suppressEmptyDataFromTable = false },
                      null,
                      footer: grid.Pager(WebGridPagerModes.All),
                      columns: grid.Columns(
                                    grid.Column("DisplayOrder", Strings.DisplayOrder, style: "order-column"),
                                    grid.Column(Strings.DefaultValue, format:
                                                   item => new HelperResult(__razor_template_writer => {
                                if ((item.IsDefault) && (Model.Parent.CustomFieldItem.Type == PACustomFieldType.SimpleDropdown || Model.Parent.CustomFieldItem.Type == PACustomFieldType.Dropdown))
                                           {
WriteLiteralTo(__razor_template_writer, "                                                <label class=\"label label-success\">\r\n                                                    <i class=\"fa fa-star\"/>\r\n                                                </label>\r\n");
                                           }
                                                })

),
grid.Column(Strings.Value, format: (item) =>
{ return item["Value"]; }),
grid.Column(Strings.Description, format: (item) =>
{ return item.Description; }),
grid.Column(Strings.DateModified, Strings.DateModified, format: (item) =>
{ return ((DateTime)item.DateModified).ToFriendlyDateTimeString(); }),
grid.Column(format: item => new HelperResult(__razor_template_writer => {
WriteLiteralTo(__razor_template_writer, "\r\n                                <div class=\"row-actions pull-right hover-action\">\r\n                                    ");
WriteTo(__razor_template_writer, Html.ActionLink("<i class=\"fa fa-edit\" /> " + Strings.Edit, (ActionResult)MVC.CustomField.Edit(item.CustomFieldListItemId), new { data_modal = "", @class = "btn btn-info btn-xs", data_target = "#" + ScrollableModalIds.PrimaryScrollableModal }));
WriteLiteralTo(__razor_template_writer, "\r\n                                    ");
WriteTo(__razor_template_writer, Html.ActionLink("<i class=\"fa fa-times\" /> " + Strings.Delete, (ActionResult)MVC.CustomField.Confirm(item.CustomFieldListItemId, Model.Parent.CustomFieldItem.ListItemType.Value), new { data_modal = "", @class = "btn btn-danger btn-xs", data_target = "#" + ScrollableModalIds.PrimaryScrollableModal }));
WriteLiteralTo(__razor_template_writer, "\r\n                                </div>\r\n                                ");
                                })
                                    ,
                                    style: "list-item-actions"))));

            
            #line default
            #line hidden
WriteLiteral("\r\n<section class=\"data-table-container\">\r\n    ");

            
            #line 65 "..\..\Views\CustomField\ValuesList.cshtml"
Write(Html.Partial(MVC.CustomField.Views._PAGrid,
                     new PAGridModel("grid",
                                     grid, Model.PageSize, null,
                                     Model.Pagination.PageIndexParameterName, Model.Pagination.SortColumnParameterName, Model.Pagination.SortDirectionParameterName)));

#line default
#line hidden
WriteLiteral("\r\n</section>\r\n");

        }
    }
}
#pragma warning restore 1591
