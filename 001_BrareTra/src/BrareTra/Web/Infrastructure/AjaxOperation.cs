using BrareTra.RALNOTEC.Models;

namespace BrareTra.Web.Infrastructure
{
    /// <summary>
    /// What an ajax action hands its view: the partial to load next and the data for it
    /// (written from the admin site controllers' calls).
    /// </summary>
    public class AjaxResult : System.Web.Mvc.ActionResult
    {
        public string PartialId { get; set; }

        public object Data { get; set; }

        public AjaxResultStatus ResultStatus { get; set; }

        /// <summary>
        /// The text the page shows for the answer.
        /// </summary>
        public string StatusMessage { get; set; }

        private System.Web.Mvc.ViewResultBase view;

        /// <summary>
        /// A new answer that the action did its work.
        /// </summary>
        public static AjaxResult Success
        {
            get { return new AjaxResult { ResultStatus = AjaxResultStatus.Success, StatusMessage = ViewActionResult.Success }; }
        }

        /// <summary>
        /// The view when the site has it, else the fallback notification.
        /// </summary>
        public static AjaxResult CheckResult(System.Web.Mvc.ViewResultBase view, AjaxResult fallback)
        {
            fallback.view = view;
            return fallback;
        }

        /// <summary>
        /// Answered as a notification: whether it succeeded, its text and the id it is about (Data).
        /// </summary>
        public override void ExecuteResult(System.Web.Mvc.ControllerContext context)
        {
            if (view != null && (view is System.Web.Mvc.PartialViewResult ? view.ViewEngineCollection.FindPartialView(context, view.ViewName) : view.ViewEngineCollection.FindView(context, view.ViewName, null)).View != null)
            {
                view.ExecuteResult(context);
                return;
            }
            new System.Web.Mvc.JsonResult { Data = new { success = ResultStatus == AjaxResultStatus.Success, message = StatusMessage, id = Data }, JsonRequestBehavior = System.Web.Mvc.JsonRequestBehavior.AllowGet }.ExecuteResult(context);
        }
    }

    /// <summary>
    /// Whether an ajax action did its work.
    /// </summary>
    public enum AjaxResultStatus
    {
        Success,
        Error
    }

    /// <summary>
    /// The errors an ajax form's dialog shows in place of the form.
    /// </summary>
    public enum AjaxFormErrorTypeEnum
    {
        EditImportCannotChangeImporter,
        EditExportCannotChangeExporter
    }

    /// <summary>
    /// Query string parts of the admin site's links.
    /// </summary>
    public static class WebUtility
    {
        public static string ParameterToQueryString(string name, string value)
        {
            return System.Web.HttpUtility.UrlEncode(name) + "=" + System.Web.HttpUtility.UrlEncode(value);
        }
    }

    /// <summary>
    /// A stored task's run as the status view shows it: the task, its latest run and the links to
    /// run it again or stop it (written from the admin site controllers' calls).
    /// </summary>
    public class AjaxOperationStatusOptions
    {
        public PATaskDefinition TaskDefinition { get; set; }

        public int TaskStatusId { get; set; }

        public string RetryJobStartPartialId { get; set; }

        public string StopTaskPartialId { get; set; }

        public bool RepeatJob { get; set; }
    }

    /// <summary>
    /// The plain answer of an ajax action that did its work (written from the admin site
    /// controllers' calls).
    /// </summary>
    public static class ViewActionResult
    {
        public const string Success = "Success";
        public const string Failure = "Failure";
    }
}
