namespace ASP
{
    using BrareTra.RALNOTEC.Web.ViewModels.UserImportExport;
    
    
    /// <summary>
    ///Class GroupingOptionsEdit
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/UserImportExport/GroupingOptionsEdit.cshtml")]
    public class _Views_UserImportExport_GroupingOptionsEdit_cshtml : System.Web.Mvc.WebViewPage<BrareTra.RALNOTEC.Web.ViewModels.UserImportExport.EditImportViewModel>
    {
        /// <summary>
        ///Executes the page hierarchy for this instance.
        ///</summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void Execute()
        {
        }
    }
}
