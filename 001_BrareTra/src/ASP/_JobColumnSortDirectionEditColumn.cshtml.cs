namespace ASP
{
    #line 1 "..\..\Views\Shared\_JobColumnSortDirectionEditColumn.cshtml"
    
    #line default
    #line hidden
    using System.Runtime.CompilerServices;
    using System.Web;
    using System.Web.Helpers;
    
    #line 2 "..\..\Views\Shared\_JobColumnSortDirectionEditColumn.cshtml"
    using System.Web.Mvc;
    
    #line default
    #line hidden
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using Microsoft.CSharp.RuntimeBinder;
    
    #line 1 "..\..\Views\Shared\_JobColumnSortDirectionEditColumn.cshtml"
    using BrareTra.RALNOTEC.Web.Extension;
    
    #line default
    #line hidden
    
    #line 3 "..\..\Views\Shared\_JobColumnSortDirectionEditColumn.cshtml"
    using BrareTra.RALNOTEC.Web.ViewModels;
    
    #line default
    #line hidden
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Shared/_JobColumnSortDirectionEditColumn.cshtml")]
    public partial class _Views_Shared__JobColumnSortDirectionEditColumn_cshtml : System.Web.Mvc.WebViewPage<BrareTra.RALNOTEC.Web.ViewModels.JobColumnViewModel>
    {
        public _Views_Shared__JobColumnSortDirectionEditColumn_cshtml()
        {
        }
        public override void Execute()
        {
WriteLiteral("\r\n");
#line 6 "..\..\Views\Shared\_JobColumnSortDirectionEditColumn.cshtml"
Write(new HtmlString("<button class=\"btn btn-default btn-xs\" title=\"Send to top\" data-toggle=\"tooltip\" onclick=\"toTopColumn(" + Model.ColumnMapID + ")\"><span class=\"fa fa-fast-backward\"></span></button>"));

            
            #line default
            #line hidden
WriteLiteral(" ");
            
            #line 7 "..\..\Views\Shared\_JobColumnSortDirectionEditColumn.cshtml"
Write(new HtmlString("<button class=\"btn btn-default btn-xs\" title=\"Move up\" data-toggle=\"tooltip\" onclick=\"upColumn(" + Model.ColumnMapID + ")\"><span class=\"fa fa-step-backward\"></span></button>"));

            
            #line default
            #line hidden
WriteLiteral(" ");
            
            #line 8 "..\..\Views\Shared\_JobColumnSortDirectionEditColumn.cshtml"
Write(new HtmlString("<button class=\"btn btn-default btn-xs\" title=\"Move down\" data-toggle=\"tooltip\" onclick=\"downColumn(" + Model.ColumnMapID + ")\"><span class=\"fa fa-step-forward\"></span></button>"));

            
            #line default
            #line hidden
            
            #line 9 "..\..\Views\Shared\_JobColumnSortDirectionEditColumn.cshtml"
Write(new HtmlString("<button class=\"btn btn-default btn-xs\" title=\"Send to bottom\" data-toggle=\"tooltip\" onclick=\"toBottomColumn(" + Model.ColumnMapID + ")\"><span class=\"fa fa-fast-forward\"></span></button>"));

            
            #line default
            #line hidden
WriteLiteral(" ");
            
            #line 10 "..\..\Views\Shared\_JobColumnSortDirectionEditColumn.cshtml"
Write(new HtmlString("<button class=\"btn btn-default btn-xs\" title=\"Add column\" data-toggle=\"tooltip\" onclick=\"showTypeAheadAddColumn(" + Model.ColumnMapID + ")\"><span class=\"fa fa-plus-square-o\"></span></button>"));

            
            #line default
            #line hidden
        }
    }
}
#pragma warning restore 1591
