/*
 * Backs the pending-job search criteria view with a page class typed on JobSearchCriteriaViewModel
 * whose Execute writes nothing, so rendering it yields empty output.
 */
#pragma warning disable 1591

namespace ASP
{
    /// <summary>
    /// The path attribute ties ~/Views/PendingJob/SearchCriteria.cshtml to this class.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [global::System.Web.WebPages.PageVirtualPathAttribute("~/Views/PendingJob/SearchCriteria.cshtml")]
    public class _Views_PendingJob_SearchCriteria_cshtml : System.Web.Mvc.WebViewPage<BrareTra.RALNOTEC.Web.ViewModels.Shared.JobSearchCriteriaViewModel>
    {
        #line hidden
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public _Views_PendingJob_SearchCriteria_cshtml()
        {
        }
        /// <summary>
        /// Empty body: whatever model is passed, no markup is produced.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void Execute()
        {
        }
    }
}
#pragma warning restore 1591
