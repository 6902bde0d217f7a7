using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Mvc;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Web.ViewModels;
using BrareTra.RALNOTEC.Web.ViewModels.Shared;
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
                .Select(f => new CustomFieldValue { FieldId = f.FieldId, ValueId = f.SelectedValueId, ParentValueId = f.ParentValueId, Code = f.Code })
                .ToList();
            var result = _jobService.BulkCreateJobFromPending(jobIds, values);
            return Task.FromResult<ActionResult>(Json(new { Success = result.Success, Errors = result.Errors.Select(e => e.Message) }));
        }

        [HttpGet]
        public ActionResult Index()
        {
            return View();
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
