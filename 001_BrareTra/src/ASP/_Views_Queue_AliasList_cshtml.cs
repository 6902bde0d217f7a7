namespace ASP
{
    using System;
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
    using BrareTra.RALNOTEC.Web.ViewModels.Queue;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Queue/AliasList.cshtml")]
    public class _Views_Queue_AliasList_cshtml : System.Web.Mvc.WebViewPage<BrareTra.RALNOTEC.Web.ViewModels.Queue.EditViewModel> {
        
        #line hidden
        
        public _Views_Queue_AliasList_cshtml() {
        }
        public override void Execute() {
WriteLiteral("<div");

WriteLiteral(" id=\"aliasListGrid\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" class=\"js-pa-filter pa-filter\"");

WriteLiteral(">\r\n        <input");

WriteLiteral(" type=\"search\"");

WriteLiteral(" class=\"pa-filterboxaliases\"");

WriteLiteral(" placeholder=\"Filter\"");

WriteLiteral("/>\r\n    </div>\r\n");


            
            #line 11 "..\..\Views\Queue\AliasList.cshtml"
      
        for(int counter = 0; counter < Model.Aliases.Count; counter++)
        {

            
            #line default
            #line hidden
WriteLiteral("<fieldset");

WriteAttribute("class", Tuple.Create(" class=\"", 668), Tuple.Create("\"", 710)
, Tuple.Create(Tuple.Create("", 676), Tuple.Create("formFieldSpacer", 676), true)
, Tuple.Create(Tuple.Create(" ", 691), Tuple.Create("tableRow", 692), true)
, Tuple.Create(Tuple.Create(" ", 700), Tuple.Create("row", 701), true)
);
WriteLiteral(">\r\n\r\n    <div");

WriteAttribute("class", Tuple.Create(" class=\"", 748), Tuple.Create("\"", 782)
, Tuple.Create(Tuple.Create("", 756), Tuple.Create("halfSpan", 756), true)
, Tuple.Create(Tuple.Create(" ", 764), Tuple.Create("tableCell", 765), true)
);

WriteLiteral(">\r\n        <input");

WriteLiteral(" type=\"text\"");

WriteLiteral(" class=\"editBoxWidthFull js-alias-name\"");

WriteAttribute("name", Tuple.Create(" name=\"", 856), Tuple.Create("\"", 905)
, Tuple.Create(Tuple.Create("", 863), Tuple.Create("Aliases[", 863), true)
, Tuple.Create(Tuple.Create("", 872), Tuple.Create<System.Object, System.Int32>(counter, 872), false)
, Tuple.Create(Tuple.Create("", 881), Tuple.Create("].AliasName", 881), true)
);
WriteAttribute("value", Tuple.Create(" value=\"", 906), Tuple.Create("\"", 954)
, Tuple.Create(Tuple.Create("", 914), Tuple.Create<System.Object, System.Int32>(Model.Aliases[counter].AliasName, 914), false)
);
WriteLiteral(" />\r\n    </div>\r\n\r\n    <div");

WriteAttribute("class", Tuple.Create(" class=\"", 993), Tuple.Create("\"", 1027)
, Tuple.Create(Tuple.Create("", 1001), Tuple.Create("halfSpan", 1001), true)
, Tuple.Create(Tuple.Create(" ", 1009), Tuple.Create("tableCell", 1010), true)
);

WriteLiteral(">\r\n        <input");

WriteLiteral(" type=\"text\"");

WriteLiteral(" class=\"editBoxWidthFull js-alias-displayname\"");

WriteAttribute("name", Tuple.Create(" name=\"", 1101), Tuple.Create("\"", 1155)
, Tuple.Create(Tuple.Create("", 1108), Tuple.Create("Aliases[", 1108), true)
, Tuple.Create(Tuple.Create("", 1117), Tuple.Create<System.Object, System.Int32>(counter, 1117), false)
, Tuple.Create(Tuple.Create("", 1126), Tuple.Create("].DisplayName", 1126), true)
);
WriteAttribute("value", Tuple.Create(" value=\"", 1156), Tuple.Create("\"", 1209)
, Tuple.Create(Tuple.Create("", 1164), Tuple.Create<System.Object, System.Int32>(Model.Aliases[counter].DisplayName, 1164), false)
);
WriteLiteral(" />\r\n    </div>\r\n\r\n    <div");

WriteAttribute("class", Tuple.Create(" class=\"", 1247), Tuple.Create("\"", 1281)
, Tuple.Create(Tuple.Create("", 1255), Tuple.Create("halfSpan", 1255), true)
, Tuple.Create(Tuple.Create(" ", 1263), Tuple.Create("tableCell", 1264), true)
);

WriteLiteral(">\r\n        <input");

WriteLiteral(" type=\"text\"");

WriteLiteral(" class=\"editBoxWidthFull js-alias-email\"");

WriteAttribute("name", Tuple.Create(" name=\"", 1356), Tuple.Create("\"", 1394)
, Tuple.Create(Tuple.Create("", 1363), Tuple.Create("Aliases[", 1363), true)
, Tuple.Create(Tuple.Create("", 1372), Tuple.Create<System.Object, System.Int32>(counter, 1372), false)
, Tuple.Create(Tuple.Create("", 1381), Tuple.Create("].Email", 1381), true)
);
WriteAttribute("value", Tuple.Create(" value=\"", 1395), Tuple.Create("\"", 1433)
, Tuple.Create(Tuple.Create("", 1403), Tuple.Create<System.Object, System.Int32>(Model.Aliases[counter].Email, 1403), false)
);
WriteLiteral(" />\r\n    </div>\r\n\r\n    <div");

WriteAttribute("class", Tuple.Create(" class=\"", 1481), Tuple.Create("\"", 1515), Tuple.Create(Tuple.Create("", 1489), Tuple.Create("button", 1489), true), Tuple.Create(Tuple.Create(" ", 1495), Tuple.Create("tableCell", 1496), true)
);

WriteLiteral("></div>\r\n\r\n    <div");

WriteAttribute("class", Tuple.Create(" class=\"", 1531), Tuple.Create("\"", 1565)
, Tuple.Create(Tuple.Create("", 1539), Tuple.Create("halfSpan", 1539), true)
, Tuple.Create(Tuple.Create(" ", 1547), Tuple.Create("tableCell", 1548), true)
);

WriteLiteral(">\r\n        <input");

WriteLiteral(" type=\"text\"");

WriteLiteral(" class=\"editBoxWidthFull js-alias-httpPostName\"");

WriteAttribute("name", Tuple.Create(" name=\"", 1639), Tuple.Create("\"", 1683)
, Tuple.Create(Tuple.Create("", 1646), Tuple.Create("Aliases[", 1646), true)
, Tuple.Create(Tuple.Create("", 1655), Tuple.Create<System.Object, System.Int32>(counter, 1655), false)
, Tuple.Create(Tuple.Create("", 1664), Tuple.Create("].HttpPostName", 1664), true)
);
WriteAttribute("value", Tuple.Create(" value=\"", 1684), Tuple.Create("\"", 1737)
, Tuple.Create(Tuple.Create("", 1692), Tuple.Create<System.Object, System.Int32>(Model.Aliases[counter].HttpPostName, 1692), false)
);
WriteLiteral(" />\r\n    </div>\r\n\r\n    <div");

WriteAttribute("class", Tuple.Create(" class=\"", 1774), Tuple.Create("\"", 1808)
, Tuple.Create(Tuple.Create("", 1782), Tuple.Create("halfSpan", 1782), true)
, Tuple.Create(Tuple.Create(" ", 1790), Tuple.Create("tableCell", 1791), true)
);

WriteLiteral(">\r\n        <input");

WriteLiteral(" type=\"text\"");

WriteLiteral(" class=\"editBoxWidthFull js-alias-httpPostPassword\"");

WriteAttribute("name", Tuple.Create(" name=\"", 1884), Tuple.Create("\"", 1932)
, Tuple.Create(Tuple.Create("", 1891), Tuple.Create("Aliases[", 1891), true)
, Tuple.Create(Tuple.Create("", 1900), Tuple.Create<System.Object, System.Int32>(counter, 1900), false)
, Tuple.Create(Tuple.Create("", 1909), Tuple.Create("].HttpPostPassword", 1909), true)
);
WriteAttribute("value", Tuple.Create(" value=\"", 1933), Tuple.Create("\"", 1986)
, Tuple.Create(Tuple.Create("", 1941), Tuple.Create<System.Object, System.Int32>(Model.Aliases[counter].HttpPostPassword, 1941), false)
);
WriteLiteral(" />\r\n    </div>\r\n\r\n    <div");

WriteAttribute("class", Tuple.Create(" class=\"", 2023), Tuple.Create("\"", 2057)
, Tuple.Create(Tuple.Create("", 2031), Tuple.Create("halfSpan", 2031), true)
, Tuple.Create(Tuple.Create(" ", 2039), Tuple.Create("tableCell", 2040), true)
);

WriteLiteral(">\r\n        <input");

WriteLiteral(" type=\"text\"");

WriteLiteral(" class=\"editBoxWidthFull js-alias-httpPostDomain\"");

WriteAttribute("name", Tuple.Create(" name=\"", 2131), Tuple.Create("\"", 2175)
, Tuple.Create(Tuple.Create("", 2138), Tuple.Create("Aliases[", 2138), true)
, Tuple.Create(Tuple.Create("", 2147), Tuple.Create<System.Object, System.Int32>(counter, 2147), false)
, Tuple.Create(Tuple.Create("", 2156), Tuple.Create("].HttpPostDomain", 2156), true)
);
WriteAttribute("value", Tuple.Create(" value=\"", 2176), Tuple.Create("\"", 2229)
, Tuple.Create(Tuple.Create("", 2184), Tuple.Create<System.Object, System.Int32>(Model.Aliases[counter].HttpPostDomain, 2184), false)
);
WriteLiteral(" />\r\n    </div>\r\n\r\n    <div");

WriteAttribute("class", Tuple.Create(" class=\"", 2266), Tuple.Create("\"", 2321)
, Tuple.Create(Tuple.Create("", 2274), Tuple.Create("halfSpan", 2274), true)
, Tuple.Create(Tuple.Create(" ", 2282), Tuple.Create("tableCell", 2283), true)
, Tuple.Create(Tuple.Create(" ", 2291), Tuple.Create("delete", 2292), true)
, Tuple.Create(Tuple.Create(" ", 2298), Tuple.Create("alias", 2299), true)
, Tuple.Create(Tuple.Create(" ", 2304), Tuple.Create("js-btn-alias-delete", 2305), true)
);

WriteLiteral(">");

WriteLiteral("\r\n        <input");

WriteLiteral(" type=\"hidden\"");

WriteAttribute("name", Tuple.Create(" name=\"", 2381), Tuple.Create("\"", 2422)
, Tuple.Create(Tuple.Create("", 2388), Tuple.Create("Aliases[", 2388), true)
, Tuple.Create(Tuple.Create("", 2397), Tuple.Create<System.Object, System.Int32>(counter, 2397), false)
, Tuple.Create(Tuple.Create("", 2406), Tuple.Create("].Id", 2406), true)
);
WriteAttribute("value", Tuple.Create(" value=\"", 2423), Tuple.Create("\"", 2447)
, Tuple.Create(Tuple.Create("", 2431), Tuple.Create<System.Object, System.Int32>(Model.Aliases[counter].Id, 2431), false)
);
WriteLiteral(" />\r\n");

WriteLiteral("    </div>\r\n</fieldset>\r\n");


            
            #line 47 "..\..\Views\Queue\AliasList.cshtml"
    }

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("</div>\r\n");

        }
    }
}
#pragma warning restore 1591
