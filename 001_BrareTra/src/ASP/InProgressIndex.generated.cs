using System;
using System.Collections.Generic;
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
using Telerik.Reporting;
using BrareTra;
using PA7Web.Credentials;
using BrareTra.RALNOTEC.Web.Providers;
using BrareTra.RALNOTEC.Web.Security;

#line 1 "..\..\Views\ReportBuild\InProgressIndex.cshtml"
using BrareTra.RALNOTEC.Web.Extensions;

#line default
#line hidden

namespace ASP
{
    #line hidden

    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/ReportBuild/InProgressIndex.cshtml")]
    public class _Views_ReportBuild_InProgressIndex_cshtml : System.Web.Mvc.WebViewPage<dynamic>
    {
        #line hidden

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public _Views_ReportBuild_InProgressIndex_cshtml() {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void Execute() {
            
            #line 6 "..\..\Views\ReportBuild\InProgressIndex.cshtml"
  
    ViewBag.Title = "Reports In Progress";
	
long provinceId = (long)Session[PA7Session.SelectedProvince];
Site theSite = PA7.Context.Sites.Find(provinceId);

var auditView = PA7.Context.AuditViews.FirstOrDefault();
Session[PA7Session.ReportAuditView] = auditView;

AuthenticationType authType = AuthenticationType.Custom;
if(Authentication.Type.EqualWithoutCase(AuthenticationType.Windows) || (Session.IsCustomAuthenticationMode() && Authentication.Result.IsSuperUser ))
{
	authType = Session.GetAuthenticationType();
}

string currItemId = string.Empty;

var sp = theSite.GetSiteParameters();

List<ListItem> myPlantList = new List<ListItem>();
myPlantList.Add(new ListItem(){ ItemId="NONE", ItemName=sp.DefaultCaption });


        
        #line default
        #line hidden
WriteLiteral("\n<div class=\"btn-group btn-sm pull-right\">\n");

WriteLiteral("    ");

        
        #line 37 "..\..\Views\ReportBuild\InProgressIndex.cshtml"
Write(Html.Partial("_ColumnChooser", new ReportBuildColumnChooserViewModel() { columns = ReportBuildColumnConfigExtension.Restore(provinceId) }));

        
        #line default
        #line hidden
WriteLiteral("\n</div>\n\n<div class=\"clearfix\"></div>\n\n<div id=\"reports\" ");

WriteLiteral("\n     ");

        
        #line 41 "..\..\Views\ReportBuild\InProgressIndex.cshtml"
Write(Html.Raw(auditView.ShowColumns ? "class=\"show-columns\"" : ""));

        
        #line default
        #line hidden
WriteLiteral(">\n    <div id=\"NONE\" class=\"top-level-reports\" data-type=\"TopLevelReports\">\n    </div>\n    ");

        
        #line 44 "..\..\Views\ReportBuild\InProgressIndex.cshtml"
     if (Session.UserCanAccessAllPolicies() || Session.ForcePolicyUser())
    {

        
        #line default
        #line hidden
        
        #line 46 "..\..\Views\ReportBuild\InProgressIndex.cshtml"
         foreach(PAPolicies policy in PA7.Context.Policies.Where(x => x.Active == true))
        {
        
        
        #line default
        #line hidden
WriteLiteral("            ");

WriteLiteral("\t\t");

        
        #line 48 "..\..\Views\ReportBuild\InProgressIndex.cshtml"
    myPlantList.Add(new ListItem()
	{
		ItemId = policy.Ident,
		ItemName = policy.Name

	});

        
        #line default
        #line hidden
WriteLiteral("            ");

WriteLiteral("\r\n            <span class=\"policy loading-placeholder\" id=");

        
        #line 55 "..\..\Views\ReportBuild\InProgressIndex.cshtml"
                                          Write(policy.Ident);

        
        #line default
        #line hidden
WriteLiteral(">\r\n\r\n            </span>\r\n");

        
        #line 58 "..\..\Views\ReportBuild\InProgressIndex.cshtml"
        }
    }
    else
    {
        string ident = Authentication.Identity.Name.ToString();
        PAPolicies policy =  PA7.Context.Policies.Where(p => p.Ident.ToLower() == ident.ToLower()).FirstOrDefault();
        if(policy == null)
        {
        
        
        #line default
        #line hidden
WriteLiteral("            ");

WriteLiteral("<div> There was no policy found in the BrareTra 7 database for this printer.</d" +
"iv>\r\n        ");

        
        #line 65 "..\..\Views\ReportBuild\InProgressIndex.cshtml"
         }
        else
        {
        
        
        #line default
        #line hidden
WriteLiteral("            ");

WriteLiteral("<div id=");

        
        #line 68 "..\..\Views\ReportBuild\InProgressIndex.cshtml"
                     Write(policy.Ident);

        
        #line default
        #line hidden
WriteLiteral(">\r\n\t\t");

        
        #line 69 "..\..\Views\ReportBuild\InProgressIndex.cshtml"
	myPlantList.Add(new ListItem()
	{
		ItemId = policy.Ident,
		ItemName = policy.Name

	});

        
        #line default
        #line hidden
WriteLiteral("            ");

WriteLiteral("\r\n            </div>\r\n");

        
        #line 77 "..\..\Views\ReportBuild\InProgressIndex.cshtml"
        }
    }

        
        #line default
        #line hidden
WriteLiteral("    </div>\r\n\r\n");

        }
    }
}
#pragma warning restore 1591
