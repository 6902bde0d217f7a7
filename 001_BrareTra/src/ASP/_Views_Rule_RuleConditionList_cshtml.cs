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
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Rule/RuleConditionList.cshtml")]
    public class _Views_Rule_RuleConditionList_cshtml : System.Web.Mvc.WebViewPage<BrareTra.Web.Infrastructure.PA7WebGridPage>
    {
        public _Views_Rule_RuleConditionList_cshtml()
        {
        }
        public override void Execute()
        {
WriteLiteral("\r\n");

WriteLiteral("\r\n\r\n");

   
    var grid = new WebGrid(canPage: true, canSort: true, ajaxUpdateContainerId: "grid-wrapper");
    grid.Bind(Model.List, autoSortAndPage: false, rowCount: Model.RowCount);
    grid.Pager(WebGridPagerModes.NextPrevious);
    grid.Pager(WebGridPagerModes.Numeric);
    grid.Sort("ColumnName");

WriteLiteral("\r\n");

WriteLiteral("   ");

Write(this.RenderNewCondition(ViewBag.NewConditionViewModel));

WriteLiteral("\r\n<div class=\"grid\">\r\n    ");

WriteLiteral("\r\n    ");

Write(grid.GetHtml(htmlAttributes: new { id = "grid-instance" },
        columns: grid.Columns(grid.Column(
                                format: (item) => new System.Web.WebPages.HelperResult(__razor_template_writer =>
                                {
                                    var conditionViewModel = (RuleConditionViewModel)this.GetRowValue(item);

WriteLiteralTo(__razor_template_writer, "                                    \r\n                                        <div clas" +
"s=\'condition-type-dropdown\'>\r\n                                            ");

WriteTo(__razor_template_writer, Html.PA7DropDownForPickOne(x => conditionViewModel.ConditionType, BrareTra.NameValueConverter.FormatValues(conditionViewModel.ConditionTypes), 
                                                null, htmlAttributes: new { @class = "combo fullwidth", 
                                                                                     id = string.Format("ConditionType_{0}", conditionViewModel.Index),
                                                                                    
                                                                                     data_val_required_message_output_address = "#conditionValidationAddress" +
"", 
                                                                                     onChange = "ruleCheckForUnsavedChanges();ruleEngine.UpdateConditionTemplate($(this)," +
" \'ConditionValueFields\');"
                                                                                    }, 
                                                htmlFieldPrefix: string.Format("Record[{0}]", conditionViewModel.Index), showValidationMessage: true, includeEmptyOption: true, dynamicModel: Model.DynamicModel));

WriteLiteralTo(__razor_template_writer, "                                        </div>\r\n                                    ");

            
        })),
                              grid.Column(
                                format: item => new System.Web.WebPages.HelperResult(__razor_template_writer =>
                                {

     
                                    var conditionViewModel = (RuleConditionViewModel)this.GetRowValue(item);

WriteLiteralTo(__razor_template_writer, "                                    \r\n                                        <div");

WriteLiteralTo(__razor_template_writer, " class=\'condition-value-fields\'");

WriteLiteralTo(__razor_template_writer, " id=\'");

WriteTo(__razor_template_writer, string.Format("ConditionValueFields_{0}",conditionViewModel.Index));

WriteLiteralTo(__razor_template_writer, "\'");

WriteLiteralTo(__razor_template_writer, ">\r\n                                            ");

           
                                            
                                            if(conditionViewModel.OriginalConditionType != 0 &&
                                               conditionViewModel.OriginalConditionType == conditionViewModel.ConditionType)
                                            {
                                        
            
             WriteTo(__razor_template_writer, Html.Partial(conditionViewModel.ConditionTemplate, conditionViewModel));

                                      
                                         
                                            }
                                        
WriteLiteralTo(__razor_template_writer, "                                        </div>\r\n                                " +
"        ");

                              })
            )
            .Padding()
            .Title("Constraints")
            .Width(Unit.Percentage(50))
            .Filterable(false)
            .Sortable(false))));

WriteLiteral("\r\n</div>\r\n");

        }
        private object RenderNewCondition(BrareTra.RALNOTEC.Web.ViewModels.Rule.RuleConditionViewModel viewModel)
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
