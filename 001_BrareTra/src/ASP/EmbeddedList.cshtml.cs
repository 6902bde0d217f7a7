#pragma warning disable 1591

namespace ASP
{
    using BrareTra.RALNOTEC.Models;
    using BrareTra.Resources;
    using System;
    using System.Net;
    using System.Runtime.CompilerServices;
    using Microsoft.CSharp.RuntimeBinder;
    using System.Text;
    using System.Web;
    using System.Web.UI;
    using System.Web.Helpers;
    
    #line 1 "D:\DevProjects\BrareTra.Web\BrareTra.Web\Views\EmbeddedDevice\EmbeddedList.cshtml"
    using System.Web.Mvc;
    
    #line default
    #line hidden
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    
    #line 2 "D:\DevProjects\BrareTra.Web\BrareTra.Web\Views\EmbeddedDevice\EmbeddedList.cshtml"
    using BrareTra.Web.Infrastructure;
    
    #line default
    #line hidden
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/EmbeddedDevice/EmbeddedList.cshtml")]
    public class _Views_EmbeddedDevice_EmbeddedList_cshtml : System.Web.Mvc.WebViewPage<BrareTra.Web.Infrastructure.PA7WebGridPage>
    {
        #line hidden
        
        public _Views_EmbeddedDevice_EmbeddedList_cshtml()
        {
        }
        
        #pragma warning disable 1591
        public override void Execute()
        {
            
            #line 4 "D:\DevProjects\BrareTra.Web\BrareTra.Web\Views\EmbeddedDevice\EmbeddedList.cshtml"
  
	// Embedded Device Grid

	WriteLiteral("<div class=\"row\">\r\n");

            
            #line 8 "D:\DevProjects\BrareTra.Web\BrareTra.Web\Views\EmbeddedDevice\EmbeddedList.cshtml"
     		if (Model.TotalRows > 0) {

            
            #line default
            #line hidden
            WriteLiteral("\t<div class=\"col l4 m4 s12\">\r\n\t\t");
            
            #line 10 "D:\DevProjects\BrareTra.Web\BrareTra.Web\Views\EmbeddedDevice\EmbeddedList.cshtml"
   Write(Html.ActionLink(@PA.CreateANewEmbeddedDevice, "EmbeddedDeviceGrid", new { pid = Request.QueryString["pid"] }, new { @class = "btn-flat green-text" }));

            
            #line default
            #line hidden
            WriteLiteral("\r\n\t</div>\r\n\t<div class=\"col l8 m8 s12\">\r\n\t\t<h5>");
            
            #line 15 "D:\DevProjects\BrareTra.Web\BrareTra.Web\Views\EmbeddedDevice\EmbeddedList.cshtml"
     			Write(ViewBag.PageTitle);

            
            #line default
            #line hidden
            WriteLiteral(" - ");
            Write(@PA.RecordCounts);
            WriteLiteral("(");
            Write(@Model.TotalRows);
            WriteLiteral(")/");
            Write(@PA.PageCounts);
            WriteLiteral("(");
            Write(@Model.TotalPageCount);
            WriteLiteral(")</h5>\r\n\t</div>\r\n");
            
            #line 17 "D:\DevProjects\BrareTra.Web\BrareTra.Web\Views\EmbeddedDevice\EmbeddedList.cshtml"
	}
	else {

            
            #line default
            #line hidden
            WriteLiteral("\t<div class=\"col s12\">\r\n\t\t<h5>");
            
            #line 19 "D:\DevProjects\BrareTra.Web\BrareTra.Web\Views\EmbeddedDevice\EmbeddedList.cshtml"
     			Write(@PA.NoRecordsFound);

            
            #line default
            #line hidden
            WriteLiteral("</h5>\r\n\t</div>\r\n");
            
            #line 21 "D:\DevProjects\BrareTra.Web\BrareTra.Web\Views\EmbeddedDevice\EmbeddedList.cshtml"
	}

            
            #line default
            #line hidden
            WriteLiteral("</div>\r\n");
            
            #line 24 "D:\DevProjects\BrareTra.Web\BrareTra.Web\Views\EmbeddedDevice\EmbeddedList.cshtml"


	WriteLiteral("<div class=\"row\">\r\n\t<div class=\"col xl12 s12\">\r\n\t\t");
            
            #line 27 "D:\DevProjects\BrareTra.Web\BrareTra.Web\Views\EmbeddedDevice\EmbeddedList.cshtml"
   Write(Model.Grid.GetHtml(
			tableStyle: "responsive",
			htmlAttributes: new { id = "grid-embeddeddevicelist" },
			mode: WebGridPagerModes.NextPrevious,
			columns: new[] {
				Model.Grid.Column(
					header: "",
					style: "col s2 m2 l2",
					format: (item) => Html.ActionLink(SV.GetString(@PA.EDIT), "EmbeddedDeviceGrid", new { id = item.EmbeddedDeviceId }, new { @class = "modal-trigger btn-small btn-flat green-text" })
				),
				Model.Grid.Column(
					header: "ID",
					style: "hide col-small m1",
					format: (item) => item.EmbeddedDeviceId
				),
				Model.Grid.Column(
					header: @PA.Brand,
					style: "col m2",
					format: (item) => item.Brand != null ? item.Brand.BrandName : ""
				),
				Model.Grid.Column(
					header: @PA.Model,
					style: "col m2",
					format: (item) => item.Model
				),
				Model.Grid.Column(
					header: @PA.SerialNumber,
					style: "col m2",
					format: (item) => item.SerialNumber
				),
				Model.Grid.Column(
					header: @PA.IPAddress,
					style: "col m2",
					format: (item) => item.IPAddress
				),
				Model.Grid.Column(
					header: @PA.CopierType,
					style: "col m2",
					format: (item) => item.CopierType
				),
				Model.Grid.Column(
					header: @PA.ConnectionType,
					style: "col m2",
					format: (item) => item.ConnectionType
				),
				Model.Grid.Column(
					header: @PA.PACode,
					style: "col m2",
					format: (item) => item.PACode
				),
				Model.Grid.Column(
					header: @PA.MacAddress,
					style: "col m2",
					format: (item) => item.MacAddress
				)
			}

		));

            
            #line default
            #line hidden
            WriteLiteral("\r\n\t</div>\r\n</div>\r\n");
        }
        #pragma warning restore 1591
    }
}
#pragma warning restore 1591
