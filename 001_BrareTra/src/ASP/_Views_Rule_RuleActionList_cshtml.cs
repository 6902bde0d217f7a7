#pragma warning disable 1591

namespace ASP
{
    #line hidden
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using BrareTra;
    using BrareTra.RALNOTEC.Web.Core;
    using BrareTra.RALNOTEC.Web.Extensions;
    using BrareTra.RALNOTEC.Web.ViewModels.Job;
    using BrareTra.RALNOTEC.Web.ViewModels.Rule;
    using BrareTra.RALNOTEC.Web.ViewModels.Widget;
    using BrareTra.Web.Infrastructure;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Rule/RuleActionList.cshtml")]
    public class _Views_Rule_RuleActionList_cshtml : System.Web.Mvc.WebViewPage<BrareTra.Web.Infrastructure.PA7WebGridPage>
    {
        public _Views_Rule_RuleActionList_cshtml()
        {
        }
        public override void Execute()
        {

#line 26 "..\..\Rule\RuleActionList.cshtml"
  
    var grid = new WebGrid(canPage: true, canSort: true, ajaxUpdateContainerId: "grid-wrapper");
    grid.Bind(Model.List, autoSortAndPage: false, rowCount: Model.RowCount);
    grid.Pager(WebGridPagerModes.NextPrevious);
    grid.Pager(WebGridPagerModes.Numeric);
    grid.Sort("ColumnName");

#line default
#line hidden
WriteLiteral("\r\n");

WriteLiteral("   ");

Write(this.RenderNewAction(ViewBag.NewActionViewModel));

WriteLiteral("\r\n<div class=\"grid\">\r\n");

WriteLiteral("    ");

Write(grid.GetHtml(htmlAttributes: new { id = "grid-instance" },
        columns: grid.Columns(grid.Column(
                                format: (item) => new System.Web.WebPages.HelperResult(__razor_template_writer =>
                                {
                                    var actionViewModel = (RuleActionViewModel)this.GetRowValue(item);

WriteLiteralTo(__razor_template_writer, "                                    \r\n                                        <div clas" +
"s=\'action-type-dropdown\'>\r\n                                            ");

WriteTo(__razor_template_writer, Html.PA7DropDownForPickOne(x => actionViewModel.ActionType, BrareTra.NameValueConverter.FormatValues(actionViewModel.ActionTypes), 
                                                null, htmlAttributes: new { @class = "combo fullwidth",
                                                                                     id = string.Format("ActionType_{0}", actionViewModel.Index),
                                                                                    
                                                                                     data_val_required_message_output_address = "#actionValidationAddress" +
"", 
                                                                                     onChange = "ruleCheckForUnsavedChanges();ruleEngine.UpdateActionTemplate($(this), \'" +
"ActionValueFields\');"}, 
                                                htmlFieldPrefix: string.Format("Record[{0}]", actionViewModel.Index), showValidationMessage: true, includeEmptyOption: true, dynamicModel: Model.DynamicModel));

WriteLiteralTo(__razor_template_writer, "                                        </div>\r\n                                    ");

            
        })),
                              grid.Column(
                                format: item => new System.Web.WebPages.HelperResult(__razor_template_writer =>
                                {

     
                                    var actionViewModel = (RuleActionViewModel)this.GetRowValue(item);

WriteLiteralTo(__razor_template_writer, "                                    \r\n                                        <div");

WriteLiteralTo(__razor_template_writer, " class=\'action-value-fields\'");

WriteLiteralTo(__razor_template_writer, " id=\'");

WriteTo(__razor_template_writer, string.Format("ActionValueFields_{0}",actionViewModel.Index));

WriteLiteralTo(__razor_template_writer, "\'");

WriteLiteralTo(__razor_template_writer, ">\r\n                                            ");

           
                                            
                                            if(actionViewModel.OriginalActionType != 0 && 
                                               actionViewModel.OriginalActionType == actionViewModel.ActionType)
                                            {
                                        
            
             WriteTo(__razor_template_writer, Html.Partial(actionViewModel.ActionTemplate, actionViewModel));

                                      
                                         
                                            }
                                        
WriteLiteralTo(__razor_template_writer, "                                        </div>\r\n                                " +
"        ");

                              })
            )
            .Padding()
            .Title("Actions")
            .Width(Unit.Percentage(50))
            .Filterable(false)
            .Sortable(false))));

WriteLiteral("\r\n</div>\r\n");

        }
        private object RenderNewAction(BrareTra.RALNOTEC.Web.ViewModels.Rule.RuleActionViewModel viewModel)
        {
            return null;
        }
        private object GetRowValue(object item)
        {
            return ((dynamic)item).Value;
        }
    }
}
#pragma warning restore 1591
