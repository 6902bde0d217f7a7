namespace ASP
{
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using BrareTra.RALNOTEC;
    using BrareTra.RALNOTEC.Model;
    using BrareTra.RALNOTEC.Models;
    using BrareTra.RALNOTEC.ViewModels;
    using BrareTra.RALNOTEC.Web;
    using BrareTra.RALNOTEC.Web.Code;
    using BrareTra.RALNOTEC.Web.ViewModels;
    using BrareTra.RALNOTEC.Web.ViewModels.Client;
    using BrareTra.RALNOTEC.Web.ViewModels.ClientSettings;
    using BrareTra.RALNOTEC.Web.ViewModels.Display;
    using BrareTra.RALNOTEC.Web.ViewModels.Reports;
    using BrareTra.RALNOTEC.Web.ViewModels.Shared;
    using BrareTra.RALNOTEC.Web.ViewModels.UserManagement;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/ClientSettings/ChangeAutoUpdateDownload.cshtml")]
    public class _Views_ClientSettings_ChangeAutoUpdateDownload_cshtml : System.Web.Mvc.WebViewPage<BrareTra.RALNOTEC.Web.ViewModels.ClientSettings.AutoUpdateSettingsViewModel>
    {
        public _Views_ClientSettings_ChangeAutoUpdateDownload_cshtml()
        {
        }
        public override void Execute()
        {
WriteLiteral(@"<div class=""modal-footer"">
    <a href=""/ClientSettings"" class=""btn btn-default"">Close</a>
</div>

<div class=""row"">
    <div class=""col-md-12"">
        <div class=""alert-box error-alert"" style=""display: none;"">
            <span></span>
        </div>
    </div>
</div>

<div class=""well col-md-6"">
    <div role=""tabpanel"">
        <div class=""tab-content"">
            <form id=""account"" method=""POST"" action=""/ClientSettings/ChangeAutoUpdateDownload"">
                <div>
                    <hr />
                    <div class=""row"">
                        <div class=""col-md-12"">
                            <div class=""form-group"">
                                <label class=""control-label"">Client Auto Update:</label>
                                <div class=""input-group"">
                                    <span class=""input-group-addon"">
                                        <select");

WriteLiteral(" class=\"handleBase64File\"");

WriteLiteral(" data-bind=\"event: { change: $parent.ReadFile }, value: Base64DeploymentString\">");

WriteLiteral("</select>\r\n                                    </span>\r\n                      " +
"              <span");

WriteLiteral(" class=\"input-group-addon\"");

WriteLiteral(@" style=""width: 1%;"">
                                        <span data-bind=""visible: true"">
                                            <input type=""checkbox"" id=""Download"" data-bind=""checked: AttemptDownload, event: {click: function (data, e) { AutoUpdateSettings().AttemptDownload(e.target.checked); }, change: AutoUpdateSettings().AttemptDownload }"" />
                                        </span>
                                    </span>
                                    <input type=""text""");

WriteLiteral(" id=\"CanAutoDownload\"");

WriteLiteral(" class=\"form-control input-inline js_ignore\"");

WriteLiteral(" data-bind=\"value: AutoDownload, css: { \'valid\': {} }, enable: $parent.AutoUpda" +
"teSettings().AttemptDownload()\"");

WriteLiteral(@" />
                                    <span class=""input-group-btn"">
                                        <button type=""button"" class=""btn btn-outline-default dropdown-toggle"" data-toggle=""dropdown"">
                                            Actions <span class=""caret""></span>
                                        </button>
                                        <ul class=""dropdown-menu pull-right"" role=""menu"">
                                            <li>
                                                <a href=""#"" data-file=""setup.exe"">Latest 8.0.49</a>
                                                <a href=""#"" data-file=""PAWin32.exe"">Latest 8.0.49 (Application Only)</a>
                                            </li>
                                        </ul>
                                    </span>
                                </div>
                            </div>
                        </div>
                    </div>
    ");

WriteLiteral("            </div>\r\n            </form>\r\n        </div>\r\n    </div>\r\n</div>\r\n");

        }
    }
}
#pragma warning restore 1591
