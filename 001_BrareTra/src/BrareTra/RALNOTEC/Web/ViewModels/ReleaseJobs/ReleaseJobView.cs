using System;
using System.Web;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Web.ViewModels.ReleaseJobs
{
    /// <summary>
    /// A failed release as its list shows it, with Retry and Delete (each a form posting the job's id
    /// to the failed jobs page as FailedJobRelease or jobIdForDelete).
    /// </summary>
    public class ReleaseJobView
    {
        public ReleaseJobView(ReleaseJobListItem job, string pageUrl)
        {
            Id = job.ReleaseJobId;
            DocumentName = job.DocumentName;
            ReleasedBy = job.ReleasedBy;
            ReleasedTo = job.ReleasedTo;
            ReleaseStatus = job.ReleaseStatus;
            ReleaseDate = job.ReleaseDate;
            TotalPages = job.TotalPages;
            Retry = Post(pageUrl, "FailedJobRelease", "Retry");
            Delete = Post(pageUrl, "jobIdForDelete", "Delete");
        }

        public int Id { get; set; }

        public string DocumentName { get; set; }

        public string ReleasedBy { get; set; }

        public string ReleasedTo { get; set; }

        public FenvoVoJobStatus ReleaseStatus { get; set; }

        public DateTime ReleaseDate { get; set; }

        public int TotalPages { get; set; }

        public IHtmlString Retry { get; private set; }

        public IHtmlString Delete { get; private set; }

        private IHtmlString Post(string pageUrl, string field, string text)
        {
            return new HtmlString("<form method=\"post\" action=\"" + HttpUtility.HtmlAttributeEncode(pageUrl) + "\"><input type=\"hidden\" name=\"" + field + "\" value=\"" + Id + "\" /><button type=\"submit\">" + text + "</button></form>");
        }
    }
}

namespace BrareTra.RALNOTEC.Web.ViewModels.ReleaseJobs
{
    /// <summary>
    /// The release job a page's script asks GetReleaseJob for (its id). The failed list names it under
    /// Web.Models.ReleaseJobModels; a namespace Web.Models would take the Models.X names the site's
    /// classes give the core models, so it stands here.
    /// </summary>
    public class GetReleaseJobRouteModel
    {
        public long id { get; set; }

        public static implicit operator long(GetReleaseJobRouteModel route)
        {
            return route.id;
        }
    }
}

namespace BrareTra.Model.Enums
{
    /// <summary>The failed list's filters: releases held back (1) or cancelled (0), as its script posts them.</summary>
    public enum ReleaseJobStatus
    {
        Cancel = 0,
        Abeyance = 1
    }
}
