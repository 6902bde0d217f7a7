using System.Linq;
using System.Text;
using System.Web;
using System.Web.Mvc;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Web.ViewModels.DataBinding;

namespace BrareTra.RALNOTEC.Web.ViewModels.SecureJobs
{
    /// <summary>
    /// The held jobs tab of ~/Views/SecureJobs/Index: the jobs the page's search finds, each with a
    /// box to tick, and the queue to release the ticked ones to (the page's form posts them to Index).
    /// </summary>
    public class ClientSeqJobsListViewModel : GridViewModelBase
    {
        private readonly JobSearchCriteriaViewModel _status;
        private readonly int _queue;
        private readonly string _user;

        /// <summary>client: the computer jobs came from, which held jobs don't keep (it filters nothing); site: the
        /// status's jobs (the page's model) are found by it already.</summary>
        public ClientSeqJobsListViewModel(string id, string title, JobSearchCriteriaViewModel status, string site, int queue, string client, string user)
            : base(id, title)
        {
            _status = status;
            _queue = queue;
            _user = user;
        }

        public override IHtmlString RenderFilterMenu()
        {
            var filters = new StringBuilder("<p class=\"filter-menu\">").Append(HttpUtility.HtmlEncode(Title)).Append(": ")
                .Append(_status.ReleasableOnly ? "releasable only" : "all states").Append(", ").Append(_status.RangeType);
            if (!string.IsNullOrEmpty(_user))
                filters.Append(", user ").Append(HttpUtility.HtmlEncode(_user));
            return new HtmlString(filters.Append("</p>").ToString());
        }

        public override IHtmlString RenderGrid()
        {
            var queueService = DependencyResolver.Current.GetService<IQueueService>();
            // the jobs the page's model (its CurrentStatus) holds, found by the controller
            var jobs = ((IndexViewModel)_status).SeqJobs;
            var grid = new StringBuilder("<table class=\"table\" id=\"").Append(Id).Append("-grid\"><tr><th></th><th>Name</th><th>Held As</th><th>User</th><th>Time</th><th>Pages</th></tr>");
            foreach (var job in jobs)
            {
                grid.Append("<tr><td><input type=\"checkbox\" name=\"selectedJobIds\" value=\"").Append(job.DocumentId).Append("\"").Append(job.CanRelease ? "" : " disabled").Append(" /></td><td>")
                    .Append(HttpUtility.HtmlEncode(job.Name)).Append("</td><td>").Append(HttpUtility.HtmlEncode(job.HeldAs)).Append("</td><td>")
                    .Append(HttpUtility.HtmlEncode(job.UserName)).Append("</td><td>").Append(job.LogTime).Append("</td><td>").Append(job.Pages).Append("</td></tr>");
            }
            grid.Append("</table><p>").Append(jobs.Count).Append(" held job(s). Release the ticked jobs to <select name=\"queueId\">");
            foreach (var queue in queueService.GetQueues(false).OrderBy(q => q.PrintSpoolName))
                grid.Append("<option value=\"").Append(queue.QueueId).Append("\"").Append(queue.QueueId == _queue ? " selected" : "").Append(">").Append(HttpUtility.HtmlEncode(queue.PrintSpoolName)).Append("</option>");
            return new HtmlString(grid.Append("</select> <button type=\"submit\">Release</button></p>").ToString());
        }
    }
}
