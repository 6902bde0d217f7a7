using System;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Web.Mvc.Ajax;
using System.Web.Mvc.Html;
using System.Web.Routing;
using System.Web.WebPages;
using BrareTra.RALNOTEC.Web.ViewModels.ReportBuild;
using BrareTra.RALNOTEC.Models;

#line 1 "..\..\Views\ReportBuild\PdfPreview.cshtml"
using BrareTra.RALNOTEC.Web.Extensions.Helpers;

#line default
#line hidden

#line 2 "..\..\Views\ReportBuild\PdfPreview.cshtml"
#if VIEW_IMPORTS_OTHER_VERSION
using BrareTra.RALNOTEC.Web.Models;
#endif

#line default
#line hidden

#line 3 "..\..\Views\ReportBuild\PdfPreview.cshtml"
using PA7Web.Credentials;

#line default
#line hidden

#line 4 "..\..\Views\ReportBuild\PdfPreview.cshtml"
using BrareTra.RALNOTEC.Caching;

#line default
#line hidden

namespace ASP
{
    #line hidden

    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/ReportBuild/PdfPreview.cshtml")]
    public class _Views_ReportBuild_PdfPreview_cshtml : System.Web.Mvc.WebViewPage<BrareTra.RALNOTEC.Web.ViewModels.ReportBuild.PdfPreviewViewModel>
    {
        #line hidden

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public _Views_ReportBuild_PdfPreview_cshtml() {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void Execute() {
            
            #line 8 "..\..\Views\ReportBuild\PdfPreview.cshtml"

System.Web.HttpContext.Current.Response.Cache.SetCacheability(System.Web.HttpCacheability.NoCache);

PA7Context PA7 = Model.Context;
IAuthenticationResult authResult = AuthenticationWebHelper.AuthenticateAndGetAuthenticationResult(HttpContext.Current, PA7, true);

string reportName = Model.ReportName;

int reportId = PA7.Reports.Where(x => x.Name == reportName && x.IsDefault == true).Select(x => x.Id).FirstOrDefault();

var summaryConverter = new RPTXtoMVCConverter("/GetPaperSizeList/",
ActiveCacheFactory.GetTempReportCache(reportId), reportId, reportName);

summaryConverter.ShowDetail = true;

try
{
	summaryConverter.BindReportXML();
	
	if (Model.HasPaperSizeFilter)
	{
		((IPageBreakFilterable)summaryConverter).FilterPageBreaksBy(Model.PaperSize);
	}
		
	if(Model.IsFirstToLoad)
	{
		((ITitleFilterable)summaryConverter).FilterGroupHeadersByIds(Model.SelectedTitles);
		((ICommentFilterable)summaryConverter).FilterGroupCommentsByIds(Model.SelectedComments);
		((IDateFilterable)summaryConverter).FilterDates(Model.DateRange.Select(x => x.ToLongDateString()).ToList());
	}
	Write(Html.Raw(summaryConverter.RenderRadControls()));
	
	int nPage = 0;
	var pages = summaryConverter.GetPageNumbers();
	
	if(pages.Length > 0)
	{

#line default
#line hidden

            
            #line 47 "..\..\Views\ReportBuild\PdfPreview.cshtml"
        for (int i = 0; i < pages.Length; i++)
			{
				nPage ++;

#line default
#line hidden
WriteLiteral("                <div class=\"pdf-widow\">\r\n");

            
            #line 51 "..\..\Views\ReportBuild\PdfPreview.cshtml"
                    
            
            #line default
            #line hidden
            
            #line 51 "..\..\Views\ReportBuild\PdfPreview.cshtml"
                     Write(Html.Raw(summaryConverter.ReportSlice(pages[i]))); 
            
            #line default
            #line hidden
WriteLiteral("                </div>\r\n");

            
            #line 53 "..\..\Views\ReportBuild\PdfPreview.cshtml"
            }
		
	}
	else
	{

#line default
#line hidden
WriteLiteral("		<div class=\"text-big text-grey\">No results found with the selected filter.</div>\r\n");

            
            #line 59 "..\..\Views\ReportBuild\PdfPreview.cshtml"
	}

	Response.Write("<input id=\"pdf-page-count\" type=\"hidden\" value=\"" + nPage.ToString() + "\">");
	((IPageBreakFilterable)summaryConverter).IncludeAllPageBreaks();
	
	
	if (Model.IsFirstToLoad)
	{

#line default
#line hidden
WriteLiteral("		<pre id=\"menu-list\">");

            
            #line 64 "..\..\Views\ReportBuild\PdfPreview.cshtml"
                  Write(Newtonsoft.Json.JsonConvert.SerializeObject(summaryConverter.ReportMenu(HttpContext.Current))); 
            
            #line default
            #line hidden
WriteLiteral("</pre>\r\n");

            
            #line 65 "..\..\Views\ReportBuild\PdfPreview.cshtml"
	}
}
catch (Exception ex)
{
	Response.Write(HttpUtility.HtmlEncode(ex.Message) + "<br/>");
}
finally
{
	summaryConverter.Dispose();
}
            
            #line default
            #line hidden
WriteLiteral("\n");

        }
        
        #line hidden
#pragma warning restore 1591
    }
}
#pragma warning restore 1591
