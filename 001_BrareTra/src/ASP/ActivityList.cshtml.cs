#pragma warning disable 1591

namespace ASP
{
    #line hidden
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/CopyAudit/ActivityList.cshtml")]
    public partial class _Views_CopyAudit_ActivityList_cshtml : System.Web.Mvc.WebViewPage<BrareTra.RALNOTEC.Web.ViewModels.CopyAudit.EditViewModel>
    {
        static _Views_CopyAudit_ActivityList_cshtml()
        {
        }
        public _Views_CopyAudit_ActivityList_cshtml()
        {
        }
        public override void Execute()
        {
DefineSection("scripts", () => {

}
);

        }
        private object FormatFirstColumnItem(object item)
        {
            return null;
        }
        private object FormatSecondColumnItem(object item)
        {
            return null;
        }
    }
}
#pragma warning restore 1591
