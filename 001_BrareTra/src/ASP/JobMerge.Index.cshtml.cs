#pragma warning disable 1591

namespace ASP
{
	[System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
	[System.Web.WebPages.PageVirtualPathAttribute("~/Views/JobMerge/Index.cshtml")]
	public class _Views_JobMerge_Index_cshtml : System.Web.Mvc.WebViewPage<dynamic>
	{
		#line hidden

		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
public _Views_JobMerge_Index_cshtml()
		{
		}
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
public override void Execute()
		{
#line 3 "..\..\JobMerge\Index.cshtml"
  
    Layout = "~/Views/Shared/_Default.cshtml";

#line default
#line hidden
WriteLiteral("<link href=\"https://stackpath.bootstrapcdn.com/bootstrap/4.1.2/css/bootstrap.min.css\"" +
" rel=\"stylesheet\" integrity=\"sha384-Smlep5jCw/wG7hdkwQ/Z5nLIefveQRIY9nfy6xoR" +
"1uRYBtpZgI6339F5dgvm/e9B\" crossorigin=\"anonymous\">\r\n");
#line 6 "..\..\JobMerge\Index.cshtml"
  
    ViewBag.Nav = "JobMerge";

#line default
#line hidden
WriteLiteral("\r\n");
WriteLiteral("\r\n");
DefineSection("belowContent", () => {
});
WriteLiteral("\r\n");
WriteLiteral("<script src=\"https://cdn.example/PiCentral/PA8.8.1/JSLib/dependency_stack" +
"/pa_dependency_bundle.min.js\"></script>\r\n<script type=\"text/javascript\">\r\n\r\n" +
"    function appendStyleLink(path) {\r\n        var link = document.createElement(" +
"\'link\');\r\n        link.setAttribute(\'rel\', \'stylesheet\');\r\n        link.setAtt" +
"ribute(\'type\', \'text/css\');\r\n        link.setAttribute(\'href\', path);\r\n       " +
" document.getElementsByTagName(\'head\')[0].appendChild(link);\r\n    }\r\n\r\n    $(d" +
"ocument).ready(function () {\r\n        /// take config values from Ninject injec" +
"tion to init properly\r\n        PA.init(\'https://app.example/PiCentral/PA" +
"8.8.1/Scripts/PA/\');\r\n        appendStyleLink(\'https://app.example/PiCen" +
"tral/PA8.8.1/Style/PA-styles.css\');\r\n    });\r\n\r\n</script>\r\n");
		}
	}
}
#pragma warning restore 1591
