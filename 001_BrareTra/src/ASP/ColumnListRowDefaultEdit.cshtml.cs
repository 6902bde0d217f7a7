namespace ASP
{
    using System.Collections.Concurrent;
    using System.Dynamic;
#line hidden
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
#line 1 "..\..\..\..\..\PrintAudit.RALNOTEC.Web\Areas\Admin\Views\JobExport\ExporterColumns\ColumnListRowDefaultEdit.cshtml"
    using BrareTra.RALNOTEC;
    
    #line default
    #line hidden
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using System.Web.WebPages.Html;
    using Microsoft.CSharp.RuntimeBinder;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using BrareTra.RALNOTEC.Web.ViewModels.JobExport;
    
    #line 2 "..\..\..\..\..\PrintAudit.RALNOTEC.Web\Areas\Admin\Views\JobExport\ExporterColumns\ColumnListRowDefaultEdit.cshtml"
    using System.Web.UI;
    
    #line default
    #line hidden
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/JobExport/ExporterColumns/ColumnListRowDefaultEdit.cshtml")]
    public class _Views_JobExport_ExporterColumns_ColumnListRowDefaultEdit_cshtml : System.Web.Mvc.WebViewPage<BrareTra.RALNOTEC.Web.ViewModels.JobExport.JobExportColumnViewModel>
    {
        static _Views_JobExport_ExporterColumns_ColumnListRowDefaultEdit_cshtml()
        {
        }

		private bool isEdit(PAColumnAction action)
        {
			return (action >= PAColumnAction.SelectActionType);
        }
		
        public override void Execute()
        {


            
            #line 4 "..\..\..\..\..\PrintAudit.RALNOTEC.Web\Areas\Admin\Views\JobExport\ExporterColumns\ColumnListRowDefaultEdit.cshtml"
  
    var isEditMode = true;
    var actions = (Model.ColumnAction == PAColumnAction.None) ? Model.ExporterType.GetPossibleColumnActions(Model.ColumnKey, Model.DisplayText) : new[] { Model.ColumnAction };

            
            #line default
            #line hidden
WriteLiteral(@"
<li data-columnkey=""");
            
            #line 8 "..\..\..\..\..\PrintAudit.RALNOTEC.Web\Areas\Admin\Views\JobExport\ExporterColumns\ColumnListRowDefaultEdit.cshtml"
              Write(Model.ColumnKey);

            
            #line default
            #line hidden
WriteLiteral("\" data-action=\"");
            
            #line 8 "..\..\..\..\..\PrintAudit.RALNOTEC.Web\Areas\Admin\Views\JobExport\ExporterColumns\ColumnListRowDefaultEdit.cshtml"
                                                         Write((int)PAColumnAction.SetNewText);

            
            #line default
            #line hidden
WriteLiteral("\" data-outputtype=\"");
            
            #line 8 "..\..\..\..\..\PrintAudit.RALNOTEC.Web\Areas\Admin\Views\JobExport\ExporterColumns\ColumnListRowDefaultEdit.cshtml"
                                                                                                Write((int)BrareTra.RALNOTEC.JobExport.PAJobExportOutputType.FixedText);

            
            #line default
            #line hidden
WriteLiteral(@""">
    <div class=""dataPointEdit"">
        <div class=""columnHead"">
            <div class=""columnDropActions"">
                <span class=""columnDrag"">
                    ");
            
            #line 12 "..\..\..\..\..\PrintAudit.RALNOTEC.Web\Areas\Admin\Views\JobExport\ExporterColumns\ColumnListRowDefaultEdit.cshtml"
               Write(Html.SvgIcon("drag-handle.svg", 36, "handle"));

            
            #line default
            #line hidden
WriteLiteral("\r\n                </span>\r\n");
WriteLiteral("\r\n                <span class=\"spacer\"></span>\r\n                <span class=\"columnRemove" +
"\" onclick=\"lanraRix_columnDataSourceController_removeColumn(this)\" data-uk-tooltip=" +
"title=\'");
            
            #line 23 "..\..\..\..\..\PrintAudit.RALNOTEC.Web\Areas\Admin\Views\JobExport\ExporterColumns\ColumnListRowDefaultEdit.cshtml"
                                     Write(Libs.Localize("Remove"));

            
            #line default
            #line hidden
WriteLiteral("\'>\r\n                    ");
            
            #line 24 "..\..\..\..\..\PrintAudit.RALNOTEC.Web\Areas\Admin\Views\JobExport\ExporterColumns\ColumnListRowDefaultEdit.cshtml"
               Write(Html.PASvgIcon("trash-2.svg", 24, 24));

            
            #line default
            #line hidden
WriteLiteral("\r\n                </span>\r\n            </div>\r\n        </div>\r\n        <div class=\"col" +
"umnBody\">\r\n            <div>\r\n                <span class=\"columnKey\">");
            
            #line 29 "..\..\..\..\..\PrintAudit.RALNOTEC.Web\Areas\Admin\Views\JobExport\ExporterColumns\ColumnListRowDefaultEdit.cshtml"
                                  Write(Model.ColumnKey);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n            </div>\r\n            ");
            
            #line 31 "..\..\..\..\..\PrintAudit.RALNOTEC.Web\Areas\Admin\Views\JobExport\ExporterColumns\ColumnListRowDefaultEdit.cshtml"
       Write(Html.Partial("ColumnPropertyEdit", Model, new ViewDataDictionary { { "isEditMode", isEditMode} }));

            
            #line default
            #line hidden
WriteLiteral("\r\n        </div>\r\n\r\n    </div>\r\n    <div class=\"exporterProperties\">\r\n        ");
            
            #line 37 "..\..\..\..\..\PrintAudit.RALNOTEC.Web\Areas\Admin\Views\JobExport\ExporterColumns\ColumnListRowDefaultEdit.cshtml"
         if (isEdit(Model.ColumnAction))
		 {
            
            #line default
            #line hidden
WriteLiteral("            <span class=\"\">");
            
            #line 38 "..\..\..\..\..\PrintAudit.RALNOTEC.Web\Areas\Admin\Views\JobExport\ExporterColumns\ColumnListRowDefaultEdit.cshtml"
                       Write(Html.Partial("ColumnActionValueEdit",
                                      new BrareTra.RALNOTEC.Web.ViewModels.JobExport.JobExportColumnViewModel
                                      {
                                          ColumnAction = Model.ColumnAction,
                                          ColumnValue = Model.ColumnValue,
                                          OutputType = Model.OutputType,
                                          ExporterType = Model.ExporterType,
                                          ExportEntity = Model.ExportEntity,
                                          ColumnTransform = Model.ColumnTransform }));

            
            #line default
            #line hidden
WriteLiteral("</span> <span class=\"\">");
            
            #line 46 "..\..\..\..\..\PrintAudit.RALNOTEC.Web\Areas\Admin\Views\JobExport\ExporterColumns\ColumnListRowDefaultEdit.cshtml"
                 Write(Libs.Localize(Model.ColumnAction.GetAttribute<BrareTra.RALNOTEC.Web.ColumnActionAttribute>().Description));

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n        ");
            
            #line 47 "..\..\..\..\..\PrintAudit.RALNOTEC.Web\Areas\Admin\Views\JobExport\ExporterColumns\ColumnListRowDefaultEdit.cshtml"
		 }
		 else
                 {
            
            #line default
            #line hidden
WriteLiteral("            <div class=\"available-switch-column-actions\"></div>\r\n        ");
            
            #line 50 "..\..\..\..\..\PrintAudit.RALNOTEC.Web\Areas\Admin\Views\JobExport\ExporterColumns\ColumnListRowDefaultEdit.cshtml"
		 }
            
            #line default
            #line hidden
WriteLiteral(@"
    </div>
    <div uk-grid class=""exporterProperties uk-grid-divider"">
        <div class=""uk-width-1-2"">
            <label class=""full-width-label"">
                ");
            
            #line 54 "..\..\..\..\..\PrintAudit.RALNOTEC.Web\Areas\Admin\Views\JobExport\ExporterColumns\ColumnListRowDefaultEdit.cshtml"
           Write(Libs.Localize("Width"));

            
            #line default
            #line hidden
WriteLiteral("\r\n                ");
            
            #line 55 "..\..\..\..\..\PrintAudit.RALNOTEC.Web\Areas\Admin\Views\JobExport\ExporterColumns\ColumnListRowDefaultEdit.cshtml"
           Write(Html.TextBoxFor(model => model.Width, new { @class = "uk-input", @placeholder = "Width", type = "number", @data_model_source_select_action_width_input = "" }));

            
            #line default
            #line hidden
WriteLiteral("\r\n            </label>\r\n        </div>\r\n\r\n        <div class=\"uk-width-1-2\">\r\n         " +
"   ");
            
            #line 60 "..\..\..\..\..\PrintAudit.RALNOTEC.Web\Areas\Admin\Views\JobExport\ExporterColumns\ColumnListRowDefaultEdit.cshtml"
       Write(Html.ExporterColumnDataTransformDropDownListFor(model => model.ColumnTransform, actions.Where(x => !x.In(PAColumnAction.ManualFixups) && !x.In(PAColumnAction.ColumnTemplate)), "column-select live-filter form-control", new { @AutoWidth = "true", style = "width:100%" }));

            
            #line default
            #line hidden
WriteLiteral("\r\n        </div>\r\n    </div>\r\n</li>\r\n");
        }
    }
}
#pragma warning restore 1591
