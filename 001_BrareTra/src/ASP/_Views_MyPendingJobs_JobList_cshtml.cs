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
    using System.Web.WebPages;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/MyPendingJobs/JobList.cshtml")]
    public class _Views_MyPendingJobs_JobList_cshtml : System.Web.Mvc.WebViewPage<BrareTra.Web.Infrastructure.PA7WebGridPage>
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void Execute()
        {
            WriteLiteral("\n");

            
            #line 2 "..\..\Views\MyPendingJobs\JobList.cshtml"
 
    var columns = Model.Columns.Where(f => f.Name != "DocumentID" && f.Name != "JobArchiveID");

            
            #line 6 "..\..\Views\MyPendingJobs\JobList.cshtml"
     
    var webGrid = Model.WebGrid;
    var gridOptions = Model.Setting;
    var selfType = webGrid.GetType();
    var field = selfType.GetField("_results", System.Reflection.BindingFlags.FlattenHierarchy | System.Reflection.BindingFlags.IgnoreCase | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance);
    if (field == null)
    {
        field = selfType.BaseType.GetField("_results", System.Reflection.BindingFlags.FlattenHierarchy | System.Reflection.BindingFlags.IgnoreCase | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance);
    }
    var resultList = field.GetValue(webGrid) as dynamic;
    if (gridOptions.CheckBoxes != null && gridOptions.CheckBoxes.CheckBoxSelect)
    {
        var checkBox = new WebGridColumn();
        checkBox.Header = "<input name=\"documentChkBoxHeader\"  type=\"checkbox\" onclick=\"jobListChkBoxHeader_CheckedChanged(this,true)\" />";
        checkBox.Format = item => new System.Web.WebPages.HelperResult(__razor_template_writer => {

            
            #line 21 "..\..\Views\MyPendingJobs\JobList.cshtml"
                bool jobChkBoxEnabled = Convert.ToBoolean(item.SourceModel.AllowSpecify ?? true);
                var identity = string.Format("{0}_{1}", item.SourceModel.JobArchiveID, gridOptions.PagerSetting.SelectPageNumber);
                if (item.SourceModel.AllowSpecify == false)
                {
                    item.Checked = false;
                }

            
            #line default
            #line hidden
WriteLiteralTo(__razor_template_writer, "            <div style=\"display:inline\" id=\"");

WriteTo(__razor_template_writer, identity);

WriteLiteralTo(__razor_template_writer, "\">\n                <input type=\"checkbox\" style=\"display:none\" id=\"");

WriteTo(__razor_template_writer, identity + "_check");

WriteLiteralTo(__razor_template_writer, "\" name=\"");

WriteTo(__razor_template_writer, identity + "_identity");

WriteLiteralTo(__razor_template_writer, "\" onclick=\"jobListChkBoxRow_CheckedChanged(this, true);\" ");

WriteTo(__razor_template_writer, item.Checked ? "Checked=Checked" : "");

WriteLiteralTo(__razor_template_writer, " ");

WriteTo(__razor_template_writer, jobChkBoxEnabled ? "" : "disabled=disabled");

WriteLiteralTo(__razor_template_writer, " />\n            </div>\n");

        });
        columns = columns.Concat(new[]
        {
            checkBox,
        });
    }

            
            #line 31 "..\..\Views\MyPendingJobs\JobList.cshtml"
     
    Write(webGrid.GetHtml(
        tableStyle: "table table-bordered table-condensed table-striped table-hover dataTable no-footer",
        footerStyle: "dataTables_info",
        headerStyle: "webgrid-header",
        alternatingRowStyle: "webgrid-alternating-row",
        rowStyle: "alt-row",
        pagingBoxClassName: gridOptions.PagerSetting.EnablePaging ? "dataTables_paginate paging_simple_numbers" : "hidden",
        currentPageClassName: "dataTables_length",
        htmlAttributes: new { id = "dataGrid" },
        columns: columns,
        emptyRowCellValue: string.Empty
    ));

            
            #line 45 "..\..\Views\MyPendingJobs\JobList.cshtml"
     
    Write(webGrid.GetSortDescriptor() != null ? Html.HiddenFor(m => Model.Setting.SortField, new { value = webGrid.GetSortDescriptor().SortField }) : null);
    Write(webGrid.GetSortDescriptor() != null ? Html.HiddenFor(m => Model.Setting.SortDirection, new { value = webGrid.GetSortDescriptor().SortDirection }) : null);

            
            #line 49 "..\..\Views\MyPendingJobs\JobList.cshtml"
     
    if (gridOptions.CheckBoxes != null)
    {
        if (gridOptions.CheckBoxes.CheckBoxTableName != null)
        {
            var types = gridOptions.CheckBoxes.CheckBoxTableName.Select(name => Type.GetType(Model.GetType().FullName + "+Models+" + name));
            var pkName = types.Select(t => t.GetProperties().FirstOrDefault(c => c.GetCustomAttributes(typeof(System.ComponentModel.DataAnnotations.KeyAttribute), false).Length > 0));
            var id = pkName.Select(p => ((IEnumerable<dynamic>)resultList).Min(item => (int?)p.GetValue(item.SourceModel)));
            var filterConditions = Model.Setting.Filters.Where(f => f.SqlOr != null && f.SqlOr.Count > 0);
            var sqlWhereAryList = types.Select(t => new List<string>()).ToList();

            
            #line 55 "..\..\Views\MyPendingJobs\JobList.cshtml"
             if (filterConditions.Count() > 0 && gridOptions.CheckBoxes.CheckBoxHaveSql)
            {

            
            #line 57 "..\..\Views\MyPendingJobs\JobList.cshtml"
                 if (sqlWhereAryList.Count() > 0)
                {
                    foreach (var filter in filterConditions)
                    {
                        foreach (var filterItem in filter.SqlOr)
                        {
                            foreach (var sqlWhereList in sqlWhereAryList)
                            {

            
            #line 64 "..\..\Views\MyPendingJobs\JobList.cshtml"
                                       
                                        string sqlWhere = string.Format("{0}{1}'{2}'", filterItem.Field, filterItem.Operator, Convert.ToString(filterItem.Values.First()).Replace("'", "''"));
                                        sqlWhereList.Add(sqlWhere);

                                    
            #line default
            #line hidden
WriteLiteral("                                    ");

            
            #line 67 "..\..\Views\MyPendingJobs\JobList.cshtml"
               Write(Html.Raw(@"<script type=""text/javascript"">"));

            
            #line default
            #line hidden
WriteLiteral("\n");

            
            #line 68 "..\..\Views\MyPendingJobs\JobList.cshtml"
                                        if (filter.Name != null)
                                        {

            
            #line default
            #line hidden
WriteLiteral("                                        ");

            
            #line 70 "..\..\Views\MyPendingJobs\JobList.cshtml"
                                   Write(Html.Raw(@"sqlWhereAry[""" + HttpUtility.JavaScriptStringEncode(filter.Name) + @"""].push(""" + HttpUtility.JavaScriptStringEncode(sqlWhere) + @""");"));

            
            #line default
            #line hidden
WriteLiteral("\n");

            
            #line 71 "..\..\Views\MyPendingJobs\JobList.cshtml"
                                        }
                                        else
                                        {

            
            #line default
            #line hidden
WriteLiteral("                                        ");

            
            #line 74 "..\..\Views\MyPendingJobs\JobList.cshtml"
                                   Write(Html.Raw(@"sqlWhereAry[""""].push(" + sqlWhereAryList.ToJson() + @");"));

            
            #line default
            #line hidden
WriteLiteral("\n");

            
            #line 75 "..\..\Views\MyPendingJobs\JobList.cshtml"
                                        }

            
            #line default
            #line hidden
WriteLiteral("                                    ");

            
            #line 76 "..\..\Views\MyPendingJobs\JobList.cshtml"
               Write(Html.Raw(@"</script>"));

            
            #line default
            #line hidden
WriteLiteral("\n");

            
            #line 77 "..\..\Views\MyPendingJobs\JobList.cshtml"
                            }
                        }
                    }
                }
            }

            
            #line 82 "..\..\Views\MyPendingJobs\JobList.cshtml"
                 if (gridOptions.CheckBoxes.CheckBoxSelect)
                {

            
            #line default
            #line hidden
WriteLiteral("                    ");

            
            #line 84 "..\..\Views\MyPendingJobs\JobList.cshtml"
               Write(Html.Hidden("chkBoxID", gridOptions.CheckBoxes.CheckBoxID));

            
            #line default
            #line hidden
WriteLiteral(" ");

            
            #line 84 "..\..\Views\MyPendingJobs\JobList.cshtml"
                                                                           Write(Html.Raw(@"<script type=""text/javascript"">"));

            
            #line default
            #line hidden
WriteLiteral("\n                        chkBoxHtmlID = $(\'#chkBoxID\').attr(\'name\');");

            
            #line 85 "..\..\Views\MyPendingJobs\JobList.cshtml"
                     Write(Html.Raw(@"</script>"));

            
            #line default
            #line hidden
WriteLiteral("\n");

WriteLiteral("                    ");

            
            #line 86 "..\..\Views\MyPendingJobs\JobList.cshtml"
               Write(Html.Hidden("PageSelectTable", gridOptions.CheckBoxes.CheckBoxTableName[0]));

            
            #line default
            #line hidden
WriteLiteral(" ");

            
            #line 86 "..\..\Views\MyPendingJobs\JobList.cshtml"
                                                                                              Write(Html.Raw(@"<script type=""text/javascript"">"));

            
            #line default
            #line hidden
WriteLiteral("\n                        PageSelectTable = $(\'#PageSelectTable\').attr(\'name\');");

            
            #line 87 "..\..\Views\MyPendingJobs\JobList.cshtml"
                        Write(Html.Raw(@"</script>"));

            
            #line default
            #line hidden
WriteLiteral("\n");

            
            #line 89 "..\..\Views\MyPendingJobs\JobList.cshtml"
                     if (filterConditions.Count() > 0 && gridOptions.CheckBoxes.CheckBoxHaveSql)
                    {
                        foreach (var sqlWhereList in sqlWhereAryList)
                        {
                            for (var i = 0; i < sqlWhereList.Count; i++)
                            {

            
            #line default
            #line hidden
WriteLiteral("                                ");

            
            #line 93 "..\..\Views\MyPendingJobs\JobList.cshtml"
                           Write(Html.Raw(@"<script type=""text/javascript"">"));

            
            #line default
            #line hidden
WriteLiteral("\n");

            
            #line 94 "..\..\Views\MyPendingJobs\JobList.cshtml"
                                 if (i == 0)
                                {

            
            #line default
            #line hidden
WriteLiteral("                                    sqlWhereAry[chkBoxHtmlID].push(");

            
            #line 96 "..\..\Views\MyPendingJobs\JobList.cshtml"
                                                            Write(sqlWhereList.ToJson());

            
            #line default
            #line hidden
WriteLiteral(");\n");

            
            #line 97 "..\..\Views\MyPendingJobs\JobList.cshtml"
                                }
                                else
                                {

            
            #line default
            #line hidden
WriteLiteral("                                    joinSqlWhere = \"OR\";\n");

            
            #line 100 "..\..\Views\MyPendingJobs\JobList.cshtml"
                                     foreach (var sqlWhere in sqlWhereList)
                                    {
                                        if (sqlWhereList.Count > 1 && sqlWhere == sqlWhereList[0])
                                        {

            
            #line default
            #line hidden
WriteLiteral("                                            sqlWhereAry[chkBoxHtmlID].push(\"(\" + \"");

            
            #line 103 "..\..\Views\MyPendingJobs\JobList.cshtml"
                                                                               Write(Html.Raw(HttpUtility.JavaScriptStringEncode(sqlWhere)));

            
            #line default
            #line hidden
WriteLiteral("\");\n");

            
            #line 104 "..\..\Views\MyPendingJobs\JobList.cshtml"
                                        }
                                        else if (sqlWhereList.Count > 1 && sqlWhere == sqlWhereList[sqlWhereList.Count - 1])
                                        {

            
            #line default
            #line hidden
WriteLiteral("                                            sqlWhereAry[chkBoxHtmlID].push(joinSqlWhere + \"");

            
            #line 106 "..\..\Views\MyPendingJobs\JobList.cshtml"
                                                                                       Write(Html.Raw(HttpUtility.JavaScriptStringEncode(sqlWhere)));

            
            #line default
            #line hidden
WriteLiteral("\" + \")\");\n");

            
            #line 107 "..\..\Views\MyPendingJobs\JobList.cshtml"
                                        }
                                        else
                                        {

            
            #line default
            #line hidden
WriteLiteral("                                            sqlWhereAry[chkBoxHtmlID].push(joinSqlWhere + \"");

            
            #line 109 "..\..\Views\MyPendingJobs\JobList.cshtml"
                                                                                       Write(Html.Raw(HttpUtility.JavaScriptStringEncode(sqlWhere)));

            
            #line default
            #line hidden
WriteLiteral("\");\n");

            
            #line 110 "..\..\Views\MyPendingJobs\JobList.cshtml"
                                        }
                                    }
                                }

            
            #line 113 "..\..\Views\MyPendingJobs\JobList.cshtml"
                           Write(Html.Raw(@"</script>"));

            
            #line default
            #line hidden
WriteLiteral("\n");

            
            #line 114 "..\..\Views\MyPendingJobs\JobList.cshtml"
                            }
                        }
                    }
                }

            
            #line 118 "..\..\Views\MyPendingJobs\JobList.cshtml"
                 if (types.Any(t => t.GetProperties().Count(p => p.Name == "AllowSpecify" || p.Name == "SpecifyID") > 0))
                {

            
            #line default
            #line hidden
WriteLiteral("                    ");

            
            #line 120 "..\..\Views\MyPendingJobs\JobList.cshtml"
               Write(Html.Raw(@"<script type=""text/javascript"">"));

            
            #line default
            #line hidden
WriteLiteral("\n                cnt = 0;\n");

            
            #line 122 "..\..\Views\MyPendingJobs\JobList.cshtml"
                if (gridOptions.PagerSetting.EnablePaging)
                {
                    for (int i = 0; i < gridOptions.PagerSetting.SelectPageSize; i++)
                    {

            
            #line default
            #line hidden
WriteLiteral("                        ");

            
            #line 126 "..\..\Views\MyPendingJobs\JobList.cshtml"
                       Write(Html.Raw("var pageNumber = parseInt(" + gridOptions.PagerSetting.SelectPageNumber + ")"));

            
            #line default
            #line hidden
WriteLiteral(";");

WriteLiteral("\n");

WriteLiteral("                        Value_");

            
            #line 127 "..\..\Views\MyPendingJobs\JobList.cshtml"
                          Write(i);

            
            #line default
            #line hidden
WriteLiteral(" = ");

            
            #line 127 "..\..\Views\MyPendingJobs\JobList.cshtml"
                              Write(id.Sum() + i);

            
            #line default
            #line hidden
WriteLiteral("\n");

            
            #line 128 "..\..\Views\MyPendingJobs\JobList.cshtml"
                    }
                }
                else
                {
                    for (int i = 0; i < webGrid.Rows.Count; i++)
                    {

            
            #line default
            #line hidden
WriteLiteral("                        pageNumber = parseInt(1);");

WriteLiteral("\n");

WriteLiteral("                        Value_");

            
            #line 135 "..\..\Views\MyPendingJobs\JobList.cshtml"
                          Write(i);

            
            #line default
            #line hidden
WriteLiteral(" = ");

            
            #line 135 "..\..\Views\MyPendingJobs\JobList.cshtml"
                              Write(id.Sum() + i);

            
            #line default
            #line hidden
WriteLiteral("\n");

            
            #line 136 "..\..\Views\MyPendingJobs\JobList.cshtml"
                    }
                }
                if (gridOptions.DefaultSpecifyList != null)
                {

            
            #line default
            #line hidden
WriteLiteral("                        ");

            
            #line 139 "..\..\Views\MyPendingJobs\JobList.cshtml"
                   Write(Html.Raw(@"if (cnt == 0 && " + Convert.ToBoolean(gridOptions.DefaultSpecifyList.GetType().GetProperty("Count").GetValue(gridOptions.DefaultSpecifyList)).ToString().ToLower() + @"){ cnt++"));

            
            #line default
            #line hidden
WriteLiteral(";");

            
            #line 139 "..\..\Views\MyPendingJobs\JobList.cshtml"
                                                                                                                                                        Write(Html.Raw(@"}"));

            
            #line default
            #line hidden
WriteLiteral("\n                        ");

            
            #line 140 "..\..\Views\MyPendingJobs\JobList.cshtml"
                   Write(Html.Raw(@"if (cnt == 0 && " + (Model.Setting.FilterSettingsMainPanel.IsDefaultSpecialStock && gridOptions.GroupSetting != null && gridOptions.GroupSetting.GroupColumn.Count() > 0 && gridOptions.GroupSetting.GroupColumn[0].Column == "PaperSize").ToString().ToLower() + @"){ cnt++"));

            
            #line default
            #line hidden
WriteLiteral(";");

            
            #line 140 "..\..\Views\MyPendingJobs\JobList.cshtml"
                                                                                                                                                                                                                                                       Write(Html.Raw(@"}"));

            
            #line default
            #line hidden
WriteLiteral("\n");

            
            #line 141 "..\..\Views\MyPendingJobs\JobList.cshtml"
                }

            
            #line default
            #line hidden
WriteLiteral("                    ");

            
            #line 141 "..\..\Views\MyPendingJobs\JobList.cshtml"
               Write(Html.Raw(@"</script>"));

            
            #line default
            #line hidden
WriteLiteral("\n");

            
            #line 142 "..\..\Views\MyPendingJobs\JobList.cshtml"
                }
        }
    }

            
            #line 145 "..\..\Views\MyPendingJobs\JobList.cshtml"
     
    Write(Html.Hidden("jobListDeleteBtn", Model.Setting.HasJobListDeleteAuthorization));
    Write(Html.Hidden("jobFavoriteReportTemplateName", Model.JobFavoriteReportTemplates.Name));
    Write(Html.Hidden("jobFavoriteReportTemplateID", Model.JobFavoriteReportTemplates.JobFavoriteReportTemplateID));
    Write(Html.Hidden("jobFavoriteReportTemplateServerenableSecurity", Model.JobFavoriteReportTemplates.Serverenablesecurity));

            
            #line 150 "..\..\Views\MyPendingJobs\JobList.cshtml"
     
    if (gridOptions.GroupSetting != null && (gridOptions.AccumulationItems != null || gridOptions.SpecialAccumulationItems != null))
    {
        var groupSum = new Dictionary<string, Dictionary<string, decimal>>();

        foreach (var groupColumn in gridOptions.GroupSetting.GroupColumn)
        {
            groupSum.Add(groupColumn.Column, new Dictionary<string, decimal>());
            foreach (var row in webGrid.Rows.GroupBy(item => item[groupColumn.Column].ToString()))
            {
                groupSum[groupColumn.Column].Add(row.Key, row.Sum(item => Convert.ToInt32(item.Value.GetType().GetProperty("Pages").GetValue(item.Value))));
            }
        }

            
            #line default
            #line hidden
WriteLiteral("        ");

            
            #line 163 "..\..\Views\MyPendingJobs\JobList.cshtml"
   Write(Html.Raw(@"<script type=""text/javascript"">"));

            
            #line default
            #line hidden
WriteLiteral("\n        groupSum = ");

            
            #line 164 "..\..\Views\MyPendingJobs\JobList.cshtml"
              Write(groupSum.ToJson());

            
            #line default
            #line hidden
WriteLiteral(";");

            
            #line 164 "..\..\Views\MyPendingJobs\JobList.cshtml"
                                       Write(Html.Raw(@"</script>"));

            
            #line default
            #line hidden
WriteLiteral("\n");

            
            #line 165 "..\..\Views\MyPendingJobs\JobList.cshtml"
    }

            
            #line default
            #line hidden
        }
    }
}
#pragma warning restore 1591
