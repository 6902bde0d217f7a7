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
    using System.Linq;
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
    using BrareTra.RALNOTEC.ImportExport;
    using BrareTra.RALNOTEC.Web.App_GlobalResources;
    
    #line 2 "..\..\Areas\tpa7-us.wt-portal.braretra.biz\Views\CustomFieldImportExport\ChangeImporterConfig.cshtml"
    using BrareTra.RALNOTEC.Web.ViewModels.CustomFieldImportExport;
    
    #line default
    #line hidden
    using Telerik.Web.Mvc.UI;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/CustomFieldImportExport/ChangeImporterConfig.cshtml")]
    public partial class _Views_CustomFieldImportExport_ChangeImporterConfig_cshtml : System.Web.Mvc.WebViewPage<BrareTra.RALNOTEC.Web.ViewModels.CustomFieldImportExport.EditImportViewModel>
    {
        #line hidden

        public _Views_CustomFieldImportExport_ChangeImporterConfig_cshtml()
        {
        }
        public override void Execute()
        {

WriteLiteral("\r\n");

            
            #line 5 "..\..\Areas\tpa7-us.wt-portal.braretra.biz\Views\CustomFieldImportExport\ChangeImporterConfig.cshtml"
  
    var configVM = (CustomFieldImporterCreateConfigViewModel)Model.ImportTaskConfiguration;
    var imports = (IQueryable<SelectableCustomFieldImportViewModel>)ViewData["Imports"];

    if(imports.Any(i => i.Id == Model.ImportTaskId))
    {
        configVM.SelectedImportId = Model.ImportTaskId;
    }
    else
    {
        configVM.SelectedImportId = imports.First().Id;
    }

            
            #line default
            #line hidden

            
            #line 16 "..\..\Areas\tpa7-us.wt-portal.braretra.biz\Views\CustomFieldImportExport\ChangeImporterConfig.cshtml"
Write(Html.Partial("ImportListPartial", new BrareTra.RALNOTEC.Web.ViewModels.CustomFieldImportExport.GridListViewModel<SelectableCustomFieldImportViewModel>(Context, imports)));

            
            #line default
            #line hidden

WriteLiteral("\r\n");

        }
        #pragma warning restore 1591
    }
}
#pragma warning restore 1591
