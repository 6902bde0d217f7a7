#pragma warning disable 1591

namespace ASP {
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using BrareTra.RALNOTEC.Web.ViewModels.CopyAudit;
    
    /// <summary>
    ///  The page containing the editor for NCA Settings.
    ///  Uses the NCAActivityViewModel as its top level model.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/CopyAudit/ChangeNCASettings.cshtml")]
    public class _Views_CopyAudit_ChangeNCASettings_cshtml : System.Web.Mvc.WebViewPage<BrareTra.RALNOTEC.Web.ViewModels.CopyAudit.NCAActivityViewModel> {
        static _Views_CopyAudit_ChangeNCASettings_cshtml() {
        }
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public _Views_CopyAudit_ChangeNCASettings_cshtml() {
        }
        
        public override void Execute() {
WriteLiteral("    ");

Write(Html.Partial("~/Views/CopyAudit/NCASettingsEditor.cshtml", Model.NCASettings));

WriteLiteral("\n");

        }
    }
}
#pragma warning restore 1591
