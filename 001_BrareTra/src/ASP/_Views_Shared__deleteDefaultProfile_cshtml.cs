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
    using BrareTra.Web.ViewModel;
    using BrareTra.Web.DataAttributes;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Shared/_deleteDefaultProfile.cshtml")]
    public class _Views_Shared__deleteDefaultProfile_cshtml : System.Web.Mvc.WebViewPage<BrareTra.RALNOTEC.Web.ViewModels.Common.DeleteViewModel>
    {
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public _Views_Shared__deleteDefaultProfile_cshtml()
        {
        }
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void Execute()
        {
            WriteLiteral(" <br/>\r\n    <p>" +
                "Caution: This item may be linked to a default profile. Deleting it will remove i" +
                "ts position in the default profile permanently.<br/>By clicking \"Delete\" below," +
                " you confirm that you understand this issue.<br/><br/>Are you sure you want to d" +
                "elete this item?</p>\r\n");
        }
    }
}
#pragma warning restore 1591
