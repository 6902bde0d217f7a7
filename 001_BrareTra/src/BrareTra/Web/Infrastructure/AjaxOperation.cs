using BrareTra.RALNOTEC.Models;

namespace BrareTra.Web.Infrastructure
{
    /// <summary>
    /// What an ajax action hands its view: the partial to load next and the data for it
    /// (written from the admin site controllers' calls).
    /// </summary>
    public class AjaxResult
    {
        public string PartialId { get; set; }

        public object Data { get; set; }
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
    }
}
