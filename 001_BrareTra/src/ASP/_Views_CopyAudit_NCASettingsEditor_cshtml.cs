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
    ///  Uses the NCASettingsViewModel as its top level model.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/CopyAudit/NCASettingsEditor.cshtml")]
    public class _Views_CopyAudit_NCASettingsEditor_cshtml : System.Web.Mvc.WebViewPage<BrareTra.RALNOTEC.Web.ViewModels.CopyAudit.NCASettingsViewModel> {
        static _Views_CopyAudit_NCASettingsEditor_cshtml() {
        }
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public _Views_CopyAudit_NCASettingsEditor_cshtml() {
        }
        
        public override void Execute() {
        }
    }
}
#pragma warning restore 1591
