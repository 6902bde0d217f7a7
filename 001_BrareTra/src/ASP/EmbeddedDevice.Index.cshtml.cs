#pragma warning disable 1591

namespace ASP
{
	using BrareTra.Web.Infrastructure;

	using System.Web.Optimization;


	#line 1 "Z:\Files\Branches\10.5.x\apps\lanrarix-main\Views\EmbeddedDevice\Index.cshtml"
	[System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
	[System.Web.WebPages.PageVirtualPathAttribute("~/Views/EmbeddedDevice/Index.cshtml")]
	public class _Views_EmbeddedDevice_Index_cshtml : System.Web.Mvc.WebViewPage<BrareTra.Web.Infrastructure.PA7WebGridPage>
	{
		#line hidden
		public _Views_EmbeddedDevice_Index_cshtml()
		{
		}

		public override void Execute()
		{

#line 1 "Z:\Files\Branches\10.5.x\apps\lanrarix-main\Views\EmbeddedDevice\Index.cshtml"
 
	ViewBag.Title = "Embedded Devices";
	Layout = "~/Views/Shared/_WebGridLayout.cshtml";
	
	Html.PrependNavigationHeader(NavigationHeaders.AdminHome, Links.Administration.WebAdmin.GetTree(), "Web Admin");
	Html.PrependNavigationHeader(NavigationHeaders.ReportingHome, "ReportingHome", Links.Reporting.Reporting.GetTree(), "Reporting");

#line default
#line hidden
WriteLiteral("\r\n<div");

WriteLiteral(" class=\"saveFilterId\"");

WriteLiteral(">\r\n\t<span");

WriteLiteral(" class=\"GridFilterId\"");

WriteLiteral(">");

#line 8 "Z:\Files\Branches\10.5.x\apps\lanrarix-main\Views\EmbeddedDevice\Index.cshtml"
  Write(Model.GridFilterId);

#line default
#line hidden
WriteLiteral("</span>\r\n</div>");

        }
    }
}
#pragma warning restore 1591
