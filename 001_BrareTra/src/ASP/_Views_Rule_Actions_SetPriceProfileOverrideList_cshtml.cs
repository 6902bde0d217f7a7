#pragma warning disable 1591

namespace ASP {
    using System;
    using System.Collections.Generic;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using BrareTra.RALNOTEC.Web.ViewModels.Common;
    
    /// <summary>
    ///  The partial view containing the editor for a price profile override.
    ///  Uses the PriceProfileViewModel as its top level model.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Rule/Actions/SetPriceProfileOverrideList.cshtml")]
    public class _Views_Rule_Actions_SetPriceProfileOverrideList_cshtml : System.Web.Mvc.WebViewPage<BrareTra.RALNOTEC.Web.ViewModels.Common.PriceProfileViewModel> {
        static _Views_Rule_Actions_SetPriceProfileOverrideList_cshtml() {
        }
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public _Views_Rule_Actions_SetPriceProfileOverrideList_cshtml() {
        }
        
        public override void Execute() {
WriteLiteral("<div");

WriteLiteral(" class=\"row\"");

WriteLiteral(">\r\n");

WriteLiteral("   ");

WriteLiteral("<div");

WriteLiteral(" class=\"col-md-5\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"form-group\"");

WriteLiteral(">\r\n            <label");

WriteLiteral(" class=\"translate\"");

WriteLiteral(" for=\"Name\"");

WriteLiteral(">Price Profile Name</label>\r\n            <div");

WriteLiteral(" class=\"help-block translate\"");

WriteLiteral(">The name that will be assigned to copies that match this copy rule.</div>\r\n    " +
"        <div>\r\n                <select");

WriteLiteral(" class=\"form-control\"");

WriteLiteral(" name=\"Name\"");

WriteLiteral(">\r\n");

   
                    foreach (var item in Model.List)
                    {
                        

WriteLiteral("<option");

WriteLiteral(" value=\"");

Write(item.PriceProfile.Name);

WriteLiteral("\"");

WriteAttribute("recid", Tuple.Create(" recid=\"", 535), Tuple.Create("\"", 569)
, Tuple.Create(Tuple.Create("", 545), Tuple.Create<System.Object, System.Int32>(item.PriceProfile
.RecId
, 545), false)
);

WriteLiteral(">");

Write(item.PriceProfile.Name);

WriteLiteral("</option>");

WriteLiteral("\r\n");

   
                    }
                

WriteLiteral("            </select>\r\n        </div>\r\n    </div>\r\n");

WriteLiteral("</div>");

WriteLiteral("\r\n");

        }
    }
}
#pragma warning restore 1591
