namespace ASP
{
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using WebGrease.Css.Extensions;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/SecurityProfile/DeleteDefaultModal.cshtml")]
    public class _Views_SecurityProfile_DeleteDefaultModal_cshtml : System.Web.Mvc.WebViewPage<BrareTra.RALNOTEC.Web.ViewModels.Common.DeleteViewModel>
    {
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public _Views_SecurityProfile_DeleteDefaultModal_cshtml()
        {
        }
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void Execute()
        {
            WriteLiteral(" <br/>\r\n    <p>" +
                "Caution: This item is linked to a default profile. Deleting it will remove its p" +
                "osition in the default profile permanently.<br/>By clicking \"Delete\" below, you" +
                " confirm that you understand this issue.<br/><br/>Are you sure you want to delet" +
                "e this item?</p>\r\n");
        }
    }
}
#pragma warning restore 1591
