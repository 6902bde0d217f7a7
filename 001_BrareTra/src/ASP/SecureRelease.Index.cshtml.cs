#pragma warning disable 1591

namespace ASP
{
    using BrareTra.RALNOTEC.Data.Models.V2;
    using BrareTra.RALNOTEC.ExtMethods;
    using BrareTra.RALNOTEC.Web.Extensions;
#if VIEW_IMPORTS_OTHER_VERSION
    using BrareTra.RALNOTEC.Web.Models.BaseViewModels.Base;
#endif
#if VIEW_IMPORTS_OTHER_VERSION
    using BrareTra.RALNOTEC.Web.Models.BaseViewModels.Helpers;
#endif
#if VIEW_IMPORTS_OTHER_VERSION
    using BrareTra.RALNOTEC.Web.Models.BaseViewModels.Partial;
#endif
#if VIEW_IMPORTS_OTHER_VERSION
    using BrareTra.RALNOTEC.Web.Models.BaseViewModels.Partial.Controlsr5;
#endif
#if VIEW_IMPORTS_OTHER_VERSION
    using BrareTra.RALNOTEC.Web.Models.BaseViewModels.Widgets;
#endif
#if VIEW_IMPORTS_OTHER_VERSION
    using BrareTra.RALNOTEC.Web.Models.Tenant;
#endif
#if VIEW_IMPORTS_OTHER_VERSION
    using BrareTra.RALNOTEC.Web.Models.User;
#endif
    using BrareTra.RALNOTEC.Web.Permissions;
    using BrareTra.RALNOTEC.Web.Resources;
    using BrareTra.RALNOTEC.Web.Resources.Pages;
    using BrareTra.RALNOTEC.Web.SwaggerConfig;
    using BrareTra.RALNOTEC.Web.ViewModels.Common;
    using BrareTra.RALNOTEC.Web.ViewModels.OAuthClient;
    using BrareTra.RALNOTEC.Web.ViewModels.Partial;
    using BrareTra.RALNOTEC.Web.ViewModels.Partial.External.Resource_Normalization;
    using BrareTra.RALNOTEC.Web.ViewModels.Partial.Global;
    using BrareTra.RALNOTEC.Web.ViewModels.SecureRelease;
    using BrareTra.RALNOTEC.Web.ViewModels.UserProfile;
    using BrareTra.Web.Infrastructure;
    using System;
    using System.CodeDom.Compiler;
    using RazorGenerator.Mvc;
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
    
    [GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [PageVirtualPathAttribute("~/Views/SecureRelease/Index.cshtml")]
    public class _Views_SecureRelease_Index_cshtml : System.Web.Mvc.WebViewPage<BrareTra.RALNOTEC.Web.ViewModels.SecureRelease.IndexViewModel>
    {
        public _Views_SecureRelease_Index_cshtml()
        {
        }
        public override void Execute()
        {
            var external = Model;

WriteLiteral("<div");

WriteLiteral(" id=\"SecureReleaseApp\"");

WriteLiteral(">\r\n    <h1\u003E");

            
            #line 4 "..\..\Views\SecureRelease\Index.cshtml"
        Write(Res.Page_Release_Title);

            
            #line default
            #line hidden
WriteLiteral("</h1\u003E\r\n\r\n    <div");

WriteLiteral(" v-if=\"!deviceSecret\"");

WriteLiteral(">\r\n        <!--  Code Form -->\r\n        <div");

WriteLiteral(" v-if=\"!deviceStatus.isLicensed && !deviceStatus.isTrialExpired\"");

WriteLiteral(">\r\n            <p");

WriteLiteral(" class=\"sr-totalHeader\"");

WriteLiteral(">Total: <font");

WriteLiteral(" color=\"red\"");

WriteLiteral(">\u00a0&nbsp;{{dayExpires}}</font\u003E</p>    \r\n            <p");

WriteLiteral(" class=\"sr-totalHeader\"");

WriteLiteral(">Total: <font");

WriteLiteral(" color=\"blue\"");

WriteLiteral(">{{totalJobs}}</font\u003E</p>\r\n        </div\u003E\r\n        <div");

WriteLiteral(" v-if=\"!deviceStatus.isLicensed && deviceStatus.isTrialExpired\"");

WriteLiteral(">\r\n            <p");

WriteLiteral(" class=\"sr-totalHeader\"");

WriteLiteral(">Total: <font");

WriteLiteral(" color=\"red\"");

WriteLiteral(">{{totalJobs}}</font\u003E</p>\r\n            <br");

WriteLiteral(" /><p>Please type in the license key to activate the device and start to print.</p>\r\n        </div\u003E\r\n        <div");

WriteLiteral(" v-if=\"deviceStatus.isLicensed && !deviceStatus.isTrialExpired\"");

WriteLiteral(">\r\n            <p");

WriteLiteral(" class=\"sr-totalHeader\"");

WriteLiteral(">Total: <font");

WriteLiteral(" color=\"blue\"");

WriteLiteral(">{{totalJobs}}</font\u003E</p>\r\n        </div\u003E                     \r\n        <div");

WriteLiteral(" v-if=\"deviceStatus.isLicensed && deviceStatus.isTrialExpired\"");

WriteLiteral(">\r\n            <p");

WriteLiteral(" class=\"sr-totalHeader\"");

WriteLiteral(">Total: <font");

WriteLiteral(" color=\"blue\"");

WriteLiteral(">{{totalJobs}}</font\u003E</p>\r\n        </div\u003E\r\n        <table>\r\n            <tr>\r\n                <th>\r\n                    Document Name\r\n                </th>\r\n                <th");

WriteLiteral(" class=\"sr-totalCell\"");

WriteLiteral(">\r\n                    Cost\r\n                </th>\r\n                <th");

WriteLiteral(" class=\"sr-totalCell\"");

WriteLiteral(">\r\n                    Total Pages\r\n                </th>\r\n                <th");

WriteLiteral(" class=\"sr-totalCell\"");

WriteLiteral(">\r\n                    Color Pages\r\n                </th>\r\n                <th");

WriteLiteral(" class=\"sr-totalCell\"");

WriteLiteral(">\r\n                    Simplex Pages\r\n                </th>\r\n                <th");

WriteLiteral(" class=\"sr-totalCell\"");

WriteLiteral(">\r\n                    Duplex Pages\r\n                </th>\r\n            </tr>\r\n\r\n            <tr");

WriteLiteral(" v-if=\"canRelease && cost>0\"");

WriteLiteral(">\r\n                <td>\r\n                    <input");

WriteLiteral(" v-model=\"allSelected\"");

WriteLiteral(" type=\"checkbox\"");

WriteLiteral(" class=\"sr-documentCheckbox\"");

WriteLiteral(" style=\"margin: 10px;\"");

WriteLiteral(" />\r\n                    <input");

WriteLiteral(" v-model=\"allChecked\"");

WriteLiteral(" type=\"checkbox\"");

WriteLiteral(" class=\"sr-documentCheckbox\"");

WriteLiteral(" v-if=\"allChecked&&cost>0\"");

WriteLiteral(" disabled=\"disabled\"");

WriteLiteral(" />\r\n                    Choose All\r\n                </td>\r\n                <td");

WriteLiteral(" class=\"sr-totalCell\"");

WriteLiteral(">\r\n                    {{totalCost}}\u00a0\r\n                </td>\r\n                <td");

WriteLiteral(" class=\"sr-totalCell\"");

WriteLiteral(">\r\n                    {{totalSheets}}\u00a0\r\n                </td>\r\n                <td");

WriteLiteral(" class=\"sr-totalCell\"");

WriteLiteral(">\r\n                    {{totalColorPages}}\u00a0\r\n                </td>\r\n                <td");

WriteLiteral(" class=\"sr-totalCell\"");

WriteLiteral(">\r\n                    {{totalSimplexPages}}\u00a0\r\n                </td>\r\n                <td");

WriteLiteral(" class=\"sr-totalCell\"");

WriteLiteral(">\r\n                    {{totalDuplexPages}}\u00a0\r\n                </td>\r\n            </tr>\r\n            <tr");

WriteLiteral(" v-for=\"note in notes\"");

WriteLiteral(">\r\n                <td>\r\n                    <input");

WriteLiteral(" v-model=\"note.selected\"");

WriteLiteral(" :disabled=\"note.cost>cost\"");

WriteLiteral(" type=\"checkbox\"");

WriteLiteral(" class=\"sr-documentCheckbox\"");

WriteLiteral(" v-if=\"!note.isBi\"");

WriteLiteral(" />\r\n                    <input");

WriteLiteral(" v-model=\"note.selected\"");

WriteLiteral(" :disabled=\"note.cost>cost\"");

WriteLiteral(" type=\"radio\"");

WriteLiteral(" class=\"sr-documentCheckbox\"");

WriteLiteral(" v-else");

WriteLiteral(" />\r\n                    {{note.queueItemName}}\r\n                </td>\r\n                <td");

WriteLiteral(" class=\"sr-totalCell\"");

WriteLiteral(">{{note.cost}}</td>\r\n                <td");

WriteLiteral(" class=\"sr-totalCell\"");

WriteLiteral(">{{note.totalSheets}}</td>\r\n                <td");

WriteLiteral(" class=\"sr-totalCell\"");

WriteLiteral(">{{note.totalColorPages}}</td>\r\n                <td");

WriteLiteral(" class=\"sr-totalCell\"");

WriteLiteral(">{{note.totalSimplexPages}}</td>\r\n                <td");

WriteLiteral(" class=\"sr-totalCell\"");

WriteLiteral(">{{note.totalDuplexPages}}</td>\r\n            </tr>\r\n        </table>\r\n        <div");

WriteLiteral(" class=\"sr-paging\"");

WriteLiteral(">\r\n            <div");

WriteLiteral(" class=\"sr-paging-left\"");

WriteLiteral("></div>\r\n            <span");

WriteLiteral(" class=\"sr-paging-ref\"");

WriteLiteral(" v-if=\"pageTotal>0\"");

WriteLiteral(">Page {{pageIndex}} of {{pageTotal}}</span>\r\n            <span");

WriteLiteral(" class=\"sr-paging-ref\"");

WriteLiteral(" v-else");

WriteLiteral(">Page 0 of 0</span>\r\n            <div");

WriteLiteral(" class=\"sr-paging-right\"");

WriteLiteral(">\r\n                <a");

WriteLiteral(" href=\"#\"");

WriteLiteral(" v-bind:class=\"pageIndex>1?\'sr-page-able\':\'sr-page-unable\'\" v-on:click=\'jump(\"pr" +
"e\")\'>Prev</a>\r\n                <a");

WriteLiteral(" href=\"#\"");

WriteLiteral(" v-bind:class=\"pageIndex<pageTotal?\'sr-page-able\':\'sr-page-unable\'\" v-on:click=\'\r" +
"\n                        jump(\"next\")\'>Next</a>\r\n            </div>\r\n        </div>\r\n    " +
"</div\u003E\r\n    <!--  Code Form -->\r\n    <!--  Authentication Form, AUTH_LEVEL_NUMERIC_PIN, AUT" +
"H_LEVEL_ALPHANUMERIC_PIN -->\r\n    <div");

WriteLiteral(" id=\'Form_Auth\'");

WriteLiteral(" v-if=\"deviceSecret && (AuthUI==\'AUTH_LEVEL_NUMERIC_PIN\' || AuthUI==\'AUTH_LEVEL_A" +
"LPHANUMERIC_PIN\' || AuthUI==\'AUTH_LEVEL_PIN_AGAINST_BADGE\')\">\r\n        <p>");

WriteLiteral(" ");

            
            #line 71 "..\..\Views\SecureRelease\Index.cshtml"
        Write(Res.Page_Release_AuthenticateDevice);

            
            #line default
            #line hidden
WriteLiteral("\r\n            <br /> ");

            
            #line 72 "..\..\Views\SecureRelease\Index.cshtml"
              Write(Res.Page_Release_DeviceName);

            
            #line default
            #line hidden
WriteLiteral(": {{deviceName}}</p>\r\n        <form");

WriteLiteral(" v-on:submit.prevent=\"Auth_Recv(deviceCode, deviceSecret, deviceKind)\"");

WriteLiteral(">\r\n            <hr />\r\n            <div");

WriteLiteral(" class=\"field-validation-error validation-center hide-errorDiv\"");

WriteLiteral(">");

            
            #line 74 "..\..\Views\SecureRelease\Index.cshtml"
                                                                           Write(Res.Common_InvalidOperation);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n            <div");

WriteLiteral(" class=\"field-validation-error validation-center hide-successDiv\"");

WriteLiteral(">");

            
            #line 75 "..\..\Views\SecureRelease\Index.cshtml"
                                                                             Write(Res.Page_Release_AuthSuccess);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n            <div");

WriteLiteral(" class=\"editor-field\"");

WriteLiteral(">\r\n                <span");

WriteLiteral(" class=\"sr-plabel\"");

WriteLiteral(">");

            
            #line 77 "..\..\Views\SecureRelease\Index.cshtml"
                                    Write(Res.Page_Release_PIN_Instruction);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n                <input");

WriteLiteral(" class=\"sr-text\"");

WriteLiteral(" map=\"pin\"");

WriteLiteral(" maxlength=\"");

            
            #line 78 "..\..\Views\SecureRelease\Index.cshtml"
Write(external.PinLength);

            
            #line default
            #line hidden
WriteLiteral("\" v-model=\"userPIN\" autofocus required=\"required\" type=\"password\"");

WriteLiteral(">\r\n                ");

            
            #line 79 "..\..\Views\SecureRelease\Index.cshtml"
           Write(Html.ValidationMessage("pin"));

            
            #line default
            #line hidden
WriteLiteral("\r\n                <p");

WriteLiteral(" class=\"validation-center\"");

WriteLiteral(">");

            
            #line 80 "..\..\Views\SecureRelease\Index.cshtml"
                                          Write(Html.ValidationMessage("PinFailed"));

            
            #line default
            #line hidden
WriteLiteral("</p>\r\n                <span");

WriteLiteral(" class=\"sr-plabel\"");

WriteLiteral(">");

            
            #line 81 "..\..\Views\SecureRelease\Index.cshtml"
                                    Write(Res.Page_Release_PIN_Message);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n\r\n                <!-- If the requested badge exists, it should pass POs" +
"t to the server. -->\r\n                <span");

WriteLiteral(" class=\"sr-plabel\"");

WriteLiteral(">");

            
            #line 84 "..\..\Views\SecureRelease\Index.cshtml"
                                    Write(Res.Page_Release_IDLabel);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n                <input");

WriteLiteral(" class=\"sr-text\"");

WriteLiteral(" maxlength=\"");

            
            #line 85 "..\..\Views\SecureRelease\Index.cshtml"
Write(external.BadgeIDNumberLength);

            
            #line default
            #line hidden
WriteLiteral("\" v-model=\"submitBadgeID\" required=\"required\" type=\"password\"");

WriteLiteral(">\r\n                ");

            
            #line 86 "..\..\Views\SecureRelease\Index.cshtml"
           Write(Html.ValidationMessage("badgeID"));

            
            #line default
            #line hidden
WriteLiteral("\r\n                <!-- Badge ID sections End -->\r\n                <p");

WriteLiteral(" class=\"validation-center\"");

WriteLiteral(">");

            
            #line 88 "..\..\Views\SecureRelease\Index.cshtml"
                                          Write(Html.ValidationMessage("BadgeFailed"));

            
            #line default
            #line hidden
WriteLiteral("</p>\r\n                <br />\r\n                <span");

WriteLiteral(" class=\"sr-plabel\"");

WriteLiteral(">");

            
            #line 90 "..\..\Views\SecureRelease\Index.cshtml"
                                    Write(Res.Page_Release_TenantFilter);

            
            #line default
            #line hidden
WriteLiteral(" *</span>\r\n                <div");

WriteLiteral(" class=\"custom-select\"");

WriteLiteral(">\r\n                    <select");

WriteLiteral(" value=\"\"");

WriteLiteral(" v-model=\"tenantId\"");

WriteLiteral(" >\r\n                        <option");

WriteLiteral(" disabled");

WriteLiteral(" value=\"\"");

WriteLiteral(">- Select -</option>");

WriteLiteral("\r\n                        <option");

WriteLiteral(" value=\"\"");

WriteLiteral(">- None -</option>");

WriteLiteral(" \r\n                        \r\n\r\n                        \r\n                        ");

            
            #line 97 "..\..\Views\SecureRelease\Index.cshtml"
                    
                            
            #line default
            #line hidden
WriteLiteral("                    <option");

WriteLiteral(" v-for=\'t in tenants\'");

            
            #line 97 "..\..\Views\SecureRelease\Index.cshtml"
Write(Html.Raw(" :value=\"t.tenantId\""));

            
            #line default
            #line hidden
WriteLiteral(">{{t.tenantDescription}}</option>\r\n                            ");

            
            #line 98 "..\..\Views\SecureRelease\Index.cshtml"
                        
            
            #line default
            #line hidden
WriteLiteral("                    </select>\r\n                </div>\r\n                <span");

WriteLiteral(" class=\"field-validation-error sr-plabel validation-center hide-tenantErrorDiv\"" +
"");

WriteLiteral(">");

            
            #line 101 "..\..\Views\SecureRelease\Index.cshtml"
                                                                                                                          Write(Res.Page_Release_TenantIsRequired);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n                <p\u003E\u003Cinput");

WriteLiteral(" maxlength=\"");

            
            #line 102 "..\..\Views\SecureRelease\Index.cshtml"
Write(external.LicenseCodeLength);

            
            #line default
            #line hidden
WriteLiteral("\" v-model=\"deviceCode\" autofocus required=\"required\" readonly");

WriteLiteral(">\r\n                    ");

            
            #line 103 "..\..\Views\SecureRelease\Index.cshtml"
               Write(Html.ValidationMessage("deviceCode"));

            
            #line default
            #line hidden
WriteLiteral("</p\u003E\r\n                <p");

WriteLiteral(" class=\"sr-button-bar\"");

WriteLiteral(">\r\n                    <button");

WriteLiteral(" type=\"submit\"");

WriteLiteral(" class=\"btn btn-blue\"");

WriteLiteral(">");

            
            #line 105 "..\..\Views\SecureRelease\Index.cshtml"
                                                                                 Write(Res.Page_Release_Login);

            
            #line default
            #line hidden
WriteLiteral("</button>\r\n                </p>\r\n                <p\u003E");
            
            #line 107 "..\..\Views\SecureRelease\Index.cshtml"
        Write(Html.ValidationMessage("authentication"));

            
            #line default
            #line hidden
WriteLiteral("</p\u003E\r\n                <p\u003E");
            
            #line 108 "..\..\Views\SecureRelease\Index.cshtml"
          Write(Html.ValidationMessage("Failed"));

            
            #line default
            #line hidden
WriteLiteral("</p>\r\n            </div\u003E\r\n        </form\u003E\r\n    </div>\r\n    <!--  Authenti" +
        "cation Form, AUTH_LEVEL_NUMERIC_PIN, AUTH_LEVEL_ALPHANUMERIC_PIN -->\r\n    <!-" +
"-  Auth Done Form, AUTH_LEVEL_PIN_AGAINST_BADGE -->\r\n    <div");

WriteLiteral(" id=\'AuthDone\'");

WriteLiteral(" v-if=\"deviceSecret && AuthUI==\'AUTH_LEVEL_PIN_AGAINST_BADGE\'\">\r\n        <p>");

WriteLiteral(" ");

            
            #line 114 "..\..\Views\SecureRelease\Index.cshtml"
        Write(Res.Page_Release_AuthenticateDevice);

            
            #line default
            #line hidden
WriteLiteral("\r\n            <br /> ");

            
            #line 115 "..\..\Views\SecureRelease\Index.cshtml"
              Write(Res.Page_Release_DeviceName);

            
            #line default
            #line hidden
WriteLiteral(": {{deviceName}}</p>\r\n        <form");

WriteLiteral(" v-on:submit.prevent=\"AuthDone_SendBack(deviceCode, deviceSecret, deviceKind)\"");

WriteLiteral(">\r\n            <hr />\r\n            <div");

WriteLiteral(" v-if=\"success\"");

WriteLiteral(" class=\"field-validation-error validation-center\"");

WriteLiteral(">");

            
            #line 117 "..\..\Views\SecureRelease\Index.cshtml"
                                                                        Write(Res.Page_Release_AuthSuccess);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n            <div");

WriteLiteral(" v-if=\"failure\"");

WriteLiteral(" class=\"field-validation-error validation-center\"");

WriteLiteral(">");

            
            #line 118 "..\..\Views\SecureRelease\Index.cshtml"
                                                                        Write(Res.Page_Release_AuthFailure);

            
            #line default
            #line hidden
WriteLiteral(" {{errorMessage}}</div\u003E\r\n        </form\u003E\r\n    </div>\r\n    <!-- Auth Done" +
        " Form, AUTH_LEVEL_PIN_AGAINST_BADGE -->\r\n    <!--  Remote Users Form, AUTH_LEV" +
"EL_SERVER_AUTH, REMOTE, required fields are Live ID, PIN. -->\r\n    <div");

WriteLiteral(" id=\'Form_RemoteUsers\'");

WriteLiteral(" v-if=\"deviceSecret && (AuthUI==\'AUTH_LEVEL_SERVER_AUTH\' || AuthUI==\'REMOTE\')\">\r" +
"\n        <p>");

WriteLiteral(" ");

            
            #line 127 "..\..\Views\SecureRelease\Index.cshtml"
        Write(Res.Page_Release_AuthenticateDevice);

            
            #line default
            #line hidden
WriteLiteral("\r\n            <br /> ");

            
            #line 128 "..\..\Views\SecureRelease\Index.cshtml"
              Write(Res.Page_Release_DeviceName);

            
            #line default
            #line hidden
WriteLiteral(": {{deviceName}}</p>\r\n        <form");

WriteLiteral(" v-on:submit.prevent=\"ExternalAdUser_Auth_Receiver(deviceCode, deviceSecret, devic" +
"eKind)\"");

WriteLiteral(">\r\n            <hr />\r\n            <div");

WriteLiteral(" class=\"field-validation-error validation-center hide-errorDiv\"");

WriteLiteral(">");

            
            #line 130 "..\..\Views\SecureRelease\Index.cshtml"
                                                                           Write(Res.Common_InvalidOperation);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n            <div");

WriteLiteral(" class=\"field-validation-error validation-center hide-successDiv\"");

WriteLiteral(">");

            
            #line 131 "..\..\Views\SecureRelease\Index.cshtml"
                                                                             Write(Res.Page_Release_AuthSuccess);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n            <div");

WriteLiteral(" class=\"editor-field\"");

WriteLiteral(">\r\n                <!--Field 1 Live ID -->\r\n                <span");

WriteLiteral(" class=\"sr-plabel\"");

WriteLiteral(">");

            
            #line 134 "..\..\Views\SecureRelease\Index.cshtml"
                                    Write(Res.Auth_View_LiveId_Label);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n                <input");

WriteLiteral(" class=\"sr-text\"");

WriteLiteral(" v-model=\"externalUserLiveId\" autofocus required=\"required\"");

WriteLiteral(">\r\n                ");

            
            #line 135 "..\..\Views\SecureRelease\Index.cshtml"
           Write(Html.ValidationMessage("externalUserLiveId"));

            
            #line default
            #line hidden
WriteLiteral("\r\n                <!--End Field 1-->\r\n                <!--Field 2 PIN -->\r\n   " +
"             <span");

WriteLiteral(" class=\"sr-plabel\"");

WriteLiteral(">");

            
            #line 138 "..\..\Views\SecureRelease\Index.cshtml"
                                    Write(Res.Page_Release_PIN_Instruction);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n                <input");

WriteLiteral(" class=\"sr-text\"");

WriteLiteral(" maxlength=\"");

            
            #line 139 "..\..\Views\SecureRelease\Index.cshtml"
Write(external.PinLength);

            
            #line default
            #line hidden
WriteLiteral("\" v-model=\"userPIN\" required=\"required\" type=\"password\"");

WriteLiteral(">\r\n                ");

            
            #line 140 "..\..\Views\SecureRelease\Index.cshtml"
           Write(Html.ValidationMessage("externalUserPin"));

            
            #line default
            #line hidden
WriteLiteral("\r\n                <p");

WriteLiteral(" class=\"validation-center\"");

WriteLiteral(">");

            
            #line 141 "..\..\Views\SecureRelease\Index.cshtml"
                                          Write(Html.ValidationMessage("AuthUserFailed"));

            
            #line default
            #line hidden
WriteLiteral("</p>\r\n                <span");

WriteLiteral(" class=\"sr-plabel\"");

WriteLiteral(">");

            
            #line 142 "..\..\Views\SecureRelease\Index.cshtml"
                                    Write(Res.Page_Release_PIN_Message);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n                <!--End Field 2-->\r\n\r\n                <!-- If the reque" +
"sted badge exists, it should pass Post to the server. -->\r\n                <!--" +
"Field 3 Badge ID -->\r\n                <p");

WriteLiteral(" class=\"validation-center\"");

WriteLiteral(">");

            
            #line 146 "..\..\Views\SecureRelease\Index.cshtml"
                                      Write(Html.ValidationMessage("BadgeFailed"));

            
            #line default
            #line hidden
WriteLiteral("</p>\r\n                <br />\r\n                <span");

WriteLiteral(" class=\"sr-plabel\"");

WriteLiteral(">");

            
            #line 148 "..\..\Views\SecureRelease\Index.cshtml"
                                    Write(Res.Page_Release_IDLabel);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n                <input");

WriteLiteral(" class=\"sr-text\"");

WriteLiteral(" maxlength=\"");

            
            #line 149 "..\..\Views\SecureRelease\Index.cshtml"
Write(external.BadgeIDNumberLength);

            
            #line default
            #line hidden
WriteLiteral("\" v-model=\"submitBadgeIDapp\" required=\"required\" type=\"password\"");

WriteLiteral(">\r\n                ");

            
            #line 150 "..\..\Views\SecureRelease\Index.cshtml"
           Write(Html.ValidationMessage("badgeID"));

            
            #line default
            #line hidden
WriteLiteral("\r\n                <!--End Field 3-->\r\n                <span");

WriteLiteral(" class=\"sr-plabel\"");

WriteLiteral(">");

            
            #line 152 "..\..\Views\SecureRelease\Index.cshtml"
                                    Write(Res.Page_Release_TenantFilter);

            
            #line default
            #line hidden
WriteLiteral(" *</span>\r\n                <div");

WriteLiteral(" class=\"custom-select\"");

WriteLiteral(">\r\n                    <select");

WriteLiteral(" value=\"\"");

WriteLiteral(" v-model=\"tenantId\"");

WriteLiteral(" >\r\n                        <option");

WriteLiteral(" disabled");

WriteLiteral(" value=\"\"");

WriteLiteral(">- Select -</option>");

WriteLiteral("\r\n                        <option");

WriteLiteral(" value=\"\"");

WriteLiteral(">- None -</option>");

WriteLiteral("                        \r\n                        ");

            
            #line 156 "..\..\Views\SecureRelease\Index.cshtml"
                    
                            
            #line default
            #line hidden
WriteLiteral("                    <option");

WriteLiteral(" v-for=\'t in tenants\'");

            
            #line 156 "..\..\Views\SecureRelease\Index.cshtml"
Write(Html.Raw(" :value=\"t.tenantId\""));

            
            #line default
            #line hidden
WriteLiteral(">{{t.tenantDescription}}</option>\r\n                            ");

            
            #line 157 "..\..\Views\SecureRelease\Index.cshtml"
                        
            
            #line default
            #line hidden
WriteLiteral("                    </select>\r\n                </div>\r\n                <span");

WriteLiteral(" class=\"field-validation-error sr-plabel validation-center hide-tenantErrorDiv\"" +
"");

WriteLiteral(">");

            
            #line 160 "..\..\Views\SecureRelease\Index.cshtml"
                                                                                                                          Write(Res.Page_Release_TenantIsRequired);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n\r\n                <p\u003E\u003Cinput");

WriteLiteral(" maxlength=\"");

            
            #line 162 "..\..\Views\SecureRelease\Index.cshtml"
Write(external.LicenseCodeLength);

            
            #line default
            #line hidden
WriteLiteral("\" v-model=\"deviceCode\" autofocus required=\"required\" readonly");

WriteLiteral(">\r\n                    ");

            
            #line 163 "..\..\Views\SecureRelease\Index.cshtml"
               Write(Html.ValidationMessage("deviceCode"));

            
            #line default
            #line hidden
WriteLiteral("</p\u003E\r\n                <p");

WriteLiteral(" class=\"sr-button-bar\"");

WriteLiteral(">\r\n                    <button");

WriteLiteral(" type=\"submit\"");

WriteLiteral(" class=\"btn btn-blue\"");

WriteLiteral(">");

            
            #line 165 "..\..\Views\SecureRelease\Index.cshtml"
                                                                                 Write(Res.Page_Release_Login);

            
            #line default
            #line hidden
WriteLiteral("</button>\r\n                </p>\r\n                <p\u003E");
            
            #line 167 "..\..\Views\SecureRelease\Index.cshtml"
        Write(Html.ValidationMessage("authentication"));

            
            #line default
            #line hidden
WriteLiteral("</p\u003E\r\n                <p\u003E");
            
            #line 168 "..\..\Views\SecureRelease\Index.cshtml"
          Write(Html.ValidationMessage("Failed"));

            
            #line default
            #line hidden
WriteLiteral("</p>\r\n            </div\u003E\r\n        </form\u003E\r\n    </div>\r\n    <!--  Remote U" +
        "sers Form, AUTH_LEVEL_SERVER_AUTH, REMOTE, required fields are Live ID, PIN." +
" -->\r\n    <!-- Main Release Form, ");

            
            #line 172 "..\..\Views\SecureRelease\Index.cshtml"
                                   Write(external.ResourceIsPinless ? "Released by user selection." : "Pin released.");

            
            #line default
            #line hidden
WriteLiteral(" -->\r\n\r\n    <div");

WriteLiteral(" id=\'Form_Sucess\' v-bind:class=\"(success&&!");

            
            #line 173 "..\..\Views\SecureRelease\Index.cshtml"
Write(external.ResourceIsPinless ? "true" : "false");

            
            #line default
            #line hidden
WriteLiteral("&&!canRelease)||(success&&");

            
            #line 173 "..\..\Views\SecureRelease\Index.cshtml"
                                                                 Write(external.ResourceIsPinless ? "true" : "false");

            
            #line default
            #line hidden
WriteLiteral("&&canRelease)?'released-Visible23^|^released-Visible3':'released-Hidden'\"");

WriteLiteral(">\r\n        <p\u003E\r\n            \r\n            <span");

WriteLiteral(" class=\"released-Gap\"");

WriteLiteral(">");

            
            #line 176 "..\..\Views\SecureRelease\Index.cshtml"
                                     Write(Res.Page_Release_Successful);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n            <span");

WriteLiteral(" class=\"released-Label-Light-bigger\"");

WriteLiteral(" v-bind:class=\"(success&&!");

            
            #line 177 "..\..\Views\SecureRelease\Index.cshtml"
Write(external.ResourceIsPinless ? "true" : "false");

            
            #line default
            #line hidden
WriteLiteral("&&!canRelease)?'released-Hide':'released-Visible'\"");

WriteLiteral(">");

            
            #line 177 "..\..\Views\SecureRelease\Index.cshtml"
                                                                                                    Write(Html.Raw(Res.Page_Release_LimitedReleaseMessage));

            
            #line default
            #line hidden
WriteLiteral(". </span>\r\n            <span");

WriteLiteral(" class=\"released-Label-Light-bigger\"");

WriteLiteral(" v-bind:class=\"(success&&");

            
            #line 178 "..\..\Views\SecureRelease\Index.cshtml"
Write(external.ResourceIsPinless ? "true" : "false");

            
            #line default
            #line hidden
WriteLiteral("&&canRelease)?'released-Visible':'released-Hide'\"");

WriteLiteral(">");

            
            #line 178 "..\..\Views\SecureRelease\Index.cshtml"
                                                                                                 Write(Html.Raw(Res.Page_Release_ReleaseMessage));

            
            #line default
            #line hidden
WriteLiteral(" </span>\r\n\r\n            <span");

WriteLiteral(" class=\"released-Gap\"");

WriteLiteral(">");

            
            #line 180 "..\..\Views\SecureRelease\Index.cshtml"
                                     Write(Res.Page_Release_Logout);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n            <span");

WriteLiteral(" class=\"released-Label-Light-bigger\">");

            
            #line 181 "..\..\Views\SecureRelease\Index.cshtml"
                                               Write(Html.Raw(Res.Page_Release_LogoutMessage));

            
            #line default
            #line hidden
WriteLiteral(".</span>\r\n            <hr />\r\n            <span");

WriteLiteral(" class=\"released-Gap2\"");

WriteLiteral("></span>\r\n            <span");

WriteLiteral(" class=\"released-Label-Light-extra\"");

WriteLiteral(">");

            
            #line 183 "..\..\Views\SecureRelease\Index.cshtml"
                                                Write(Res.Page_Release_ReleaseMore);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n        </p>\r\n    </div>\r\n    <!-- Main Release Form, ");

            
            #line 185 "..\..\Views\SecureRelease\Index.cshtml"
                                   Write(external.ResourceIsPinless ? "Released by user selection." : "Pin released.");

            
            #line default
            #line hidden
WriteLiteral(" -->\r\n    <div");

WriteLiteral(" class=\"sr-fixed-bottom\"");

WriteLiteral(">\r\n        <table");

WriteLiteral(" class=\"sr-footer\"");

WriteLiteral(">\r\n            <tr");

WriteLiteral(">\r\n                <td");

WriteLiteral(" class=\"sr-footer-col-left\"");

WriteLiteral(">\r\n                    <a");

WriteLiteral(" href=\"https://www.vendor.example/secureprint.aspx?options=7\"");

WriteLiteral(" title=\'Embrace true IT control\' target=\"_blank\"");

WriteLiteral(">");

            
            #line 186 "..\..\Views\SecureRelease\Index.cshtml"
                                                                                                                              Write(Res.Page_Release_WhySecureRelease);

            
            #line default
            #line hidden
WriteLiteral("</a>\r\n                </td>\r\n                <td");

WriteLiteral(" class=\"sr-footer-col-center\"");

WriteLiteral(">\r\n                    Console:");

            
            #line 188 "..\..\Views\SecureRelease\Index.cshtml"
                         Write(Html.Raw(Res.Page_Release_Console_Setting));

            
            #line default
            #line hidden
WriteLiteral(" &nbsp;&nbsp;<br />\r\n                    &nbsp;&nbsp;&nbsp;&nbsp;");

            
            #line 189 "..\..\Views\SecureRelease\Index.cshtml"
                     Write(Html.Raw(Res.Page_Release_Install_Setting));

            
            #line default
            #line hidden
WriteLiteral("\r\n                </td>\r\n                <td");

WriteLiteral(" class=\"sr-footer-col-right\"");

WriteLiteral(">\r\n                    &copy; Copyright Sample Consulting Ltd. (<a");

WriteLiteral(" href=\"http://www.consulting.example\"");

WriteLiteral(" title=\"http://www.consulting.example\" target=\"_blank\"");

WriteLiteral(">Sample Consulting</a\u003E)\r\n                    &nbsp;&nbsp;&nbsp;&nbsp;<br />\r\n           " +
"         &nbsp;&nbsp;&nbsp;&nbsp;(Sample City\r\n                    Sample Country)\r\n            " +
"        <br />&nbsp;&nbsp;\r\n                </td>\r\n            </tr>\r\n        </ta" +
"ble\u003E\r\n    </div>\r\n\r\n</div>\r\n");

        }
    }
}
#pragma warning restore 1591
