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

#line 1 "..\..\Views\ReportBuild\CompleteListNameColumn.cshtml"
using BrareTra;

#line default
#line hidden

#line 2 "..\..\Views\ReportBuild\CompleteListNameColumn.cshtml"
using BrareTra.RALNOTEC.Web.Providers;

#line default
#line hidden

namespace ASP
{
    #line hidden
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/ReportBuild/CompleteListNameColumn.cshtml")]
    public class _Views_ReportBuild_CompleteListNameColumn_cshtml : System.Web.Mvc.WebViewPage<BrareTra.RALNOTEC.Web.ViewModels.ReportBuild.CompletedListItemViewModel>
    {
        #line hidden
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
public _Views_ReportBuild_CompleteListNameColumn_cshtml()
        {
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
public override void Execute()
        {
            
            #line 4 "..\..\Views\ReportBuild\CompleteListNameColumn.cshtml"
  			
			ReportBuildListItemViewModel listItem = (ReportBuildListItemViewModel)Model;
			
			PreviewInfo prevInfo= listItem.PreviewInfo;	
			string	token = prevInfo.ReportToken,
					policyName = prevInfo.Policy,
					displayName = prevInfo.DisplayName,
					viewPath = Url.RouteUrl("ReportViewPdfClean_Route", new { action = "Run", policy = policyName, name = "index" });
			
			PAPolicies newPolicy = PA7.Context.Policies.Find(listItem.PolicyId);
			string groupTypeDescription = PA7.GroupTypes.Find(newPolicy.GroupBy).PrettyPlural,
					reportTypeDescription = listItem.ReportType == ReportType.Named_Printer ? policyName : string.Format("{0} Group", groupTypeDescription);

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral(" \r\n");

WriteLiteral("<div");

WriteLiteral(" class=\"btn-group btn-group-xs pull-left\"");

WriteLiteral(">\r\n    <a");

WriteAttribute("href", Tuple.Create(" href=\"", 1129), Tuple.Create("\"", 1159)
            
            #line 17 "..\..\Views\ReportBuild\CompleteListNameColumn.cshtml"
, Tuple.Create(Tuple.Create("", 1136), Tuple.Create<System.Object, System.Int32>(viewPath
            
            #line default
            #line hidden
, 1136), false)
);

WriteLiteral(" rel=\"nofollow\"");

WriteLiteral(" class=\"btn btn-primary btn-xs\"");

WriteLiteral(" target=\"_blank\"");

WriteLiteral(" data-tt=\"tooltip\"");

WriteLiteral(" data-original-title=\"View Report\"");

WriteLiteral("><span");

WriteLiteral(" class=\"fa fa-eye\"");

WriteLiteral("></span></a>\r\n    <a");

WriteAttribute("href", Tuple.Create(" href=\"", 1225), Tuple.Create("\"", 1277)
, Tuple.Create(Tuple.Create("", 1232), Tuple.Create("/Reports/Modify/", 1232), true)
            
            #line 18 "..\..\Views\ReportBuild\CompleteListNameColumn.cshtml"
, Tuple.Create(Tuple.Create("", 1249), Tuple.Create<System.Object, System.Int32>(listItem.PolicyId
            
            #line default
            #line hidden
, 1249), false)
);

WriteLiteral(" class=\"btn btn-primary btn-xs\"");

WriteLiteral(" data-tt=\"tooltip\"");

WriteLiteral(" data-original-title=\"Edit\"");

WriteLiteral("><span");

WriteLiteral(" class=\"fa fa-edit\"");

WriteLiteral("></span></a>\r\n    <a");

WriteAttribute("href", Tuple.Create(" href=\"", 1322), Tuple.Create("\"", 1359)
            
            #line 19 "..\..\Views\ReportBuild\CompleteListNameColumn.cshtml"
, Tuple.Create(Tuple.Create("", 1329), Tuple.Create<System.Object, System.Int32>(Url.Action("LoadReportDateRanges", "ReportBuild", new { location = listItem.PolicyId, row = listItem.Value, policyName = prevInfo.Policy }).ToString()
            
            #line default
            #line hidden
, 1329), false)
);

WriteLiteral(" class=\"btn btn-primary btn-xs export-xml\"");

WriteLiteral(" data-tt=\"tooltip\"");

WriteLiteral(" data-ajax-url=\"/ReportBuild/LoadReportDateRanges/\"");

WriteLiteral(" data-toggle=\"modal\"");

WriteLiteral(" data-target=\"#view_status_dialogue\"");

WriteLiteral(" data-original-title=\"Update\"");

WriteLiteral(" rel=\"tooltip\"");

WriteLiteral("><span");

WriteLiteral(" aria-hidden=\"true\"");

WriteLiteral(" class=\"fa fa-refresh\"");

WriteLiteral("></span></a>\r\n    <button");

WriteLiteral(" data-ajax-prompt=\"#ConfirmDeleteReport\"");

WriteLiteral(" data-toggle=\"modal\"");

WriteLiteral(" data-report-id=\"");

WriteLiteral("\"");

WriteLiteral(" data-value=\"");

WriteLiteral("\"");

WriteLiteral(" data-report-name=\"");

WriteLiteral("\"");

WriteLiteral(" data-row-id=");

            
            #line 21 "..\..\Views\ReportBuild\CompleteListNameColumn.cshtml"
Write(listItem.Value);

            
            #line default
            #line hidden
WriteAttribute("data-policy-id", Tuple.Create("\r\n      data-policy-id=\"", 1848), Tuple.Create("\"", 1956)
            
            #line 22 "..\..\Views\ReportBuild\CompleteListNameColumn.cshtml"
       , Tuple.Create(Tuple.Create("", 1881), Tuple.Create<System.Object, System.Int32>(listItem.PolicyId
            
            #line default
            #line hidden
, 1881), false)
);

WriteAttribute("data-location", Tuple.Create("\r\n      data-location=\"", 1957), Tuple.Create("\"", 1999)
            
            #line 23 "..\..\Views\ReportBuild\CompleteListNameColumn.cshtml"
         , Tuple.Create(Tuple.Create("", 1985), Tuple.Create<System.Object, System.Int32>(listItem.PolicyId
            
            #line default
            #line hidden
, 1985), false)
);

WriteLiteral("\r\n      class=\"btn btn-danger btn-xs delete-report-config\"");

WriteLiteral(" data-tt=\"tooltip\"");

WriteLiteral(" data-policy-name=\"");

WriteLiteral("\"");

WriteLiteral(" data-ajax-url=\"");

WriteLiteral("/ReportBuild/Delete?policyname=");

WriteLiteral("\"");

WriteLiteral("\r\n      data-ajax-method=\"POST\"");

WriteLiteral(" data-date-range=\"");

WriteLiteral("\"");

WriteLiteral(" data-original-title=\"Delete\"");

WriteLiteral("><span");

WriteLiteral(" class=\"fa fa-trash-o\"");

WriteLiteral("></span></button>\r\n");

WriteLiteral("</div>\r\n");

        }
    }
}
#pragma warning restore 1591
