namespace ASP
{
    #line 1 "..\..\Views\Shared\_jobDataViewAddRemoveColumnsList.cshtml"
    
    #line default
    #line hidden
    using System.Runtime.CompilerServices;
    using System.Web;
    using System.Web.Helpers;
    
    #line 2 "..\..\Views\Shared\_jobDataViewAddRemoveColumnsList.cshtml"
    using System.Web.Mvc;
    
    #line default
    #line hidden
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using Microsoft.CSharp.RuntimeBinder;
    
    #line 1 "..\..\Views\Shared\_jobDataViewAddRemoveColumnsList.cshtml"
    using BrareTra.RALNOTEC.Web.Extension;
    
    #line default
    #line hidden
    
    #line 3 "..\..\Views\Shared\_jobDataViewAddRemoveColumnsList.cshtml"
    using BrareTra.RALNOTEC.Web.ViewModels.JobDataView;
    
    #line default
    #line hidden
    using BrareTra.RALNOTEC.Web.ViewModels;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Shared/_jobDataViewAddRemoveColumnsList.cshtml")]
    public partial class _Views_Shared__jobDataViewAddRemoveColumnsList_cshtml : System.Web.Mvc.WebViewPage<BrareTra.RALNOTEC.Web.ViewModels.JobDataView.JobDataViewWebGridPage>
    {
        public _Views_Shared__jobDataViewAddRemoveColumnsList_cshtml()
        {
        }
        public override void Execute()
        {
            
            #line 5 "..\..\Views\Shared\_jobDataViewAddRemoveColumnsList.cshtml"
Write(new HtmlString("                <div class=\"table-responsive table-fit\">\r\n                    "));

            
            #line default
            #line hidden
            
            #line 7 "..\..\Views\Shared\_jobDataViewAddRemoveColumnsList.cshtml"
               Write(Html.Grid(Model.ShownColumnModels, columns => {
                    columns.Add(jobColumnViewModel => "").Sanitized(false).Encoded(false).RenderValueAs(
                        jobColumnViewModel => {
                            return Html.Partial("_JobColumnSortDirectionEditColumn", jobColumnViewModel);
                        });
                    columns.Add(jobColumnViewModel => jobColumnViewModel.JobColumnName).Titled("Column name");
                    columns.Add(jobColumnViewModel => "").Sanitized(false).Encoded(false).RenderValueAs(
                        jobColumnViewModel => {
                            return Html.Partial("_JobColumnFunctionsEditColumn", jobColumnViewModel);
                        });
                    columns.Add(jobColumnViewModel => "").Sanitized(false).Encoded(false).RenderValueAs(
                        jobColumnViewModel => {
                            return Html.Partial("_JobColumnPublishEditColumn", jobColumnViewModel);
                        });
                    columns.Add(jobColumnViewModel => "").Sanitized(false).Encoded(false).RenderValueAs(
                        jobColumnViewModel => {
                            return Html.Partial("_JobColumnRemoveEditColumn", jobColumnViewModel);
                        });
                }));

            
            #line default
            #line hidden
WriteLiteral("                    <br />\r\n");
WriteLiteral(@"
<script type=""text/javascript"">
    $(document).ready(function() {
        $(""[data-toggle=tooltip]"").tooltip();
    });
</script>
");
        }
    }
}
#pragma warning restore 1591
