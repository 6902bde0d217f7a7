namespace ASP
{
    using System.Collections.Concurrent;
#line hidden
    using System.Linq;
#line 1 "..\..\..\..\..\PrintAudit.RALNOTEC.Web\Areas\Admin\Views\JobExport\ExporterColumns\ColumnListEdit.cshtml"
    using BrareTra.RALNOTEC;
    
    #line default
    #line hidden
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using BrareTra.RALNOTEC.Web;
    using BrareTra.RALNOTEC.Web.ViewModels.JobExport;
    
    #line 2 "..\..\..\..\..\PrintAudit.RALNOTEC.Web\Areas\Admin\Views\JobExport\ExporterColumns\ColumnListEdit.cshtml"
    using System.Web.UI;
    
    #line default
    #line hidden
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/JobExport/ExporterColumns/ColumnListEdit.cshtml")]
    public class _Views_JobExport_ExporterColumns_ColumnListEdit_cshtml : System.Web.Mvc.WebViewPage<BrareTra.RALNOTEC.Web.ViewModels.JobExport.EditExportViewModel>
    {
        static _Views_JobExport_ExporterColumns_ColumnListEdit_cshtml()
        {
        }

        public override void Execute()
        {



            
            #line 4 "..\..\..\..\..\PrintAudit.RALNOTEC.Web\Areas\Admin\Views\JobExport\ExporterColumns\ColumnListEdit.cshtml"
  
    var exporterType = Model.ExportEntity.GetPAOutputType();
    var isEditMode = true;
    var defaultColumns = exporterType
        .GetDefaultColumns()
        .OrderBy(x => x.SortOrder)
        .ToList();

            
            #line default
            #line hidden
WriteLiteral(@"
<div class=""min-sm-height text-center"">
    <span class=""vertical-center""></span>
    <div class=""vertical-center"">
        <div class=""btn-group"">
            <button type=""button"" class=""btn btn-block btn-default dropdown-toggle select-report-template-type"" aria-expanded=""false"" id=""addColumnButton"" data-uk-dropdown>
                <span class=""glyphicon glyphicon-plus-sign""></span>
                ");
            
            #line 20 "..\..\..\..\..\PrintAudit.RALNOTEC.Web\Areas\Admin\Views\JobExport\ExporterColumns\ColumnListEdit.cshtml"
           Write(Libs.Localize("Add a data-point"));

            
            #line default
            #line hidden
WriteLiteral(@"
            </button>
            <div class=""dropdown-menu"">
                <ul class=""dropdown-list"" role=""menu"">
                    ");
            
            #line 24 "..\..\..\..\..\PrintAudit.RALNOTEC.Web\Areas\Admin\Views\JobExport\ExporterColumns\ColumnListEdit.cshtml"
               Write(Html.Partial("~/Views/JobExport/ExporterColumns/ColumnListRowEdit.cshtml", new BrareTra.RALNOTEC.Web.ViewModels.JobExport.JobExportColumnViewModel
                {
                    JobExportKey = 0,
                    ColumnKey = "",
                    DisplayText = "",
                    ColumnAction = BrareTra.RALNOTEC.Web.ViewModels.JobExport.PAColumnAction.SelectActionType, 
                    ExporterType = exporterType,
                    ExportEntity = Model.ExportEntity,
                    OutputType = exporterType.GetColumnOutputType("").GetAttribute<BrareTra.RALNOTEC.JobExport.PAJobExportOutputTypeAttribute>().PAJobExportOutputType
                }, new ViewDataDictionary { { "isEditMode", isEditMode } })
               );

            
            #line default
            #line hidden
WriteLiteral(@"
                    <li class=""uk-nav-divider""></li>
                    <li class=""uk-nav-header"">(");
            
            #line 35 "..\..\..\..\..\PrintAudit.RALNOTEC.Web\Areas\Admin\Views\JobExport\ExporterColumns\ColumnListEdit.cshtml"
                                         Write(Libs.Localize("Prototype"));

            
            #line default
            #line hidden
WriteLiteral(": <i class=\"export-type\"></i> ");
            
            #line 35 "..\..\..\..\..\PrintAudit.RALNOTEC.Web\Areas\Admin\Views\JobExport\ExporterColumns\ColumnListEdit.cshtml"
                                                                              Write(Libs.Localize("Columns"));

            
            #line default
            #line hidden
WriteLiteral(")</li>\r\n                    ");
            
            #line 36 "..\..\..\..\..\PrintAudit.RALNOTEC.Web\Areas\Admin\Views\JobExport\ExporterColumns\ColumnListEdit.cshtml"
                     foreach (var column in defaultColumns)
                    {

            
            #line default
            #line hidden
WriteLiteral("                    <li>\r\n                        <a data-columnId=\"");
            
            #line 40 "..\..\..\..\..\PrintAudit.RALNOTEC.Web\Areas\Admin\Views\JobExport\ExporterColumns\ColumnListEdit.cshtml"
                                      Write(column.Name);

            
            #line default
            #line hidden
WriteLiteral("\" data-outputType=\"");
            
            #line 40 "..\..\..\..\..\PrintAudit.RALNOTEC.Web\Areas\Admin\Views\JobExport\ExporterColumns\ColumnListEdit.cshtml"
                                                                   Write((int)column.OutputType.GetAttribute<BrareTra.RALNOTEC.JobExport.PAJobExportOutputTypeAttribute>().PAJobExportOutputType);

            
            #line default
            #line hidden
WriteLiteral("\" data-displayText=\"");
            
            #line 40 "..\..\..\..\..\PrintAudit.RALNOTEC.Web\Areas\Admin\Views\JobExport\ExporterColumns\ColumnListEdit.cshtml"
                                                                                                   Write(column.Description);

            
            #line default
            #line hidden
WriteLiteral("\" data-displayText=\"");
            
            #line 40 "..\..\..\..\..\PrintAudit.RALNOTEC.Web\Areas\Admin\Views\JobExport\ExporterColumns\ColumnListEdit.cshtml"
                                                                                                                                         Write(column.Description);

            
            #line default
            #line hidden
WriteLiteral(@""">
                            <span class=""data-point-row"">
                                <i class=""colTypeIcons"">
                                    ");
            
            #line 43 "..\..\..\..\..\PrintAudit.RALNOTEC.Web\Areas\Admin\Views\JobExport\ExporterColumns\ColumnListEdit.cshtml"
                                Write(Html.SvgIcon(column.OutputType.GetAttribute<BrareTra.RALNOTEC.JobExport.PAJobExportOutputTypeAttribute>().Icon, 36));

            
            #line default
            #line hidden
WriteLiteral("\r\n                                </i>\r\n                                ");
            
            #line 45 "..\..\..\..\..\PrintAudit.RALNOTEC.Web\Areas\Admin\Views\JobExport\ExporterColumns\ColumnListEdit.cshtml"
                           Write(column.Description);

            
            #line default
            #line hidden
WriteLiteral("\r\n                            </span>\r\n                        </a>\r\n                    </l" +
"i>                    \r\n                    ");
            
            #line 48 "..\..\..\..\..\PrintAudit.RALNOTEC.Web\Areas\Admin\Views\JobExport\ExporterColumns\ColumnListEdit.cshtml"
                    }

            
            #line default
            #line hidden
WriteLiteral(@"                </ul>
            </div>
        </div>
    </div>
</div>

<style>
    .dataPointCard:not(.exampleDataPoint) .columnExamples {
        display: none;
    }
</style>");
        }
    }
}
#pragma warning restore 1591
