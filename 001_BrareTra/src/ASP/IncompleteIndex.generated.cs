using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Web.Mvc.Ajax;
using System.Web.Mvc.Html;
using System.Web.Routing;
using System.Web.WebPages;
using BrareTra.RALNOTEC.Web.ViewModels.ReportBuild;
using BrareTra.RALNOTEC.Models;

#line 1 "..\..\Views\ReportBuild\IncompleteIndex.cshtml"
using BrareTra.RALNOTEC.Web.Providers;

#line default
#line hidden

#line 2 "..\..\Views\ReportBuild\IncompleteIndex.cshtml"
using BrareTra.RALNOTEC.Web.Security;

#line default
#line hidden

namespace ASP
{
    #line hidden

    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/ReportBuild/IncompleteIndex.cshtml")]
    public class _Views_ReportBuild_IncompleteIndex_cshtml : System.Web.Mvc.WebViewPage<bool>
    {
        #line hidden

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public _Views_ReportBuild_IncompleteIndex_cshtml() {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void Execute() {
            
            #line 4 "..\..\Views\ReportBuild\IncompleteIndex.cshtml"

ViewBag.Title = "Incomplete Reports";
int province = Session[PA7Session.SelectedProvince].ToInt();
string selectedCustomer = System.Convert.ToString(Session[PA7Session.SelectedCustomer]);
string customerFilter = string.IsNullOrEmpty(selectedCustomer) ? "all" : selectedCustomer;
 var policies = PA7.Context.Policies.FirstOrDefault();
 
 var sortByDate = policies != null && policies.UseDateAdded;
 Session[PA7Session.ReportSortSetting] = sortByDate;
 var orderByText = sortByDate  ? "last 7 days" : "date";


#line default
#line hidden
WriteLiteral("<div id=\"reports\">\r\n");

WriteLiteral("\r\n");

        }
        
        #line hidden
#pragma warning restore 1591
    }
}
#pragma warning restore 1591
