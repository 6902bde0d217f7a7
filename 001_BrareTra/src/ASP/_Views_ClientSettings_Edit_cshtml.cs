namespace ASP
{
    using System;
    using System.Collections.Generic;
    using System.Web.Mvc;
    using System.Web.Mvc.Html;
    using ViewHelper;

    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/ClientSettings/Edit.cshtml")]
    [System.CodeDom.Compiler.GeneratedCode("RazorGenerator", "2.0.0.0")]
    public partial class _Views_ClientSettings_Edit_cshtml : System.Web.Mvc.WebViewPage<BrareTra.RALNOTEC.Web.ViewModels.ClientSettings.ClientSettingsViewModel>
    {
        public _Views_ClientSettings_Edit_cshtml()
        {
        }

        public override void Execute()
        {

#line 7 "B:\GIT_WS\RALNOTEC_WEB_5_2\Views\ClientSettings\Edit.cshtml"
    
    ViewBag.Title = "Edit Client";
    

    #line default
    #line hidden
WriteLiteral("\r\n");

#line 12 "B:\GIT_WS\RALNOTEC_WEB_5_2\Views\ClientSettings\Edit.cshtml"
  
    Layout = "~/Views/Shared/_Layout_RALNOTEC.cshtml";

    #line default
    #line hidden
WriteLiteral("\r\n");

WriteLiteral("\r\n");

WriteLiteral("\r\n");

WriteLiteral("\r\n");

WriteLiteral("\r\n");

WriteLiteral("\r\n");

WriteLiteral("\r\n");

DefineSection("navLinks", () => {

WriteLiteral("\r\n\r\n");

#line 20 "B:\GIT_WS\RALNOTEC_WEB_5_2\Views\ClientSettings\Edit.cshtml"
Write(Html.Nav().ActionGroup(new { extraButtons = new Dictionary<string, string>{{"Delete Client","btn btn-danger dlg-confirm" }} ,showCancel = false }));

    #line default
    #line hidden
WriteLiteral("\r\n");

});

WriteLiteral("\r\n");

WriteLiteral("\r\n");

#line 22 "B:\GIT_WS\RALNOTEC_WEB_5_2\Views\ClientSettings\Edit.cshtml"
Html.BeginForm(null, null, FormMethod.Post, new { @class = "ajaxify-form" });

    #line default
    #line hidden
WriteLiteral("\r\n    <div class=\"modal-content\">\r\n        <div class=\"modal-header\">\r\n            " +
"<div class=\"page-logo\">\r\n                <div class=\"logo-default md_logo\">");

#line 26 "B:\GIT_WS\RALNOTEC_WEB_5_2\Views\ClientSettings\Edit.cshtml"
                                            Write(Html.Partial("~/Views/Shared/_Logo.cshtml"));

    #line default
    #line hidden
WriteLiteral(@"</div>
            </div>
            <h2 class=""modal-title"">Edit Client</h2>
        </div>
        <div class=""modal-body"">
            <div class=""row form-group"">
                <label class=""col-md-4 control-label with-padding"" for=""ClientName"">Name</label>
                <div class=""col-md-8"">
                    ");

#line 33 "B:\GIT_WS\RALNOTEC_WEB_5_2\Views\ClientSettings\Edit.cshtml"
               Write(Html.TextBoxFor(x => x.ClientName, GetHtmlAttributes()));

    #line default
    #line hidden
WriteLiteral("\r\n                </div>\r\n            </div>\r\n            <div class=\"row f" +
"orm-group\">\r\n                <label class=\"col-md-4 control-label with-paddi" +
"ng\" for=\"Clients\">Database Name</label>\r\n                <div class=\"col-md" +
"-8\">\r\n                   ");

#line 38 "B:\GIT_WS\RALNOTEC_WEB_5_2\Views\ClientSettings\Edit.cshtml"
               Write(Html.TextBoxFor(x => x.DatabaseName, GetHtmlAttributes()));

    #line default
    #line hidden
WriteLiteral("\r\n                </div>\r\n            </div>\r\n            <div class=\"row form-" +
"group\">\r\n                <label class=\"col-md-4 control-label with-padding" +
"\" for=\"Active\">Active</label>\r\n                <div class=\"col-md-8\">\r\n     " +
"               ");

#line 44 "B:\GIT_WS\RALNOTEC_WEB_5_2\Views\ClientSettings\Edit.cshtml"
               Write(Html.CheckBoxFor(x => x.IsActive, GetHtmlAttributes()));

    #line default
    #line hidden
WriteLiteral(@"
                </div>
            </div>

            <div class=""row form-group"">
                <label class=""col-md-4 control-label with-padding"" for=""PapiClientId"">Client Id</label>

                <div class=""col-md-8"">

                    ");

#line 52 "B:\GIT_WS\RALNOTEC_WEB_5_2\Views\ClientSettings\Edit.cshtml"
               Write(Html.TextBoxFor(x => x.PapiClientId, GetHtmlAttributes(true, new { type = "number" })));

    #line default
    #line hidden
WriteLiteral("\r\n\r\n                </div>\r\n\r\n            </div>\r\n            <h4>License\r\n   " +
"             ");

#line 57 "B:\GIT_WS\RALNOTEC_WEB_5_2\Views\ClientSettings\Edit.cshtml"
           Write(Html.ActionLink("Manage","Index","License",new {clientId= Model.Id ,isOwinId=true },new { @class="btn red-sunglo btn-sm" } ));

    #line default
    #line hidden
WriteLiteral("\r\n            </h4>\r\n        </div>\r\n        <div class=\"modal-footer\">\r\n        " +
"    <button type=\"button\" data-dismiss=\"modal\" class=\"btn btn-default\">Cancel" +
"</button>\r\n            <button type=\"submit\" class=\"btn btn-primary\">Save</" +
"button>\r\n        </div>\r\n    </div>\r\n");

#line 63 "B:\GIT_WS\RALNOTEC_WEB_5_2\Views\ClientSettings\Edit.cshtml"
Html.EndForm();

    #line default
    #line hidden
    
        }
    }
}
