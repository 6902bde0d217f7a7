#pragma warning disable 1591

namespace ASP
{
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    
    #line 2 "..\..\Views\CustomField\Search.cshtml"
    using System.Web.Mvc;
    
    #line default
    #line hidden
    
    #line 33 "..\..\Views\CustomField\Search.cshtml"
    using BrareTra.RALNOTEC.Web.Helpers;
    
    #line default
    #line hidden
    
    #line 32 "..\..\Views\CustomField\Search.cshtml"
    using BrareTra.RALNOTEC.Web.Helpers.Extensions;
    
    #line default
    #line hidden
    
    #line 31 "..\..\Views\CustomField\Search.cshtml"
    using BrareTra.RALNOTEC.Web.Resources;
    
    #line default
    #line hidden
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/CustomField/Search.cshtml")]
    public class _Views_CustomField_Search_cshtml : System.Web.Mvc.WebViewPage<BrareTra.RALNOTEC.Web.ViewModels.CustomField.SearchViewModel>
    {
        public _Views_CustomField_Search_cshtml()
        {
        }
        public override void Execute()
        {
WriteLiteral("<script>\r\n    $(\'#SelectedCustomField\').change(function () {\r\n        $(\'#Selec" +
"tedValue\').val(\'\');\r\n    });\r\n</script>\r\n");

        }
    }
}
#pragma warning restore 1591
