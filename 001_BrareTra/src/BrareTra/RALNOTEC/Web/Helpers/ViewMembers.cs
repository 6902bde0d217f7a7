using System;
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
