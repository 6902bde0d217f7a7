namespace ASP
{
    using System.Collections.Generic;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using BrareTra.RALNOTEC.Models;
    using BrareTra.RALNOTEC.Web;
    using BrareTra.RALNOTEC.Web.Controllers;
#if VIEW_IMPORTS_OTHER_VERSION
    using BrareTra.RALNOTEC.Web.Models;
#endif
    using BrareTra.RALNOTEC.Web.Resources;
    using BrareTra.RALNOTEC.Web.ViewModels;
    using BrareTra.RALNOTEC.Web.ViewModels.Manage;
    using BrareTra.RALNOTEC.Web.ViewModels.Shared;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Queue/AddAlias.cshtml")]
    public class _Views_Queue_AddAlias_cshtml : System.Web.Mvc.WebViewPage<BrareTra.RALNOTEC.Web.ViewModels.Queue.AddAliasViewModel> {
        
        #line hidden
        
        public _Views_Queue_AddAlias_cshtml() {
        }
        public override void Execute() {
            
            #line 8 "..\..\Views\Queue\AddAlias.cshtml"
 using (Html.BeginForm("AddAlias", "Queue", FormMethod.Post))
{
            
            #line default
            #line hidden
WriteLiteral("<div>\r\n    <div");

WriteLiteral(" id=\"dialog\"");

WriteLiteral(" class=\"popupDialog\"");

WriteLiteral(" title=\"Add New Alias\"");

WriteLiteral(">\r\n        <h2");

WriteLiteral(" class=\"popupTitle\"");

WriteLiteral(">Add New Alias</h2>\r\n        ");

WriteLiteral("<fieldset");

WriteLiteral(" id=\"aliasfields\"");

WriteLiteral(">\r\n            <div");

WriteLiteral(" class=\"formFieldSpacer tableRow row\"");

WriteLiteral(">\r\n                <div");

WriteLiteral(" class=\"halfSpan tableCell fieldLabel\"");

WriteLiteral(">AliasName:</div>\r\n                <div");

WriteLiteral(" class=\"editBoxWidthHalf tableCell\"");

WriteLiteral("><input");

WriteLiteral(" id=\"AliasName\"");

WriteLiteral(" name=\"AliasName\"");

WriteLiteral(" type=\"text\"");

WriteLiteral(" /></div>\r\n            </div>\r\n            <div");

WriteLiteral(" class=\"formFieldSpacer tableRow row\"");

WriteLiteral(">\r\n                <div");

WriteLiteral(" class=\"halfSpan tableCell fieldLabel\"");

WriteLiteral(">DisplayName:</div>\r\n                <div");

WriteLiteral(" class=\"editBoxWidthHalf tableCell\"");

WriteLiteral("><input");

WriteLiteral(" id=\"DisplayName\"");

WriteLiteral(" name=\"DisplayName\"");

WriteLiteral(" type=\"text\"");

WriteLiteral(" /></div>\r\n            </div>\r\n            <div");

WriteLiteral(" class=\"formFieldSpacer tableRow row\"");

WriteLiteral(">\r\n                <div");

WriteLiteral(" class=\"halfSpan tableCell fieldLabel\"");

WriteLiteral(">Email:</div>\r\n                <div");

WriteLiteral(" class=\"editBoxWidthHalf tableCell\"");

WriteLiteral("><input");

WriteLiteral(" id=\"Email\"");

WriteLiteral(" name=\"Email\"");

WriteLiteral(" type=\"text\"");

WriteLiteral(" /></div>\r\n            </div>\r\n            <div");

WriteLiteral(" class=\"formFieldSpacer tableRow row\"");

WriteLiteral(">\r\n                <div");

WriteLiteral(" class=\"halfSpan tableCell fieldLabel\"");

WriteLiteral(">HttpPostName:</div>\r\n                <div");

WriteLiteral(" class=\"editBoxWidthHalf tableCell\"");

WriteLiteral("><input");

WriteLiteral(" id=\"HttpPostName\"");

WriteLiteral(" name=\"HttpPostName\"");

WriteLiteral(" type=\"text\"");

WriteLiteral(" /></div>\r\n            </div>\r\n            <div");

WriteLiteral(" class=\"formFieldSpacer tableRow row\"");

WriteLiteral(">\r\n                <div");

WriteLiteral(" class=\"halfSpan tableCell fieldLabel\"");

WriteLiteral(">HttpPostPassword:</div>\r\n                <div");

WriteLiteral(" class=\"editBoxWidthHalf tableCell\"");

WriteLiteral("><input");

WriteLiteral(" id=\"HttpPostPassword\"");

WriteLiteral(" name=\"HttpPostPassword\"");

WriteLiteral(" type=\"text\"");

WriteLiteral(" /></div>\r\n            </div>\r\n            <div");

WriteLiteral(" class=\"formFieldSpacer tableRow row\"");

WriteLiteral(">\r\n                <div");

WriteLiteral(" class=\"halfSpan tableCell fieldLabel\"");

WriteLiteral(">HttpPostDomain:</div>\r\n                <div");

WriteLiteral(" class=\"editBoxWidthHalf tableCell\"");

WriteLiteral("><input");

WriteLiteral(" id=\"HttpPostDomain\"");

WriteLiteral(" name=\"HttpPostDomain\"");

WriteLiteral(" type=\"text\"");

WriteLiteral(" /></div>\r\n            </div>\r\n            <div");

WriteLiteral(" class=\"tableRow row\"");

WriteLiteral(">\r\n                <div");

WriteLiteral(" class=\"formFieldSpacer\"");

WriteLiteral("><hr/></div>\r\n            </div>\r\n            <div");

WriteLiteral(" class=\"formFieldSpacer\"");

WriteLiteral("><input");

WriteLiteral(" type=\"submit\"");

WriteLiteral(" class=\"js-btn-primary\"");

WriteLiteral(" value=\"OK\"");

WriteLiteral(" /><input");

WriteLiteral(" type=\"submit\"");

WriteLiteral(" class=\"js-btn-secondary\"");

WriteLiteral(" value=\"Cancel\"");

WriteLiteral(" /></div>\r\n        </fieldset>\r\n    </div>\r\n</div>\r\n");


            
            #line 29 "..\..\Views\Queue\AddAlias.cshtml"
}

            
            #line default
            #line hidden
WriteLiteral("\r\n");


        }
    }
}
#pragma warning restore 1591
