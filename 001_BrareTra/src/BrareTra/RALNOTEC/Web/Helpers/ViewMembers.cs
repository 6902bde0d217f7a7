using System;
using System.Linq;
using System.Web;
using BrareTra.RALNOTEC.Web;
using BrareTra.RALNOTEC.Web.Helpers;

namespace ASP
{
    // The members that precompiled views call as their own (T, Txt, Script, Stylesheet, ScriptBlock): each
    // view's generated class is partial, and these parts join it.

    public partial class _Views_Groups_ChangeMembers_cshtml
    {
        /// <summary>A row's check box: checked for a member, posted with the page's form (PostForm) as memberIds.</summary>
        private IHtmlString GetCheckboxControl(dynamic item)
        {
            return new HtmlString("<input type=\"checkbox\" form=\"PostForm\" name=\"memberIds\" value=\"" + item.ObjectId + "\"" + (item.Checked ? " checked=\"checked\"" : "") + " />");
        }

        /// <summary>A row's name, its check box's label.</summary>
        private IHtmlString GetAnchorControl(dynamic item)
        {
            return new HtmlString("<label>" + HttpUtility.HtmlEncode((string)item.Username) + "</label>");
        }
    }

    public partial class _Views_SecureJobs_Edit_cshtml
    {
        public string T(string text) { return Libs.Localize(text); }
    }

    public partial class _Views_SecureJobs_Index_cshtml
    {
        public ScriptRequirements Script { get; } = new ScriptRequirements("js");

        public ScriptRequirements Stylesheet { get; } = new ScriptRequirements("css");

        /// <summary>The filters the held jobs are listed by, as text for the page's script.</summary>
        public string seqJobFilterText(BrareTra.RALNOTEC.Web.ViewModels.SecureJobs.IndexViewModel model)
        {
            var text = model.RangeType + (model.ReleasableOnly ? ", releasable only" : "")
                + (string.IsNullOrEmpty(model.SITE_NO) ? "" : ", server " + model.SITE_NO)
                + (string.IsNullOrEmpty(model.USER_NAME) ? "" : ", user " + model.USER_NAME);
            return HttpUtility.JavaScriptStringEncode(text);
        }

        /// <summary>The page's grids: the held jobs list is its primary one.</summary>
        public BrareTra.RALNOTEC.Web.ViewModels.DataBinding.DataBindingGrids PrimaryDataBindingGrids()
        {
            return new BrareTra.RALNOTEC.Web.ViewModels.DataBinding.DataBindingGrids("ClientSeqJobs");
        }
    }

    public partial class _Views_PendingJob_DeleteModal_cshtml
    {
        public string Txt(string key) { return ViewTexts.Txt(key); }
    }

    public partial class _Views_PendingJob_CustomFields_cshtml
    {
        public string Txt(string key) { return ViewTexts.Txt(key); }
    }

    public partial class _Views_PendingJob_JobList_cshtml
    {
        public string Txt(string key) { return ViewTexts.Txt(key); }
    }

    public partial class _Views_MyJobs_JobList_cshtml
    {
        /// <summary>Ends the generator's instrumentation context, which MVC 5 keeps only with positions (BeginContext's): nothing to end.</summary>
        public void EndContext() { }
    }

    public partial class _Views_Shared__jobCustomFieldsList_cshtml
    {
        public string T(string text) { return Libs.Localize(text); }

        public ScriptRequirements Script { get; } = new ScriptRequirements("js");

        /// <summary>Runs the block's Script.Require calls and writes the scripts they named.</summary>
        public IHtmlString ScriptBlock(Action requires)
        {
            requires();
            return Script.Write(VirtualPathUtility.ToAbsolute);
        }
    }
}

namespace ASP
{
    /// <summary>
    /// The HP register page reads a member's value as text (Html.ValueFor into a string); MVC's
    /// ValueFor gives it encoded, so the page's own takes the model's value.
    /// </summary>
    internal static class HPRegisterPageValues
    {
        public static string ValueFor<TProperty>(this System.Web.Mvc.HtmlHelper<BrareTra.RALNOTEC.Web.ViewModels.EmbeddedDeviceHP.RegisterViewModel> html,
            System.Linq.Expressions.Expression<Func<BrareTra.RALNOTEC.Web.ViewModels.EmbeddedDeviceHP.RegisterViewModel, TProperty>> expression)
        {
            return Convert.ToString(System.Web.Mvc.ModelMetadata.FromLambdaExpression(expression, html.ViewData).Model);
        }
    }
}

namespace ASP
{
    public partial class _Views_JobExport_EditExport_cshtml
    {
        /// <summary>The script a button runs when its action succeeds: UpdateUrl goes to the address the data holds under its dataKey.</summary>
        public string PostAction(System.Web.Mvc.WebViewPage page, PAQueueActions action, object data)
        {
            var values = System.Web.Mvc.HtmlHelper.AnonymousObjectToHtmlAttributes(data);
            return "location.href = '" + HttpUtility.JavaScriptStringEncode(Convert.ToString(values[Convert.ToString(values["dataKey"])])) + "';";
        }
    }

    /// <summary>Lists that the precompiled views read from the application.</summary>
    public static class Global_asax
    {
        /// <summary>
        /// The filters a job export can take: the export's own (its criteria) and the signed-in user's saved job searches.
        /// </summary>
        public static System.Collections.Generic.IEnumerable<string> FilteredReportExportersList(string exportName)
        {
            var searches = (BrareTra.RALNOTEC.JobReport.Service.IJobSearchCriteriaService)System.Web.Mvc.DependencyResolver.Current.GetService(typeof(BrareTra.RALNOTEC.JobReport.Service.IJobSearchCriteriaService));
            var user = HttpContext.Current?.User;
            var saved = searches == null || user == null || !user.Identity.IsAuthenticated ? new string[0]
                : searches.ListAllForUser(BrareTra.RALNOTEC.Security.PrincipalExtensions.IntId(user)).Select(s => s.Name);
            return new[] { exportName }.Concat(saved);
        }

        /// <summary>The totals a column can take (none, min, max, …), each allowed for any column action.</summary>
        public static System.Collections.Generic.List<ColumnAggregate> Aggregates()
        {
            return Enum.GetValues(typeof(BrareTra.RALNOTEC.Models.PAAggregationType)).Cast<BrareTra.RALNOTEC.Models.PAAggregationType>()
                .Select(a => new ColumnAggregate { Value = a, Name = a.ToString() }).ToList();
        }

        /// <summary>The drop-down of a column's totals, as given.</summary>
        public static IHtmlString AllRowAggregatesList(IHtmlString dropDown)
        {
            return dropDown;
        }

        /// <summary>The script bundle of the export column rows.</summary>
        public static string BrareTra_RALNOTEC_Web_Scripts_JobExport_exporterinfo()
        {
            return "~/bundles/JobExport/exporterinfo";
        }
    }

    public class ColumnAggregate
    {
        public BrareTra.RALNOTEC.Models.PAAggregationType Value { get; set; }
        public string Name { get; set; }

        public bool IsEnabled(BrareTra.RALNOTEC.Web.ViewModels.JobExport.PAColumnAction action)
        {
            return true;
        }
    }

    public static class WebPageExtensions
    {
        /// <summary>The script tags of a bundle's files.</summary>
        public static IHtmlString BundleTag(System.Web.Mvc.HtmlHelper html, string bundlePath)
        {
            return System.Web.Optimization.Scripts.Render(bundlePath);
        }
    }
}

namespace BrareTra.RALNOTEC.Web
{
    /// <summary>What a button's script does when its action succeeds.</summary>
    public enum PAQueueActions
    {
        UpdateUrl
    }
}
