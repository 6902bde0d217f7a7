namespace ASP {
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.WebPages;
    using Microsoft.AspNet.Identity;
    using Microsoft.Security.Application;
    using BrareTra.Web.Infrastructure;
    using System.IO.Compression;
    using System.Net.Http;
    using System.Net.Http.Headers;
    using Newtonsoft.Json;
    using BrareTra.RALNOTEC.Web.Infrastructure;
    using BrareTra.RALNOTEC.Web.ViewModels;
    using BrareTra.RALNOTEC.Web.ViewModels.JobDataView;
    using BrareTra.RALNOTEC.Web.ViewModels.Shared;
    using System.Data.Entity;
    using BrareTra.Web.Models;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/JobDataView/Edit.cshtml")]
    public class _Views_JobDataView_Edit_cshtml : System.Web.Mvc.WebViewPage<BrareTra.RALNOTEC.Web.ViewModels.JobDataView.EditViewModel> {
        static _Views_JobDataView_Edit_cshtml() {
        }
		public _Views_JobDataView_Edit_cshtml() {
        }

        public override void Execute() {
       ViewBag.Title = "_PageTitle".SetPageTitle(HttpContext.GetGlobalResourceObject("Resources", "Edit_Title", null));
       Layout = "~/Views/Shared/_MasterPage.cshtml";

Write(this.Html.ValidationSummary(true));

Write(Html.AntiForgeryToken());
        }
    }
}
