#pragma warning disable 1591

namespace ASP
{
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using WebGrease.Css.Extensions;
    using BrareTra.RALNOTEC.Models;
    using BrareTra.RALNOTEC.Web.Extensions;
#if VIEW_IMPORTS_OTHER_VERSION
    using BrareTra.RALNOTEC.Web.Models;
#endif
    using BrareTra.RALNOTEC.Web.Utilities;
    using AutoMapper;
    using Ninject;
    
    #line 1 "..\..\Views\Shared\_jobDataViewAddRemoveColumns.cshtml"
    using Telerik.Web.Mvc;
    
    #line default
    #line hidden
    using Telerik.Web.Mvc.Extensions;
    using Telerik.Web.Mvc.UI;
    
    #line 5 "..\..\Views\Shared\_jobDataViewAddRemoveColumns.cshtml"
    using Telerik.Web.Mvc.UI.Html;
    
    #line default
    #line hidden
    
    #line 4 "..\..\Views\Shared\_jobDataViewAddRemoveColumns.cshtml"
    using Kendo.Mvc;
    
    #line default
    #line hidden
    
    #line 2 "..\..\Views\Shared\_jobDataViewAddRemoveColumns.cshtml"
    using RazorGenerator.Mvc;
    
    #line default
    #line hidden
    
    #line 3 "..\..\Views\Shared\_jobDataViewAddRemoveColumns.cshtml"
    using ComponentArt.Web.UI;
    
    #line default
    #line hidden
    using Kendo.Mvc.UI;
    using Telerik.Reporting;
    
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Shared/_jobDataViewAddRemoveColumns.cshtml")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    public class _Views_Shared__jobDataViewAddRemoveColumns_cshtml : System.Web.Mvc.WebViewPage<BrareTra.RALNOTEC.Web.ViewModels.JobDataView.JobDataViewWebGridPage>
    {
        static _Views_Shared__jobDataViewAddRemoveColumns_cshtml()
        {
        }
        public _Views_Shared__jobDataViewAddRemoveColumns_cshtml()
        {
        }
        public override void Execute()
        {
        }
    }
}
#pragma warning restore 1591
