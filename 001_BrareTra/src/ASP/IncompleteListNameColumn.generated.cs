using System;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Web.Mvc.Ajax;
using System.Web.Mvc.Html;
using System.Web.Routing;
using System.Web.WebPages;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Web.ViewModels.Partial;
using BrareTra.RALNOTEC.Web.ViewModels.ReportBuild;
using BrareTra.RALNOTEC.Web.Providers;

#line 1 "..\..\Views\ReportBuild\IncompleteListNameColumn.cshtml"
using BrareTra;

#line default
#line hidden

namespace ASP
{
    #line hidden

    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/ReportBuild/IncompleteListNameColumn.cshtml")]
    public class _Views_ReportBuild_IncompleteListNameColumn_cshtml : System.Web.Mvc.WebViewPage<BrareTra.RALNOTEC.Web.ViewModels.ReportBuild.IncompleteListItemViewModel>
    {
        #line hidden

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public _Views_ReportBuild_IncompleteListNameColumn_cshtml() {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void Execute() {
            
            #line 3 "..\..\Views\ReportBuild\IncompleteListNameColumn.cshtml"
  
    int provinceId = (int)Session[PA7Session.SelectedProvince];
	ReportBuildListItemViewModel listItem = (ReportBuildListItemViewModel)Model;
    PAPolicies policy = PA7.Context.Policies.Find(listItem.PolicyId);
	UserPrinters item = AuditData.Get().GetUserPrinter(listItem.Value);
	
	string policyName = policy.Ident,
		displayName = policy.Name;
	

    if (item != null)
	{
		policyName = string.IsNullOrWhiteSpace(item.Property1) ? policy.Ident : item.Property1;
		displayName = policyName;
	}

	string viewModifyPath = Url.Action("Modify", "Reports", new { policyid = listItem.PolicyId, location = listItem.PolicyId, id = listItem.Value, policyName = policyName });
	string viewStatusPath = Url.Action("LoadReportDateRanges", "ReportBuild", new { location = listItem.PolicyId, row = listItem.Value, policyName = policyName });
	string viewDeletePath = Url.Action("Delete", "ReportBuild", new {location = listItem.PolicyId, id = listItem.Value, policyName = policyName});
	
	string reportName = (listItem.ReportType == ReportType.Named_Printer) ? policyName : string.Format("{0} Group", PA7.GroupTypes.Find(policy.GroupBy).PrettyPlural);

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("<div");

WriteLiteral(" class=\"btn-group btn-group-xs table-left\"");

WriteLiteral(">\r\n    <a");

WriteAttribute("href", Tuple.Create(" href=\"", 1234), Tuple.Create("\"", 1270)
            
            #line 30 "..\..\Views\ReportBuild\IncompleteListNameColumn.cshtml"
, Tuple.Create(Tuple.Create("", 1241), Tuple.Create<System.Object, System.Int32>(viewModifyPath
            
            #line default
            #line hidden
, 1241), false)
);

WriteLiteral(" class=\"btn btn-primary btn-xs export-xml\"");

WriteLiteral(" data-tt=\"tooltip\"");

WriteAttribute("data-rpt-type", Tuple.Create(" data-rpt-type=\"", 1301), Tuple.Create("\"", 1324)
            
            #line 30 "..\..\Views\ReportBuild\IncompleteListNameColumn.cshtml"
             , Tuple.Create(Tuple.Create("", 1317), Tuple.Create<System.Object, System.Int32>(listItem.ReportType
            
            #line default
            #line hidden
, 1317), false)
);

WriteAttribute("title", Tuple.Create(" title=\"", 1325), Tuple.Create("\"", 1334)
            
            #line 30 "..\..\Views\ReportBuild\IncompleteListNameColumn.cshtml"
                                                                                                      , Tuple.Create(Tuple.Create("", 1333), Tuple.Create<System.Object, System.Int32>(displayName
            
            #line default
            #line hidden
, 1333), false)
);

WriteAttribute("data-original-title", Tuple.Create(" data-original-title=\"", 1335), Tuple.Create("\"", 1354)
            
            #line 30 "..\..\Views\ReportBuild\IncompleteListNameColumn.cshtml"
                                                                                                                                           , Tuple.Create(Tuple.Create("", 1353), Tuple.Create<System.Object, System.Int32>(displayName
            
            #line default
            #line hidden
, 1353), false)
);

WriteLiteral("><span");

WriteLiteral(" aria-hidden=\"true\"");

WriteLiteral(" class=\"fa fa-edit\"");

WriteLiteral("></span></a>\r\n    <a");

WriteAttribute("href", Tuple.Create(" href=\"", 1411), Tuple.Create("\"", 1447)
            
            #line 31 "..\..\Views\ReportBuild\IncompleteListNameColumn.cshtml"
, Tuple.Create(Tuple.Create("", 1418), Tuple.Create<System.Object, System.Int32>(viewStatusPath
            
            #line default
            #line hidden
, 1418), false)
);

WriteLiteral(" class=\"btn btn-primary btn-xs export-xml\"");

WriteLiteral(" data-tt=\"tooltip\"");

WriteAttribute("data-ajax-url", Tuple.Create(" data-ajax-url=\"", 1481), Tuple.Create("\"", 1505)
            
            #line 31 "..\..\Views\ReportBuild\IncompleteListNameColumn.cshtml"
                                        , Tuple.Create(Tuple.Create("", 1498), Tuple.Create<System.Object, System.Int32>(viewStatusPath
            
            #line default
            #line hidden
, 1498), false)
);

WriteLiteral(" data-toggle=\"modal\"");

WriteLiteral(" data-target=\"#view_status_dialogue\"");

WriteLiteral(" data-original-title=\"Update\"");

WriteLiteral(" rel=\"tooltip\"");

WriteLiteral("><span");

WriteLiteral(" aria-hidden=\"true\"");

WriteLiteral(" class=\"fa fa-refresh\"");

WriteLiteral("></span></a>\r\n    <a");

WriteAttribute("href", Tuple.Create(" href=\"", 1595), Tuple.Create("\"", 1652)
            
            #line 32 "..\..\Views\ReportBuild\IncompleteListNameColumn.cshtml"
, Tuple.Create(Tuple.Create("", 1602), Tuple.Create<System.Object, System.Int32>(Url.Action("Reschedule", "ReportBuild", new { policyName = policy.Ident, id = listItem.ReportId, row = listItem.Value, policyId = listItem.PolicyId, rptName = reportName })
            
            #line default
            #line hidden
, 1602), false)
);

WriteLiteral(" class=\"btn btn-primary btn-xs\"");

WriteLiteral(" data-tt=\"tooltip\"");

WriteAttribute("data-original-title", Tuple.Create(" data-original-title=\"", 1696), Tuple.Create("\"", 1737)
            
            #line 32 "..\..\Views\ReportBuild\IncompleteListNameColumn.cshtml"
                                                                                                                   , Tuple.Create(Tuple.Create("", 1719), Tuple.Create<System.Object, System.Int32>(provinceId == 2 ? "Reschedule" : "Run Now"
            
            #line default
            #line hidden
, 1719), false)
);

WriteLiteral("><span");

WriteAttribute("class", Tuple.Create(" class=\"", 1746), Tuple.Create("\"", 1843)
            
            #line 32 "..\..\Views\ReportBuild\IncompleteListNameColumn.cshtml"
                                                                                                                                                                           , Tuple.Create(Tuple.Create("", 1754), Tuple.Create<System.Object, System.Int32>(provinceId == 2 ? "fa fa-calendar" : "fa fa-forward"
            
            #line default
            #line hidden
, 1754), false)
, Tuple.Create(Tuple.Create(" ", 1804), Tuple.Create("aria-hidden=\"true\"", 1805), true)
);

WriteLiteral("></span></a>\r\n    <button");

WriteAttribute("data-report-name", Tuple.Create(" data-report-name=\"", 1856), Tuple.Create("\"", 1876)
, Tuple.Create(Tuple.Create("", 1874), Tuple.Create("", 1876), true)
);

WriteAttribute("data-policy-name", Tuple.Create(" data-policy-name=\"", 1877), Tuple.Create("\"", 1899)
            
            #line 33 "..\..\Views\ReportBuild\IncompleteListNameColumn.cshtml"
, Tuple.Create(Tuple.Create("", 1895), Tuple.Create<System.Object, System.Int32>(policyName
            
            #line default
            #line hidden
, 1895), false)
);

WriteAttribute("data-policy-id", Tuple.Create(" data-policy-id=\"", 1900), Tuple.Create("\"", 1932)
            
            #line 33 "..\..\Views\ReportBuild\IncompleteListNameColumn.cshtml"
, Tuple.Create(Tuple.Create("", 1916), Tuple.Create<System.Object, System.Int32>(listItem.PolicyId
            
            #line default
            #line hidden
, 1916), false)
);

WriteAttribute("data-report-id", Tuple.Create(" data-report-id=\"", 1933), Tuple.Create("\"", 1964)
            
            #line 33 "..\..\Views\ReportBuild\IncompleteListNameColumn.cshtml"
, Tuple.Create(Tuple.Create("", 1947), Tuple.Create<System.Object, System.Int32>(listItem.ReportId
            
            #line default
            #line hidden
, 1947), false)
);

WriteAttribute("data-row-id", Tuple.Create(" data-row-id=\"", 1965), Tuple.Create("\"", 1989)
            
            #line 33 "..\..\Views\ReportBuild\IncompleteListNameColumn.cshtml"
, Tuple.Create(Tuple.Create("", 1978), Tuple.Create<System.Object, System.Int32>(listItem.Value
            
            #line default
            #line hidden
, 1978), false)
);

WriteAttribute("data-redirect", Tuple.Create(" data-redirect=\"", 1990), Tuple.Create("\"", 2023)
            
            #line 33 "..\..\Views\ReportBuild\IncompleteListNameColumn.cshtml"
, Tuple.Create(Tuple.Create("", 2004), Tuple.Create<System.Object, System.Int32>(viewDeletePath
            
            #line default
            #line hidden
, 2004), false)
);

WriteLiteral(" class=\"btn btn-danger btn-xs delete-report-config\"");

WriteLiteral(" data-ajax-prompt=\"#ConfirmDeleteReport\"");

WriteLiteral(" data-tt=\"tooltip\"");

WriteLiteral(" data-original-title=\"Delete\"");

WriteLiteral(" data-ajax-method=\"POST\"");

WriteLiteral("><span");

WriteLiteral(" aria-hidden=\"true\"");

WriteLiteral(" class=\"fa fa-trash-o\"");

WriteLiteral("></span></button>\r\n");

WriteLiteral("</div>\r\n");

        }
    }
}
#pragma warning restore 1591
