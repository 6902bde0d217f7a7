namespace ASP
{
    #line hidden

    using System.CodeDom.Compiler;
    using System.Dynamic;
    using System.Runtime.CompilerServices;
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
    using RazorGenerator.Mvc;

    using BrareTra.RALNOTEC.Models;
    using BrareTra.RALNOTEC.Web.Helpers;
    using BrareTra.RALNOTEC.Web.ViewModels.SecureJobs;
    using BrareTra.RALNOTEC.Web.ViewModels.Shared;
    using BrareTra.RALNOTEC.Web.ViewModels.Utils;
    using BrareTra.Web.Infrastructure;
    
    /// <summary>
    /// Class to produce the template output
    /// </summary>

    #line 4 "..\..\Views\SecureJobs\Edit.cshtml"
    [GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [PageVirtualPath("~/Views/SecureJobs/Edit.cshtml")]
    public partial class _Views_SecureJobs_Edit_cshtml : System.Web.Mvc.WebViewPage<BrareTra.RALNOTEC.Web.ViewModels.SecureJobs.EditViewModel>
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public _Views_SecureJobs_Edit_cshtml()
        {
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Execute()
        {
        WriteLiteral("\n");

WriteLiteral("<div");

WriteLiteral(" id=\"editJobTabStrip\"");

WriteLiteral(" class=\"k-content k-state-active\"");

WriteLiteral(">\n    <form");

WriteLiteral(" asp-action=\"Update\"");

WriteLiteral(" asp-antiforgery=\"true\"");

WriteLiteral(" id=\"editJobForm\"");

WriteLiteral(">\n        <div");

WriteLiteral(" class=\"form-horizontal\"");

WriteLiteral(">\n            <div");

WriteLiteral(" class=\"panel panel-default\"");

WriteLiteral(">\n                <!--Job details template-->\n");

#line 11 "..\..\Views\SecureJobs\Edit.cshtml"
                Write(Html.Partial("_jobInfoGeneral", Model));

#line default
#line hidden
WriteLiteral("                <!--Custom fields with fieldType-->\n");

WriteLiteral("                <div");

WriteLiteral(" class=\"custom-field-row\"");

WriteLiteral(">\n");

#line 14 "..\..\Views\SecureJobs\Edit.cshtml"
                    
#line default
#line hidden
                     Write(Html.Partial("_jobCustomFieldsList", Model.CustomFieldsEdit.CustomFields));

#line default
#line hidden
WriteLiteral("                </div>\n            </div>\n            <div");

WriteLiteral(" class=\"form-group text-right\"");

WriteLiteral(">\n                <a");

WriteLiteral(" href=\"#\"");

WriteLiteral(" id=\"btnClearChanges\"");

WriteLiteral(" data-scope=\"job-edit\"");

WriteLiteral(" class=\"btn btn-sm default form-reset\"");

WriteLiteral(" title=\"");

#line 17 "..\..\Views\SecureJobs\Edit.cshtml"
                                                                                                                                       Write(T("Clear Changes"));

#line default
#line hidden
WriteLiteral("\">\n                    <i");

WriteLiteral(" class=\"ficon-undo\"");

WriteLiteral("></i>\n                    <span>");

#line 18 "..\..\Views\SecureJobs\Edit.cshtml"
                     Write(T("Clear Changes"));

#line default
#line hidden
WriteLiteral("</span>\n                </a>\n                <button");

WriteLiteral(" type=\"submit\"");

WriteLiteral(" id=\"btnSaveJobChanges\"");

WriteLiteral(" class=\"btn btn-sm primary ladda-button\"");

WriteLiteral(" title=\"");

#line 20 "..\..\Views\SecureJobs\Edit.cshtml"
                                                                                                                       Write(T("Save Changes"));

#line default
#line hidden
WriteLiteral("\"\n                        data-style=\"zoom-in\"");

WriteLiteral(" data-context=\"job-info-save\"");

WriteLiteral(">\n                    <span");

WriteLiteral(" class=\"ladda-label\"");

WriteLiteral(">\n                        <i");

WriteLiteral(" class=\"ficon-save\"");

WriteLiteral("></i>\n                        <span>");

#line 22 "..\..\Views\SecureJobs\Edit.cshtml"
                         Write(T("Save Changes"));

#line default
#line hidden
WriteLiteral("</span>\n                    </span>\n                </button>\n            </div>\n      " +
"  </div>\n    </form>\n</div>");

        }
    }
}

#pragma warning restore 1591
