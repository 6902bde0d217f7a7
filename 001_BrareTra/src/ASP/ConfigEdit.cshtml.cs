#pragma warning disable 1591

namespace ASP
{
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using System.Web.WebPages.Html;
    using Telerik.Web.Mvc.Infrastructure;
    using RazorGenerator.Mvc;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using Newtonsoft.Json;
    using BrareTra;
    using BrareTra.Extensions;
    using BrareTra.Utilities;
    using BrareTra.Web.UI.Controllers;
    using Ninject.Extensions.ContextPreservation;
    using BrareTra.RALNOTEC.Web.App_GlobalResources;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/CustomFieldImportExport/Exporters/ConfigEdit.cshtml")]
    public partial class _Views_CustomFieldImportExport_Exporters_ConfigEdit_cshtml : System.Web.Mvc.WebViewPage<BrareTra.RALNOTEC.Web.ViewModels.CustomFieldImportExport.BaseCustomFieldExporterViewModel>
    {
        #line hidden

        public _Views_CustomFieldImportExport_Exporters_ConfigEdit_cshtml()
        {
        }
        public override void Execute()
        {
WriteLiteral("\r\n");

WriteLiteral("\r\n");

WriteLiteral("\r\n");

DefineSection("Epilogue", () => {

WriteLiteral(@"

    <script type=""text/javascript"">
        $(document).ready(function () {
            var parent = $('#");

Write(ViewData["ParentDivId"]);

WriteLiteral(@"').parents('.popup');
            if (parent.length > 0) {
                parent.find('.close').click(function() {
                    parent.parents('.popup').trigger('close');
                });
            }
            var form = $('#");

Write(ViewData["ParentDivId"]);

WriteLiteral(@"').closest('form');
            if (form.length > 0) {
                form.find('.close').click(function() {
                    $('#");

Write(ViewData["ParentDivId"]);

WriteLiteral(@"').trigger('close');
                });
            }
        });
    </script>
");

});

WriteLiteral("\r\n");

        }
        #pragma warning restore 1591
    }
}
#pragma warning restore 1591
