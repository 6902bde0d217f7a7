#pragma warning disable 1591

namespace ASP {
    using System;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using BrareTra.RALNOTEC.Web.ViewModels.NetworkSettings;
    using BrareTra.Web.Infrastructure;
    
    
    /// <summary>
    ///  The page containing the editor for Network Settings.
    ///  Uses the NetworkSettingsViewModel as its top level model.
    ///  Renders partial content pages for the different setting editors like LDAP and SMTP.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/NetworkSettings/Edit.cshtml")]
    public class _Views_NetworkSettings_Edit_cshtml : System.Web.Mvc.WebViewPage<BrareTra.RALNOTEC.Web.ViewModels.NetworkSettings.NetworkSettingsViewModel> {
        
        static _Views_NetworkSettings_Edit_cshtml() {
        }
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public _Views_NetworkSettings_Edit_cshtml() {
        }
        
        public override void Execute() {
WriteLiteral("\r\n");





WriteLiteral("\r\n");



WriteLiteral("\r\n");





WriteLiteral("\r\n");

  
 ;



WriteLiteral("\r\n");



DefineSection("Styles", () => {

WriteLiteral(@"<style>
    /*we replace the default drop arrows for panel groups with our own change icons*/
    .panel-heading h4 .expanded {
        display: none;
    }

    .panel-heading h4 a.collapsed .expanded {
        display: inline-block;
    }

    .panel-heading h4 .minimized {
        display: inline-block;
    }

    .panel-heading h4 a.collapsed .minimized {
        display: none;
    }

    .panel-body {
        background-color: #F2F2F2;
    }
</style>
");
});

WriteLiteral("\r\n");


 var settingsHeader = new BrareTra.RALNOTEC.Web.ViewModels.NetworkSettings.NavigationHeaders("Network Settings", this.Url.Action("Index"));

WriteLiteral("\r\n\r\n");


 if (Model.ShowConnectionTestResults)
    {
        settingsHeader.Links.Add(new HeaderButton("Connection Test Results", Url.Action("TestConnection")));
    }
    if (License.IsNetworkAuditor)
    {
        settingsHeader.Links.Add(new HeaderButton("Apply Changes", "#", HeaderButtonType.Save));
    }

WriteLiteral("\r\n");


Write(Html.Partial("~/Views/Shared/Header.cshtml", settingsHeader));

WriteLiteral("\r\n");



WriteLiteral("\r\n<form id=\"networkSettingsForm\" action=\"");


       Write(Url.Action("Edit", "NetworkSettings"));

WriteLiteral("\" method=\"post\">\r\n    <input type=\"hidden\" name=\"Id\"");

WriteLiteral(" id=\"Id\"");

WriteLiteral(" value=\"");

                                  Write(Model.Id);

WriteLiteral("\" />\r\n    <div id=\"leftcontent\" class=\"leftcontent\">\r\n        ");

WriteLiteral("\r\n        <div class=\"panel-group\"");

WriteLiteral(" id=\"accordion\">\r\n            <div class=\"panel panel-custom\">\r\n                <div");

WriteLiteral(" class=\"panel-heading panel-custom-heading\">\r\n                    <h4 class=\"panel-t" +
"itle\">\r\n                        <a");

WriteLiteral(" class=\"headerbtn collapsed\"");

WriteLiteral(" href=\"#generalCollapse\"");

WriteLiteral(@" data-toggle=""collapse"" data-parent=""#accordion"">
                            <span class=""expanded"">Hide </span>
                            <span class=""minimized"">Change </span>
                            General Settings
                        </a>
                    </h4>
                </div>
                <div");

WriteLiteral(" id=\"generalCollapse\"");

WriteLiteral(@" class=""panel-collapse collapse"">
                    <div class=""panel-body padding-15"">
                        <div class=""row margin-bottom-15"">
                            <div class=""col-md-4"">
                                <div class=""form-group"">
                                    <label");

WriteLiteral(" class=\"translate\"");

WriteLiteral(" for=\"ServerName\"");

WriteLiteral(">Server Name</label>\r\n                                    <div");

WriteLiteral(" class=\"help-block\"");

WriteLiteral(">The server name or IP address of the BrareTra 7 server on the network.</div>" +
"\r\n                                    <div>");

Write(Html.TextBoxFor(s => s.ServerName, new {@class = "form-control"}));

WriteLiteral(@"</div>
                                </div>
                            </div>
                            <div class=""col-md-4"">
                                <div class=""form-group"">
                                    <label");

WriteLiteral(" class=\"translate\"");

WriteLiteral(" for=\"ServerPort\"");

WriteLiteral(">Port</label>\r\n                                    <div");

WriteLiteral(" class=\"help-block\"");

WriteLiteral(">The port number that BrareTra 7 is listening on.</div>\r\n                        " +
"            <div>");

Write(Html.TextBoxFor(s => s.ServerPort, new {@class = "form-control"}));

WriteLiteral(@"</div>
                                </div>
                            </div>
                        </div>

                        <div");

WriteLiteral(" class=\"row margin-bottom-15\"");

WriteLiteral(@">
                            <div class=""col-md-6"">
                                <div class=""form-group"">
                                    <label");

WriteLiteral(" class=\"translate\"");

WriteLiteral(" for=\"DomainName\"");

WriteLiteral(">Domain</label>\r\n                                    <div");

WriteLiteral(" class=\"help-block\"");

WriteLiteral(">The domain name used to login to the BrareTra 7 server. This is the domain nam" +
"e where your users are located.</div>\r\n                                    <div>");

Write(Html.TextBoxFor(s => s.DomainName, new {@class = "form-control"}));

WriteLiteral("</div>\r\n                                </div>\r\n                            </div>\r\n " +
"                       </div>\r\n\r\n                        <div");

WriteLiteral(" class=\"row margin-bottom-15\"");

WriteLiteral(@">
                            <div class=""col-md-3"">
                                <div class=""form-group"">
                                    <label");

WriteLiteral(" class=\"translate\"");

WriteLiteral(" for=\"Username\"");

WriteLiteral(">Username</label>\r\n                                    <div>");

Write(Html.TextBoxFor(s => s.Username, new {@class = "form-control"}));

WriteLiteral("</div>\r\n                                </div>\r\n                            </div>\r\n  " +
"                          <div");

WriteLiteral(" class=\"col-md-3\"");

WriteLiteral(">\r\n                                <div");

WriteLiteral(" class=\"form-group\"");

WriteLiteral(">\r\n                                    <label");

WriteLiteral(" class=\"translate\"");

WriteLiteral(" for=\"Password\"");

WriteLiteral(">Password</label>\r\n                                    <div>");

Write(Html.PasswordFor(s => s.Password, new {@class = "form-control"}));

WriteLiteral(@"</div>
                                </div>
                            </div>
                        </div>
                    </div>
                </div>
            </div>

            <div class=""panel panel-custom margin-bottom-0 margin-top-15"">
                <div");

WriteLiteral(" class=\"panel-heading panel-custom-heading\"");

WriteLiteral(@">
                    <h4 class=""panel-title"">
                        <a class=""headerbtn collapsed"" href=""#generalCollapse2"" data-toggle=""collapse"" data-parent=""#accordion"">
                            <span class=""expanded"">Hide </span>
                            <span class=""minimized"">Change </span>
                            LDAP Settings
                        </a>
                    </h4>
                </div>
                <div id=""generalCollapse2"" class=""panel-collapse collapse"">
                    <div class=""panel-body padding-15"">

");

WriteLiteral("                        ");

Write(Html.Partial("~/Views/NetworkSettings/EditLdapSettings.cshtml"));

WriteLiteral(@"

                        <div class=""panel-group margin-15"" id=""ldapcredentials"">
                            <div class=""panel panel-custom margin-bottom-0"">
                                <div class=""panel-heading panel-custom-heading"">
                                    <h4 class=""panel-title"">
                                        <a class=""headerbtn collapsed"" href=""#ldapcredentialscollapse"" data-toggle=""collapse"" data-parent=""#ldapcredentials"">
                                            <span class=""expanded"">Hide </span>
                                            <span class=""minimized"">Change </span>
                                            BrareTra 7 Service Account
                                        </a>
                                    </h4>
                                </div>
                                <div id=""ldapcredentialscollapse"" class=""panel-collapse collapse"">
                                    <div class=""panel-body padding-15"">
");

WriteLiteral("                                        ");

Write(Html.Partial("~/Views/NetworkSettings/EditLdapCredentials.cshtml"));

WriteLiteral("\r\n                                    </div>\r\n                                </div" +
">\r\n                            </div>\r\n                        </div>\r\n\r\n                 " +
"   </div>\r\n                </div>\r\n            </div>\r\n\r\n            <div class=\"panel" +
" panel-custom\">\r\n                <div");

WriteLiteral(" class=\"panel-heading panel-custom-heading\"");

WriteLiteral(@">
                    <h4 class=""panel-title"">
                        <a class=""headerbtn collapsed"" href=""#headerCollapse3"" data-toggle=""collapse"" data-parent=""#accordion"">
                            <span class=""expanded"">Hide </span>
                            <span class=""minimized"">Change </span>
                            SMTP Settings
                        </a>
                    </h4>
                </div>
                <div id=""headerCollapse3"" class=""panel-collapse collapse"">
                    <div class=""panel-body padding-15"">

");

WriteLiteral("                        ");

Write(Html.Partial("~/Views/NetworkSettings/EditSmtpSettings.cshtml"));

WriteLiteral("\r\n                    </div>\r\n                </div>\r\n            </div>\r\n\r\n");

WriteLiteral("\r\n");

WriteLiteral(@"
            <div class=""panel panel-custom margin-bottom-0"">
                <div");

WriteLiteral(" class=\"panel-heading panel-custom-heading\"");

WriteLiteral(@">
                    <h4 class=""panel-title"">
                        <a class=""headerbtn"" href=""#Authentication"" data-toggle=""collapse"" data-parent=""#accordion"">Authentication License</a>
                    </h4>
                </div>
                <div id=""Authentication"" class=""panel-collapse collapse"">
                    <div class=""panel-body padding-15"">

");

WriteLiteral("                        <div");

WriteLiteral(" class=\"row\"");

WriteLiteral(@">
                            <div class=""col-md-6"">
                                <div class=""form-group"">
                                    <label");

WriteLiteral(" class=\"translate\"");

WriteLiteral(" for=\"Authentication\"");

WriteLiteral(">Show Network Authentication Options</label>\r\n                                    " +
"<div");

WriteLiteral(" class=\"help-block\"");

WriteLiteral(">Allows the administrator the ability to enable / disable the authentication optio" +
"ns.</div>\r\n                                    <div>\r\n                                  " +
"      ");

Write(Html.CheckBoxFor(i => i.PAAuthenticationOptions, new { @class = "checkbox inblock" }));

WriteLiteral("\r\n                                        <span");

WriteLiteral(" class=\"translate font-size-md\"");

WriteLiteral(">Auto Detect (Single Sign On)</span>\r\n");

WriteLiteral("                                        ");

Write(Html.CheckBoxFor(i => i.PAAuthenticationOptions, new { @class = "checkbox inblock" }));

WriteLiteral("\r\n                                        <span");

WriteLiteral(" class=\"translate font-size-md\"");

WriteLiteral(">Login to Device (Device card authentication)</span>\r\n                           " +
"             <br />\r\n");

WriteLiteral("                                        ");

Write(Html.CheckBoxFor(i => i.PAAuthenticationOptions, new { @class = "checkbox inblock" }));

WriteLiteral("\r\n                                        <span");

WriteLiteral(" class=\"translate font-size-md\"");

WriteLiteral(">Login to Device (Card Number text field)</span>\r\n                               " +
"         <br />\r\n");

WriteLiteral("                                        ");

Write(Html.CheckBoxFor(i => i.PAAuthenticationOptions, new { @class = "checkbox inblock" }));

WriteLiteral("\r\n                                        <span");

WriteLiteral(" class=\"translate font-size-md\"");

WriteLiteral(">Login to Device (ID and PIN Code - Sharp only)</span>\r\n                        " +
"               <br />\r\n");

WriteLiteral("                                        ");

Write(Html.CheckBoxFor(i => i.PAAuthenticationOptions, new { @class = "checkbox inblock" }));

WriteLiteral("\r\n                                        <span");

WriteLiteral(" class=\"translate font-size-md\"");

WriteLiteral(">Login to Device (Card number and PIN code - T4 Proxy only)</span>\r\n               " +
"                         <br />\r\n");

WriteLiteral("                                        ");

Write(Html.CheckBoxFor(i => i.PAAuthenticationOptions, new { @class = "checkbox inblock" }));

WriteLiteral("\r\n                                        <span");

WriteLiteral(" class=\"translate font-size-md\"");

WriteLiteral(">Login Button</span>\r\n");

WriteLiteral("                                        ");

Write(Html.CheckBoxFor(i => i.PAAuthenticationOptions, new { @class = "checkbox inblock" }));

WriteLiteral("\r\n                                        <span");

WriteLiteral(" class=\"translate font-size-md\"");

WriteLiteral(">Login to Device (swipe card)</span>\r\n                                    </div" +
">\r\n                                </div>\r\n                            </div>\r\n       " +
"                 </div>\r\n\r\n                    </div>\r\n                </div>\r\n        " +
"    </div>\r\n\r\n            <div class=\"panel panel-custom margin-bottom-0\">\r\n               " +
" <div");

WriteLiteral(" class=\"panel-heading panel-custom-heading\"");

WriteLiteral(@">
                    <h4 class=""panel-title"">
                        <a class=""headerbtn"" href=""#rfiddetection"" data-toggle=""collapse"" data-parent=""#accordion"">RFID Card Detection</a>
                    </h4>
                </div>
                <div id=""rfiddetection"" class=""panel-collapse collapse"">
                    <div class=""panel-body padding-15"">

");

WriteLiteral("                        ");

Write(Html.Partial("~/Views/NetworkSettings/EditRfidDetection.cshtml"));

WriteLiteral("\r\n                    </div>\r\n                </div>\r\n            </div>\r\n\r\n  " +
"  </div>\r\n</form>\r\n");

        }
    }
}
#pragma warning restore 1591
