namespace ASP
{
    using System.Web.Mvc;
    using System.Web.Mvc.Html;
    using ViewHelper;

    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/ClientSettings/BatchSettings.cshtml")]
    [System.CodeDom.Compiler.GeneratedCode("RazorGenerator", "2.0.0.0")]
    public partial class _Views_ClientSettings_BatchSettings_cshtml : System.Web.Mvc.WebViewPage<BrareTra.RALNOTEC.Web.ViewModels.ClientSettings.ClientSettingsViewModel>
    {
        public _Views_ClientSettings_BatchSettings_cshtml()
        {
        }

        public override void Execute()
        {

#line 7 "B:\GIT_WS\RALNOTEC_WEB_5_2\Views\ClientSettings\BatchSettings.cshtml"
    
    Layout = null;

    #line default
    #line hidden
WriteLiteral("\r\n\r\n");

WriteLiteral("<!DOCTYPE html>\r\n<html>\r\n<head>\r\n    <meta name=\"viewport\" content" +
"=\"width=device-width\" />\r\n    <title>Add Client</title>\r\n\r\n</head>\r\n<body class" +
"=\"page-sidebar page-content-white page-sidebar-closed-hide-logo\">\r\n\r\n\r\n    <d" +
"iv class=\"portlet light portlet-fit portlet-form bordered\">\r\n        <div cla" +
"ss=\"portlet-title\">\r\n            <div class=\"caption\">\r\n                <i clas" +
"s=\"icon-social-dribbble font-red-sunglo\"></i>\r\n                <span class=\"cap" +
"tion-subject font-red-sunglo sbold uppercase\">Client Details</span>\r\n         " +
"       </div>\r\n        </div>\r\n        <div class=\"portlet-body\" id=\"client-s" +
"ettings\">\r\n            ");

#line 29 "B:\GIT_WS\RALNOTEC_WEB_5_2\Views\ClientSettings\BatchSettings.cshtml"
       Html.BeginForm(null, null, FormMethod.Post, new { @class = "ajaxify-form" });

    #line default
    #line hidden
WriteLiteral(@"
            <div class=""row form-group"">
                <label class=""col-md-2 control-label with-padding"" for=""ClientName"">Name</label>
                <div class=""col-md-10"">
                    ");

#line 33 "B:\GIT_WS\RALNOTEC_WEB_5_2\Views\ClientSettings\BatchSettings.cshtml"
               Write(Html.TextBoxFor(x => x.ClientName, GetHtmlAttributes()));

    #line default
    #line hidden
WriteLiteral(@"
                </div>
            </div>
            <div class=""row form-group"">
                <label class=""col-md-2 control-label with-padding"" for=""ClientDatabaseName"">Database Name</label>
                <div class=""col-md-10"">
                    ");

#line 38 "B:\GIT_WS\RALNOTEC_WEB_5_2\Views\ClientSettings\BatchSettings.cshtml"
               Write(Html.TextBoxFor(x => x.DatabaseName, GetHtmlAttributes()));

    #line default
    #line hidden
WriteLiteral(@"
                </div>
            </div>

            <div class=""row form-group"">
                <label class=""col-md-2 control-label with-padding"" for=""PapiClientId"">Client Id</label>

                <div class=""col-md-10"">

                    ");

#line 46 "B:\GIT_WS\RALNOTEC_WEB_5_2\Views\ClientSettings\BatchSettings.cshtml"
               Write(Html.TextBoxFor(x => x.PapiClientId, GetHtmlAttributes(true, new { type = "number" })));

    #line default
    #line hidden
WriteLiteral(@"

                </div>

            </div>

            <div class=""row form-group"">
                <label class=""col-md-2 control-label with-padding"" for=""IsActive"">Enabled</label>
                <div class=""col-md-10 " +
"with-padding\">\r\n                    ");

#line 55 "B:\GIT_WS\RALNOTEC_WEB_5_2\Views\ClientSettings\BatchSettings.cshtml"
               Write(Html.CheckBoxFor(x => x.IsActive));

    #line default
    #line hidden
WriteLiteral("\r\n                </div>\r\n                \r\n                \r\n                " +
"\r\n                ");

#line 58 "B:\GIT_WS\RALNOTEC_WEB_5_2\Views\ClientSettings\BatchSettings.cshtml"
           Write(Html.Partial("_BatchClients"));

    #line default
    #line hidden
WriteLiteral("\r\n                <button type=\"submit\" class=\"btn btn-primary\">Save" +
"</button>\r\n            </div>\r\n        </div>\r\n");

#line 61 "B:\GIT_WS\RALNOTEC_WEB_5_2\Views\ClientSettings\BatchSettings.cshtml"
        Html.EndForm();

    #line default
    #line hidden
WriteLiteral("    </div>\r\n\r\n</body>\r\n</html>");

        }
    }
}
