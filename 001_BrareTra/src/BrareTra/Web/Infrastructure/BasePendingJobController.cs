using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Mvc;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.QueryManager.Models;
using Column = BrareTra.RALNOTEC.QueryManager.Models.NavigationHeaders;
using BrareTra.RALNOTEC.Security;
using BrareTra.RALNOTEC.Web.ViewModels;
using BrareTra.RALNOTEC.Web.ViewModels.Shared;
using BRAVOVIO.Tools.Entities;
using Newtonsoft.Json;
using NLog;

namespace BrareTra.Web.Infrastructure
{
    /// <summary>
    /// Base of the pending (held) job screens: the page and the list of pending jobs a search
    /// finds, through the job service. The screens are a signed-in user's.
    /// </summary>
    [AuthorizeQUASATOSecurity]
    public abstract class BasePendingJobController : BaseController
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        protected readonly IJobService _jobService;

        protected readonly ICustomFieldService _customFieldService;

        private readonly IUserService _userService;

        protected BasePendingJobController(IJobService jobService, ICustomFieldService customFieldService, IUserService userService)
        {
            _jobService = jobService;
            _customFieldService = customFieldService;
            _userService = userService;
        }

        /// <summary>
        /// The signed-in user (the login name is a network name or a PIN).
        /// </summary>
        protected User _activeUserInfo
        {
            get { return _userService.GetByNetworkName(CurrentUser.UserName) ?? _userService.GetByPIN(CurrentUser.UserName); }
        }

        /// <summary>
        /// The signed-in user, as the pending job updates are told to.
        /// </summary>
        protected User BrareTraUser
        {
            get { return _activeUserInfo; }
        }

        /// <summary>
        /// The method's result for the argument, or the type's default when it throws.
        /// </summary>
        protected T ExecuteWebMethodIgnoringAnyExceptions<T>(System.Func<string, T> method, string argument)
        {
            try
            {
                return method(argument);
            }
            catch (System.Exception x)
            {
                Logger.Debug(x, "ignored");
                return default(T);
            }
        }

        /// <summary>
        /// Saves the pending jobs listed (a JSON array of ids) as jobs with the chosen custom field
        /// values; with forCurrentUserOnly, only when all of them are the signed-in user's.
        /// </summary>
        protected Task<ActionResult> BulkAddCustomFields(string serializedJobsToUpdate, List<ChangeCustomFieldViewModel> fields, bool forCurrentUserOnly)
        {
            var jobIds = JsonConvert.DeserializeObject<List<int>>(serializedJobsToUpdate ?? "[]") ?? new List<int>();
            if (forCurrentUserOnly && !_jobService.CheckPendingJobsBelongToUser(jobIds, _activeUserInfo.UserId))
                return Task.FromResult<ActionResult>(new HttpStatusCodeResult(403));

            var values = (fields ?? new List<ChangeCustomFieldViewModel>())
                .Select(f => f.SelectedValueId > 0 ? _customFieldService.GetFieldValue(f.SelectedValueId) : new CustomFieldValue { FieldId = f.FieldId, ValueId = f.SelectedValueId, ParentValueId = f.ParentValueId, Code = f.Code ?? f.NonValidatedValue })
                .ToList();
            var result = _jobService.BulkCreateJobFromPending(jobIds, values);
            return Task.FromResult<ActionResult>(Json(new { Success = result.Success, Errors = result.Errors.Select(e => e.Message) }));
        }

        /// <summary>
        /// The list of pending jobs (page Page, sorted by Sp, St "Desc" or "Asc", K found in the
        /// document or user name), with View Job, Approve and Reject for each.
        /// </summary>
        [HttpGet]
        public ActionResult Index(int? Page, string St, string Sp, string K)
        {
            ViewData["Headers"] = new List<Column>
            {
                new Column("Submitted", "SubmittedDate"),
                new Column("User", "UserName"),
                new Column("Document", "DocumentName"),
                new Column("Printer", "DeviceName")
            };
            ViewData["SortType"] = St == "Asc" ? "Asc" : "Desc";
            ViewData["SortProperty"] = typeof(PendingJobQueryModel).GetProperty(Sp ?? "") == null ? "SubmittedDate" : Sp;
            ViewData["SearchTerms"] = K ?? "";
            FillIndexViewData(Page ?? 1);
            return View();
        }

        /// <summary>
        /// ViewData "Entities": page of all users' pending jobs (as Index's ViewData asks), and the pager.
        /// </summary>
        protected virtual void FillIndexViewData(int page)
        {
            var entities = PendingJobPage(0, j => new PendingJobQueryModel(j), page);
            ViewData["ModelPager"] = new PagingInfo { PageIndex = entities.PageNumber - 1, PageSize = IndexPageSize, TotalItems = entities.TotalItemCount };
        }

        protected const int IndexPageSize = 25;

        /// <summary>
        /// The page of the user's pending jobs (all users' for 0) as Index's ViewData asks, set as "Entities".
        /// </summary>
        protected IEntityPagedList<T> PendingJobPage<T>(int userId, System.Func<PendingJobListItem, T> toRow, int page) where T : PendingJobQueryModel
        {
            int total;
            var terms = (string)ViewData["SearchTerms"];
            var sort = typeof(T).GetProperty((string)ViewData["SortProperty"]);
            var rows = _jobService.SearchPendingJobs(new PendingJobSearchCriteria { UserId = userId }, null, out total).Select(toRow)
                .Where(j => terms == "" || (j.DocumentName ?? "").IndexOf(terms, System.StringComparison.OrdinalIgnoreCase) >= 0 || (j.UserName ?? "").IndexOf(terms, System.StringComparison.OrdinalIgnoreCase) >= 0);
            rows = (string)ViewData["SortType"] == "Asc" ? rows.OrderBy(j => sort.GetValue(j)) : rows.OrderByDescending(j => sort.GetValue(j));
            var entities = new EntityPagedList<T>(rows, page, IndexPageSize);
            ViewData["Entities"] = entities;
            return entities;
        }

        /// <summary>
        /// The signed-in user may act on the pending job: it is their own, or they manage job accounting.
        /// </summary>
        protected bool MayHandlePendingJob(PendingJob job)
        {
            return job != null && (job.UserId == _activeUserInfo.UserId || User.HasAnyPolicy(PAPolicies.CanManageJobAccounting));
        }

        /// <summary>
        /// View Job: the pending job as its owner sees it before it is printed.
        /// </summary>
        [HttpGet]
        public ActionResult Details(int id)
        {
            var job = _jobService.GetPendingJob(id);
            if (!MayHandlePendingJob(job))
                return HttpNotFound();
            var viewModel = BrareTra.RALNOTEC.Web.ViewModels.MyPendingJobs.EditViewModel.CreateAsync(_customFieldService, _userService.GetById(job.UserId, false), _jobService, id).Result;
            return View("~/Views/MyPendingJobs/Edit.cshtml", viewModel);
        }

        /// <summary>
        /// One page of the pending jobs the criteria find (user and date range); the url and the
        /// counter name the request in the log.
        /// </summary>
        protected PA7WebGridPage BuildIndexViewModel(JobSearchCriteriaViewModel criteriaViewModel, PagingInfo pagingInfo, string url, ViewModelStatsCounter counter)
        {
            var watch = Stopwatch.StartNew();
            var page = _JobListViewModel.CreateAsync(_jobService, criteriaViewModel, pagingInfo).Result;
            Logger.Debug("{0}: {1} of {2} pending jobs in {3} ms ({4})", counter.Name, page.Items.Count(), page.TotalItemCount, watch.ElapsedMilliseconds, url);
            return page;
        }
    }

    /// <summary>
    /// Names the action whose view model build is logged (BuildIndexViewModel).
    /// </summary>
    public class ViewModelStatsCounter
    {
        public ViewModelStatsCounter(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }
}
