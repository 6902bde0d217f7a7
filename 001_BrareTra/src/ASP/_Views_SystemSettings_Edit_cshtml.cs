namespace ASP
{
    using System.Web.Mvc;
    using System.Web.Mvc.Html;
    using ViewHelper;

    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/SystemSettings/Edit.cshtml")]
    [System.CodeDom.Compiler.GeneratedCode("RazorGenerator", "2.0.0.0")]
    public partial class _Views_SystemSettings_Edit_cshtml : System.Web.Mvc.WebViewPage<BrareTra.RALNOTEC.Web.ViewModels.SystemSettings.SystemSettingsViewModel>
    {
        public _Views_SystemSettings_Edit_cshtml()
        {
        }

        public override void Execute()
        {

#line 1 "B:\GIT_WS\RALNOTEC_WEB_5_2\Views\SystemSettings\Edit.cshtml"
  
    ViewBag.Title = "Edit";

    #line default
    #line hidden
WriteLiteral("\r\n");

WriteLiteral("\r\n");

WriteLiteral("\r\n");

WriteLiteral("\r\n");

WriteLiteral("\r\n");

WriteLiteral("\r\n");

WriteLiteral("\r\n");

WriteLiteral("\r\n");

WriteLiteral("\r\n");

#line 13 "B:\GIT_WS\RALNOTEC_WEB_5_2\Views\SystemSettings\Edit.cshtml"
  
    Layout = "~/Views/Shared/_Layout_RALNOTEC.cshtml";

    #line default
    #line hidden
WriteLiteral("\r\n");

DefineSection("navLinks", () => {

WriteLiteral("\r\n\r\n");

#line 17 "B:\GIT_WS\RALNOTEC_WEB_5_2\Views\SystemSettings\Edit.cshtml"
Write(Html.Nav().ActionGroup());

    #line default
    #line hidden
WriteLiteral("\r\n");

});

WriteLiteral("\r\n");

WriteLiteral("\r\n");

#line 19 "B:\GIT_WS\RALNOTEC_WEB_5_2\Views\SystemSettings\Edit.cshtml"
Html.BeginForm(null, null, FormMethod.Post, new { @class = "ajaxify-form" });

    #line default
    #line hidden
WriteLiteral("\r\n    <div class=\"modal-content\">\r\n        <div class=\"modal-header\">\r\n            " +
"<div class=\"page-logo\">\r\n                <div class=\"logo-default md_logo\">");

#line 23 "B:\GIT_WS\RALNOTEC_WEB_5_2\Views\SystemSettings\Edit.cshtml"
                                            Write(Html.Partial("~/Views/Shared/_Logo.cshtml"));

    #line default
    #line hidden
WriteLiteral(@"</div>
            </div>
            <h2 class=""modal-title"">Edit System Settings</h2>
        </div>
        <div class=""modal-body"">
            <div class=""row form-group"">
                <label class=""col-md-4 control-label with-padding"" for=""SystemID"">System ID</label>
                <div class=""col-md-8"">
                    ");

#line 30 "B:\GIT_WS\RALNOTEC_WEB_5_2\Views\SystemSettings\Edit.cshtml"
               Write(Html.TextBoxFor(x => x.SystemID, GetHtmlAttributes(true, new { size = "10" })));

    #line default
    #line hidden
WriteLiteral("\r\n                </div>\r\n            </div>\r\n            <div class=\"row f" +
"orm-group\">\r\n                <label class=\"col-md-4 control-label with-paddi" +
"ng\" for=\"Clients\">Database Server</label>\r\n                <div class=\"col-md" +
"-8\">\r\n                   ");

#line 35 "B:\GIT_WS\RALNOTEC_WEB_5_2\Views\SystemSettings\Edit.cshtml"
               Write(Html.TextBoxFor(x => x.DatabaseServer, GetHtmlAttributes()));

    #line default
    #line hidden
WriteLiteral("\r\n<div>\r\n</div>\r\n            </div>\r\n            <div class=\"row form-gr" +
"oup\">\r\n                <label class=\"col-md-4 control-label with-padding\" fo" +
"r=\"Clients\">Database Name</label>\r\n                <div class=\"col-md-8\">\r\n " +
"                   ");

#line 41 "B:\GIT_WS\RALNOTEC_WEB_5_2\Views\SystemSettings\Edit.cshtml"
               Write(Html.TextBoxFor(x => x.DatabaseName, GetHtmlAttributes()));

    #line default
    #line hidden
WriteLiteral("\r\n<div>\r\n</div>\r\n            </div>\r\n            <div class=\"row form-gr" +
"oup\">\r\n                <label class=\"col-md-4 control-label with-padding\" fo" +
"r=\"Clients\">Database User Name</label>\r\n                <div class=\"col-md-" +
"8\">\r\n                \r\n" );

#line 48 "B:\GIT_WS\RALNOTEC_WEB_5_2\Views\SystemSettings\Edit.cshtml"
                    
                    
#line default
#line hidden
#line 50 "B:\GIT_WS\RALNOTEC_WEB_5_2\Views\SystemSettings\Edit.cshtml"
               Write(Html.TextBoxFor(x => x.DatabaseUser, GetHtmlAttributes()));

    #line default
    #line hidden
WriteLiteral("\r\n<div>\r\n</div>\r\n                \r\n");

#line 52 "B:\GIT_WS\RALNOTEC_WEB_5_2\Views\SystemSettings\Edit.cshtml"
                 
                    
                

    #line default
    #line hidden
WriteLiteral("                </div>\r\n            </div>\r\n\r\n\r\n            <div class=\"row fo" +
"rm-group\">\r\n                <label class=\"col-md-4 control-label with-paddi" +
"ng\" for=\"Active\">Enabled</label>\r\n                <div class=\"col-md-8\">\r\n " +
"                   ");

#line 58 "B:\GIT_WS\RALNOTEC_WEB_5_2\Views\SystemSettings\Edit.cshtml"
               Write(Html.CheckBoxFor(x => x.IsEnabled, GetHtmlAttributes()));

    #line default
    #line hidden
WriteLiteral("\r\n                </div>\r\n            </div>\r\n        </div>\r\n        <div clas" +
"s=\"modal-footer\">\r\n            <button type=\"button\" data-dismiss=\"modal\" cla" +
"ss=\"btn btn-default\">Cancel</button>\r\n            <button type=\"submit\" class" +
"=\"btn btn-primary\">Save</button>\r\n        </div>\r\n    </div>\r\n");

#line 65 "B:\GIT_WS\RALNOTEC_WEB_5_2\Views\SystemSettings\Edit.cshtml"
Html.EndForm();

    #line default
    #line hidden
    
        }
    }
}
