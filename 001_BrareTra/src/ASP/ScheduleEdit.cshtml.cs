#pragma warning disable 1591

namespace ASP
{
    using System.Dynamic;
    using System.Linq.Expressions;
    using System.Runtime.CompilerServices;
    using System.Security.Principal;
    using System.Threading.Tasks;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using BrareTra.RALNOTEC.Models;
    using BrareTra.RALNOTEC.Web;
    using BrareTra.RALNOTEC.Web.ViewModels;
    using BrareTra.RALNOTEC.Web.ViewModels.Task;
    using BrareTra.Web.Infrastructure;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Task/ScheduleEdit.cshtml")]
    public class _Views_Task_ScheduleEdit_cshtml : System.Web.Mvc.WebViewPage<BrareTra.RALNOTEC.Web.ViewModels.Task.ScheduleEditViewModel>
    {

#line hidden

[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
public _Views_Task_ScheduleEdit_cshtml()
{
}

[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
public override void Execute()
{
}
    }
}
#pragma warning restore 1591
