#pragma warning disable 1591
// There is no namespace in a .cshtml file
// Create the namespace from %srcroot% form %view path%
namespace ASP
{
    #line 1 "..\C:/Dev/Vcs/Repos/RALMEVEL.Git/Source/Web/UI.Monolithic/Views/PendingJob/DeleteModal.cshtml"

    #line default
    #line hidden
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using System.Web.WebPages.Html;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/PendingJob/DeleteModal.cshtml")]
    public partial class _Views_PendingJob_DeleteModal_cshtml : System.Web.Mvc.WebViewPage<dynamic>
    {
        public _Views_PendingJob_DeleteModal_cshtml()
        {
        }
        public override void Execute()
        {

WriteLiteral(@"<script type=""text/javascript"">
    function deleteRecord() {
        if (deleteJobApp)
            deleteJobApp();
    }
</script>

<div class=""k-content"">
    <p>");

            
            #line 15 "..\..\Views\PendingJob\DeleteModal.cshtml"
  Write(Txt("UI.Shared.DELETE_CONFIRMATION"));

            
            #line default
            #line hidden
WriteLiteral("</p>\r\n</div>\r\n\r\n<div class=\"k-actions\">\r\n    <a class=\"t-button\" href=\"#\" onclick" +
"=\"jQuery(\'#deleteModal\').data(\'window\').close()\">");

            
            #line 19 "..\..\Views\PendingJob\DeleteModal.cshtml"
                                                   Write(Txt("UI.Shared.NO"));

            
            #line default
            #line hidden
WriteLiteral("</a>\r\n    <a class=\"t-button\" href=\"#\" onclick=\"deleteRecord()\">");

            
            #line 20 "..\..\Views\PendingJob\DeleteModal.cshtml"
                                                Write(Txt("UI.Shared.YES"));

            
            #line default
            #line hidden
WriteLiteral("</a>\r\n</div>");

        }
        #pragma warning restore 1591
    }
}
#pragma warning restore 1591
