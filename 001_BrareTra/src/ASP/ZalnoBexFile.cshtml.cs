/*
 * Backs the ZalnoBexFile importer view under CustomFieldImportExport with a page class typed on
 * PA7ValuesFileImporterViewModel; Execute is empty, so rendering it produces no markup.
 */
#pragma warning disable 1591

namespace ASP
{
    /// <summary>
    /// The path attribute ties ~/Views/CustomFieldImportExport/Importers/ZalnoBexFile.cshtml to
    /// this class.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [global::System.Web.WebPages.PageVirtualPathAttribute("~/Views/CustomFieldImportExport/Importers/ZalnoBexFile.cshtml")]
    public class _Views_CustomFieldImportExport_Importers_ZalnoBexFile_cshtml : global::System.Web.Mvc.WebViewPage<BrareTra.RALNOTEC.Web.ViewModels.CustomFieldImportExport.PA7ValuesFileImporterViewModel>
    {
        #line hidden
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public _Views_CustomFieldImportExport_Importers_ZalnoBexFile_cshtml()
        {
        }
        /// <summary>
        /// Writes nothing, so any model passed in is ignored and the response gets no content from
        /// this view.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public override void Execute()
        {
        }
    }
}
#pragma warning restore 1591
