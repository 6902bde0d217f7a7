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
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/ClientSettings/AutoUpdateSettings.cshtml")]
    public class _Views_ClientSettings_AutoUpdateSettings_cshtml : System.Web.Mvc.WebViewPage<BrareTra.RALNOTEC.Web.ViewModels.ClientSettings.AutoUpdateSettingsViewModel>
    {
        public _Views_ClientSettings_AutoUpdateSettings_cshtml()
        {
        }
        public override void Execute()
        {
WriteLiteral("\r\n");

DefineSection("TextPrinting", () => {
WriteLiteral(@"<input checked=""checked"" id=""autoUpdateSettings.TextPrinting"" name=""autoUpdateSettings.TextPrinting"" type=""radio"" data-bind=""checked: TextPrinting, checkedValue: 1, event: {change: function(data,event) { return $root.TextPrinting(parseInt($(event.target).val())); }}"" value=""1"" style=""margin-bottom: 8px; margin-left: 10px;"" />
<label>Enable Text Only Printing</label>
<input id=""autoUpdateSettings.NoTextPrinting"" name=""autoUpdateSettings.TextPrinting"" type=""radio"" data-bind=""checked: TextPrinting, checkedValue: 0, event: {change: function(data,event) { return $root.TextPrinting(parseInt($(event.target).val())); }}"" value=""0"" style=""margin-bottom: 8px; margin-left: 10px;"" />
<label>Disable Text Only Printing</label>
");

WriteLiteral("\r\n\r\n");

WriteLiteral("<!--ko if: TextPrinting() == 1-->\r\n    <br />\r\n    <input checked=\"checked\" id=\"au" +
"toUpdateSettings.AllowNoTextPrintingTimeDispute\" type=\"checkbox\" data-bind=\"checked" +
": AllowNoTextPrintingTimeDispute\" style=\"margin-bottom: 8px; margin-left: 10px;" +
"\" />\r\n    <label>Allow Text Only Printing Time Dispute</label>\r\n<!--/ko-->\r\n");

WriteLiteral("\r\n\r\n");

});

DefineSection("Folders", () => {
WriteLiteral(@"<div class=""row"">
    <div class=""col-md-6"">
        <div class=""form-group"">
            <label class=""col-md-12"">Client Temporary Download Folder</label>
            <div class=""col-md-12"">
                <input type=""text"" id=""autoUpdateSettings.ClientDownloadFolder"" class=""form-control input-inline"" data-bind=""value: ClientDownloadFolder"" />
            </div>
        </div>
    </div>
    <div class=""col-md-6"">
        <div class=""form-group"">
            <label class=""col-md-12"">Client Installation Folder</label>
            <div class=""col-md-12"">
                <input type=""text"" id=""autoUpdateSettings.ClientInstallationFolder"" class=""form-control input-inline"" data-bind=""value: ClientInstallationFolder"" />
            </div>
        </div>
    </div>
</div>
");

});

        }
    }
}
#pragma warning restore 1591
