#pragma warning disable 1591

#line 1 "..\..\..\Views\UserProfile\Index.cshtml"
using System;

#line default
#line hidden
#line 2 "..\..\..\Views\UserProfile\Index.cshtml"

#line default
#line hidden
#line 3 "..\..\..\Views\UserProfile\Index.cshtml"

#line default
#line hidden
#line 4 "..\..\..\Views\UserProfile\Index.cshtml"

#line default
#line hidden
#line 5 "..\..\..\Views\UserProfile\Index.cshtml"
using System.Web;

#line default
#line hidden
#line 6 "..\..\..\Views\UserProfile\Index.cshtml"
using System.Web.Helpers;

#line default
#line hidden
#line 7 "..\..\..\Views\UserProfile\Index.cshtml"
using System.Web.Mvc;

#line default
#line hidden
#line 8 "..\..\..\Views\UserProfile\Index.cshtml"
using System.Web.Mvc.Ajax;

#line default
#line hidden
#line 9 "..\..\..\Views\UserProfile\Index.cshtml"
using System.Web.Mvc.Html;

#line default
#line hidden
#line 10 "..\..\..\Views\UserProfile\Index.cshtml"
using System.Web.Optimization;

#line default
#line hidden
#line 11 "..\..\..\Views\UserProfile\Index.cshtml"
using System.Web.Routing;

#line default
#line hidden
#line 1 "..\..\..\Views\UserProfile\Index.cshtml"
using BrareTra.RALNOTEC.Web.ViewModels.UserProfile;

#line default
#line hidden
#line 2 "..\..\..\Views\UserProfile\Index.cshtml"
using BrareTra.RALNOTEC.Web.Extensions;

#line default
#line hidden

#line 3 "..\..\..\Views\UserProfile\Index.cshtml"
using Newtonsoft.Json;

#line default
#line hidden
#line 4 "..\..\..\Views\UserProfile\Index.cshtml"
using BrareTraExport;

#line default
#line hidden
#line 5 "..\..\..\Views\UserProfile\Index.cshtml"
using WFramework;

#line default
#line hidden

#line 5 "..\..\..\Views\UserProfile\Index.cshtml"
using WFramework; 

#line default
#line hidden

#line 5 "..\..\..\Views\UserProfile\Index.cshtml"
using WFramework; 

#line default
#line hidden
#line 6 "..\..\..\Views\UserProfile\Index.cshtml"

#line default
#line hidden

#line 6 "..\..\..\Views\UserProfile\Index.cshtml"

#line default
#line hidden

#line 6 "..\..\..\Views\UserProfile\Index.cshtml"

#line default
#line hidden
#line 7 "..\..\..\Views\UserProfile\Index.cshtml"
using System;

#line default
#line hidden

#line 8 "..\..\..\Views\UserProfile\Index.cshtml"

#line default
#line hidden

#line 9 "..\..\..\Views\UserProfile\Index.cshtml"

#line default
#line hidden

#line 10 "..\..\..\Views\UserProfile\Index.cshtml"

#line default
#line hidden

#line 11 "..\..\..\Views\UserProfile\Index.cshtml"

#line default
#line hidden

#line 12 "..\..\..\Views\UserProfile\Index.cshtml"

#line default
#line hidden

#line 13 "..\..\..\Views\UserProfile\Index.cshtml"

#line default
#line hidden

#line 14 "..\..\..\Views\UserProfile\Index.cshtml"

#line default
#line hidden

#line 15 "..\..\..\Views\UserProfile\Index.cshtml"
using System.Web;

#line default
#line hidden

#line 16 "..\..\..\Views\UserProfile\Index.cshtml"
using System.Web.SessionState;

#line default
#line hidden

#line 17 "..\..\..\Views\UserProfile\Index.cshtml"
using System.Web.UI;

#line default
#line hidden

#line 18 "..\..\..\Views\UserProfile\Index.cshtml"
using System.Web.UI.HtmlControls;

#line default
#line hidden

#line 19 "..\..\..\Views\UserProfile\Index.cshtml"
using System.Web.UI.WebControls;

#line default
#line hidden

#line 20 "..\..\..\Views\UserProfile\Index.cshtml"
using System.Web.UI.WebControls.WebParts;

#line default
#line hidden

#line 21 "..\..\..\Views\UserProfile\Index.cshtml"

#line default
#line hidden

#line 22 "..\..\..\Views\UserProfile\Index.cshtml"

#line default
#line hidden

using RazorGenerator.Mvc;

namespace ASP
{
    using System;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/UserProfile/Index.cshtml")]
    public class _Views_UserProfile_Index_cshtml : System.Web.Mvc.WebViewPage<BrareTra.RALNOTEC.Web.ViewModels.UserProfile.IndexViewModel>
    {
        static _Views_UserProfile_Index_cshtml()
        {
        }
        public _Views_UserProfile_Index_cshtml()
        {
        }
        public override void Execute()
        {
            
            #line 1 "..\..\..\Views\UserProfile\Index.cshtml"
  

    var userTranslations = Json.Encode(Model.Translations);

            
            #line default
            #line hidden
WriteLiteral("\r\n");



WriteLiteral("\r\n");




WriteLiteral("<input");

WriteLiteral(" id=\"hdnUserTranslations\"");

WriteLiteral(" type=\"hidden\"");

WriteLiteral(" value=\"");

            
            #line 23 "..\..\..\Views\UserProfile\Index.cshtml"
                    Write(userTranslations);

            
            #line default
            #line hidden
WriteLiteral("\"/>\r\n");

WriteLiteral("<input");

WriteLiteral(" id=\"hdnFrameworkAvailable\"");

WriteLiteral(" type=\"hidden\"");

WriteLiteral(" value=\"");

            
            #line 24 "..\..\..\Views\UserProfile\Index.cshtml"
                      Write(PAExportFilter.Admin.Security.Encryption.PA7Framework.PA7Functions.IsStarted());

            
            #line default
            #line hidden
WriteLiteral("\"/>\r\n\r\n");


            
            #line 25 "..\..\..\Views\UserProfile\Index.cshtml"
   Html.RenderPartial(MVC.UserProfile.Views.Partial.Menu, Model.Menu);

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

WriteLiteral("<section");

WriteLiteral(" class=\"pa-pwis-usr pa-fake-hide\"");

WriteLiteral(">\r\n");


WriteLiteral("    ");

            
            #line 28 "..\..\..\Views\UserProfile\Index.cshtml"
Write(Html.EditorForModel());

            
            #line default
            #line hidden
WriteLiteral("\r\n    ");

WriteLiteral("<footer");

WriteLiteral(" class=\"pa-upw-footer\"");

WriteLiteral(">\r\n");

WriteLiteral("        ");

            
            #line 30 "..\..\..\Views\UserProfile\Index.cshtml"
   Write(Html.ValidationMessageFor(m => m.GeneralErrors));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("        ");

WriteLiteral("<button");

WriteLiteral(" class=\"pa-upw-item\"");

WriteLiteral(" onclick=\"PAController.Request({verb:\'POST\', owner:$(\'#frmUserProfile\'), onafter:" +
" PA._UserProfile.NotifyResult});\"");

WriteLiteral(">");

            
            #line 31 "..\..\..\Views\UserProfile\Index.cshtml"
                                                                                                                                                                                                         Write(Model.Menu.resCmdOKText);

            
            #line default
            #line hidden
WriteLiteral("</button>\r\n");

WriteLiteral("        ");

WriteLiteral("<select");

WriteLiteral(" class=\"pa-upw-user\"");

WriteLiteral(" onchange=\"PAOps.UserProfile.UpdateByUserList(this);\"");

WriteLiteral(" ></select>\r\n");

WriteLiteral("        ");

WriteLiteral("<button");

WriteLiteral(" class=\"pa-upw-item\"");

WriteLiteral(" onclick=\"PAOps.UserProfile.UpdateForNewUser('usr'); return false;\"");

WriteLiteral("></button>\r\n");

WriteLiteral("        ");

WriteLiteral("<p");

WriteLiteral(" class=\"pa-upw-usr-lbl pa-upw-item\"");

WriteLiteral(">");

            
            #line 33 "..\..\..\Views\UserProfile\Index.cshtml"
                                                               Write(Model.Menu.resInfoLabel);

            
            #line default
            #line hidden
WriteLiteral("</p>\r\n    </footer>\r\n</section>\r\n");

        }
    }
}
#pragma warning restore 1591
