/*
 * Shared actions for controllers that show job reports through configurable data views. JobList
 * first fills in the search criteria from the user's settings: own jobs only, the saved page, and
 * a time window in the user's time zone. It then runs the search through the job search service
 * and reads the results, total count and selected columns back from that service's
 * SearchParameters into ViewBag. When the view has no text column, any posted filter is cleared
 * and a message is shown. The two static methods map the search form to and from
 * JobSearchCriteria. The remaining actions serve the data view list, the column editor and a JSON
 * description of one data view.
 */
namespace BrareTra.Web.Infrastructure
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using BrareTra.RALNOTEC.DataLayer;
    using BrareTra.RALNOTEC.JobQueryBuilder;
    using BrareTra.RALNOTEC.JobReport;
    using BrareTra.RALNOTEC.Models;
    using BrareTra.RALNOTEC.Web.ViewModels;
    using BrareTra.RALNOTEC.Web.ViewModels.Shared;
    using BrareTra.RALNOTEC.Web.ViewModels.JobDataView;
    using System.Web.UI;
    using System.Web.Mvc;
    using BrareTra.RALNOTEC.Security;
    using BrareTra.RALNOTEC.Utilities;
    using System.Web.UI.WebControls;

    /// <summary>
    /// Base job view controller
    /// </summary>
    public abstract class BaseJobController : InlineUpdateController
    {
        /// <summary>
        /// Injected services available to derived controllers; the constructor sets each one once
        /// and nothing here replaces them.
        /// </summary>
        protected readonly ICustomFieldService _customFieldService;
        protected readonly IJobDataViewService _jobDataViewService;
        protected readonly IJobSearchService _jobSearchService;
        protected readonly ISettingsRetrieveService _settingsService;
        protected readonly IJobService _jobService;
        protected readonly IJobColumnService _columnService;

        public BaseJobController(IJobService jobService, ICustomFieldService customFieldService, IJobSearchService jobSearchService, IJobDataViewService jobDataViewService, IJobColumnService columnService, ISettingsRetrieveService settingsService)
        {
            _jobService = jobService;
            _customFieldService = customFieldService;
            _jobSearchService = jobSearchService;
            _jobDataViewService = jobDataViewService;
            _columnService = columnService;
            _settingsService = settingsService;

        }

        /// <summary>
        /// Job report search grid filtered on jobDataViewId
        /// </summary>
        /// <param name="criteriaViewModel">Search filter for grid - only partial returned from control</param>
        /// <param name="jobDataViewId">JobDataViewId used to map search results</param>
        /// <param name="pagingInfo">Sorting and paging info</param>
        /// <returns>Partial view result of job search grid</returns>
        [AjaxOrChildActionOnly]
        public ActionResult JobList(JobSearchCriteriaViewModel criteriaViewModel, int jobDataViewId, PagingInfo pagingInfo)
        {
            // Always 0 here, so the adjustment further down runs whenever Skip is set to a nonzero
            // value.
            int startingIndex = 0;

            // Users without system-wide records see only their own jobs; this overwrites any
            // UserId the form posted.
            if (User.GetUserSettings().RecordSystemWide == false)
            {
                criteriaViewModel.UserId = User.IntId();
            }

            // Neither a skip nor a page index was sent, so the user's last page is restored: a
            // saved page 3 with PageSize 25 gives Skip (3 - 1) * 25 = 50.
            if (pagingInfo.Skip == null && pagingInfo.PageIndex == null)
            {
                pagingInfo.Skip = (_settingsService.GetRecentUserPageNumber(User.IntId()) - 1) * pagingInfo.PageSize;
            }

            
            

            // The view receives the same system-wide flag that decided the UserId restriction
            // above.
            ViewBag.RecordSystemWide = User.GetUserSettings().RecordSystemWide;

            
            


// tracks if we are searching by datetime and performs search on user's time instead of server time
            if(User.GetUserSettings().TimeZoneOverride)
            {
                // The user's clock is UTC shifted back by TimeOffset minutes; an offset of 300 at
                // 17:30 UTC gives 12:30.
                DateTime userTime = DateTime.UtcNow.AddMinutes(-User.GetUserSettings().TimeOffset);
                int jobTimeInterval = userTime.Hour;
                criteriaViewModel.SearchJobDate = DateInterval.Now.IsChecked;
                criteriaViewModel.SearchJobTime = TimeInterval.Now.IsChecked;
                // The window runs from one hour before the user's time up to that time, except in
                // the midnight hour, where ProcessFrom equals ProcessTo. At 12:30 the window is
                // 11:30 to 12:30; at 00:20 it is 00:20 to 00:20.
                criteriaViewModel.ProcessFrom = userTime.AddMinutes(jobTimeInterval != 0 ? -60 : 0);
                criteriaViewModel.ProcessTo = userTime;

                // When no interval was posted, the criteria get seven entries, all set to 1.
                if (criteriaViewModel.JobDateInterval == null)
                {
                    criteriaViewModel.JobDateInterval = new int[7] { 1, 1, 1, 1, 1, 1, 1 };
                }
            }
            
            // With startingIndex at 0, this moves the window on by one and widens it by one: Skip
            // 50 and Take 25 become Skip 51 and Take 26.
            if (pagingInfo.Skip != null && startingIndex != pagingInfo.Skip)
            {
                pagingInfo.Skip = pagingInfo.Skip.Value - startingIndex + 1;
                pagingInfo.Take = pagingInfo.Take + 1;
            }

            // Columns of the chosen data view; they go both to the search and to the view.
            var columns = _jobDataViewService.GetColumns(new { jobDataViewId = jobDataViewId });

            // SearchJobs leaves its outcome in SearchParameters rather than returning it, so the
            // reads of Results, TotalRecords and SelectColumns must come after this call.
            _jobSearchService.SearchJobs(jobDataViewId, criteriaViewModel, pagingInfo, columns);
            ViewBag.Columns = columns;
            ViewBag.Jobs = _jobSearchService.SearchParameters.Results;
            ViewBag.TotalJobs = _jobSearchService.SearchParameters.TotalRecords;

            bool hasText = false;
            // hasText ends true when at least one selected column has the type "text" or "none".
            if (_jobSearchService.SearchParameters.SelectColumns.Count > 0)
            {
                foreach (string column in _jobSearchService.SearchParameters.SelectColumns.Keys) // goes through the keys of the dictionary, which are the names of the data fields
                {
                    if (_jobSearchService.SearchParameters.SelectColumns[column].Type == "text" || _jobSearchService.SearchParameters.SelectColumns[column].Type == "none") // only apply text filters to data fields that intake text (resource names and visible user input)
                    {
                        hasText = true; // boolean indicating that at least one column intakes text
                    }
                }
            }

            // if no columns are specified by the view, or if text fields are not specified, a specific message will appear preventing the use of filters, and all filters will be cleared
            // no message will appear if the user is not using a filter
            if (_jobSearchService.SearchParameters.SelectColumns.Count == 0 || !hasText)
            {
                // The search above already ran with these filters. Clearing them in the else
                // branch therefore changes only the model the partial shows, not the results
                // already placed in ViewBag.
                if (criteriaViewModel.GroupObjectMapFilter == null &&
                    criteriaViewModel.GroupObjectMapId == null &&
                    criteriaViewModel.JobTypeFilter == null &&
                    criteriaViewModel.Duplex == null &&
                    criteriaViewModel.SearchId == null &&
                    criteriaViewModel.PrinterName == null &&
                    criteriaViewModel.ServerName == null &&
                    criteriaViewModel.DocumentName == null &&
                    criteriaViewModel.UserName == null &&
                    criteriaViewModel.PrintFilename == null &&
                    criteriaViewModel.Location == null &&
                    criteriaViewModel.Color == null &&
                    criteriaViewModel.ShareName == null &&
                    criteriaViewModel.FormName == null &&
                    criteriaViewModel.CopyRange == null &&
                    criteriaViewModel.CopyCount == null &&
                    criteriaViewModel.Department == null &&
                    criteriaViewModel.CustomFieldFilters == null &&
                    criteriaViewModel.CabinetFilters == null &&
                    criteriaViewModel.CostCenter == null &&
                    criteriaViewModel.Notes == null &&
                    criteriaViewModel.AssociatedName == null &&
                    criteriaViewModel.Description == null &&
                    criteriaViewModel.PrincipalName == null &&
                    criteriaViewModel.BarcodeID == null &&
                    criteriaViewModel.CompanyName == null &&
                    criteriaViewModel.RuleName == null &&
                    criteriaViewModel.PrintOrientationFilter == null &&
                    criteriaViewModel.CopyRange == null )
                    {
                        // do nothing
                    }
                else
                {
                    // This branch and the final return render the same partial with the criteria
                    // model; here the model goes back with its filters emptied.
                    ViewBag.Message = "Filtering is not supported in this report.";
                    criteriaViewModel.GroupObjectMapFilter = null;
                    criteriaViewModel.GroupObjectMapId = null;
                    criteriaViewModel.JobTypeFilter = null;
                    criteriaViewModel.Duplex = null;
                    criteriaViewModel.SearchId = null;
                    criteriaViewModel.PrinterName = null;
                    criteriaViewModel.ServerName = null;
                    criteriaViewModel.DocumentName = null;
                    criteriaViewModel.UserName = null;
                    criteriaViewModel.PrintFilename = null;
                    criteriaViewModel.Location = null;
                    criteriaViewModel.Color = null;
                    criteriaViewModel.ShareName = null;
                    criteriaViewModel.FormName = null;
                    criteriaViewModel.CopyRange = null;
                    criteriaViewModel.CopyCount = null;
                    criteriaViewModel.Department = null;
                    criteriaViewModel.CabinetFilters = null;
                    criteriaViewModel.CostCenter = null;
                    criteriaViewModel.CustomFieldFilters = null;
                    criteriaViewModel.Notes = null;
                    criteriaViewModel.AssociatedName = null;
                    criteriaViewModel.Description = null;
                    criteriaViewModel.PrincipalName = null;
                    criteriaViewModel.BarcodeID = null;
                    criteriaViewModel.CompanyName = null;
                    criteriaViewModel.RuleName = null;
                    criteriaViewModel.PrintOrientationFilter = null;
                    criteriaViewModel.CopyRange = null;
                    return PartialView("Partials/_JobViewHandlerSliced", criteriaViewModel);
                }
            }
            return PartialView("Partials/_JobViewHandlerSliced", criteriaViewModel);
        }

        /// <summary>
        /// The job search's criteria for the search form's (a date range only when it is Custom's).
        /// </summary>
        internal static JobSearchCriteria ToSearchCriteria(JobSearchCriteriaViewModel model)
        {
            // Only a Custom range carries its own dates; every other range type sends null start
            // and end dates. Text filters travel as the dictionary from TextFilters(), which
            // ToSearchCriteriaViewModel turns back into properties.
            bool custom = model.RangeType == PADateRangeType.Custom;
            return new JobSearchCriteria
            {
                UserId = model.UserId, UserGroupId = model.UserGroupId, PrinterId = model.PrinterId, PrinterGroupId = model.PrinterGroupId,
                CompanyId = model.CompanyId, JobType = model.JobType, EnhancedMatchingDevice = model.EnhancedColorMatching,
                ColorDevice = model.Color, DuplexDevice = model.Duplex, OnlyAccountingPending = model.OnlyAccountingPending,
                RangeType = model.RangeType, DatePrintedStart = custom ? model.CustomFromDate : (DateTime?)null, DatePrintedEnd = custom ? model.CustomToDate : (DateTime?)null,
                SearchJobDate = model.SearchJobDate, SearchJobTime = model.SearchJobTime, ProcessFrom = model.ProcessFrom, ProcessTo = model.ProcessTo,
                JobDateInterval = model.JobDateInterval, TextFilters = model.TextFilters()
            };
        }

        /// <summary>
        /// The search form of a job search's criteria (the date range only when it is Custom's).
        /// </summary>
        internal static JobSearchCriteriaViewModel ToSearchCriteriaViewModel(JobSearchCriteria criteria)
        {
            // Non-custom ranges, and custom ranges missing a date, put DateTime.MinValue in the
            // form's date fields.
            bool custom = criteria.RangeType == PADateRangeType.Custom;
            var model = new JobSearchCriteriaViewModel
            {
                UserId = criteria.UserId, UserGroupId = criteria.UserGroupId, PrinterId = criteria.PrinterId, PrinterGroupId = criteria.PrinterGroupId,
                CompanyId = criteria.CompanyId, JobType = criteria.JobType, EnhancedColorMatching = criteria.EnhancedMatchingDevice,
                Color = criteria.ColorDevice, Duplex = criteria.DuplexDevice, OnlyAccountingPending = criteria.OnlyAccountingPending, RangeType = criteria.RangeType,
                CustomFromDate = custom ? criteria.DatePrintedStart ?? DateTime.MinValue : DateTime.MinValue,
                CustomToDate = custom ? criteria.DatePrintedEnd ?? DateTime.MinValue : DateTime.MinValue,
                SearchJobDate = criteria.SearchJobDate, SearchJobTime = criteria.SearchJobTime, ProcessFrom = criteria.ProcessFrom, ProcessTo = criteria.ProcessTo,
                JobDateInterval = criteria.JobDateInterval
            };
            // the text filters back into the form's fields of their names (ToSearchCriteria's TextFilters)
            foreach (var filter in (criteria.TextFilters ?? new Dictionary<string, string>()).Where(f => f.Value != null))
            {
                // Each non-null text filter is written to the view model property of the same
                // name, with the string converted to that property's type using the invariant
                // culture; a key such as PrinterName sets PrinterName. A key that names no
                // property leaves field null. The null-conditional call then skips SetValue
                // together with its argument, so no converter is looked up.
                var field = typeof(JobSearchCriteriaViewModel).GetProperty(filter.Key);
                field?.SetValue(model, System.ComponentModel.TypeDescriptor.GetConverter(field.PropertyType).ConvertFromInvariantString(filter.Value));
            }
            return model;
        }




        [AjaxOrChildActionOnly()]
        [HttpGet()]
        public ActionResult DataViews(int jobDataViewId)
        {

            // Builds one list item per data view the user can see. The item for jobDataViewId is
            // marked Active, and each view's name serves as both Text and Value.
            var jobDataViews = _jobDataViewService.GetAllDataViewsForUser(User.IntId());

            var jobDataViewList = new List<JobDataViewListItem>();
            foreach (var item in jobDataViews)
            {
                jobDataViewList.Add(new JobDataViewListItem()
                    {
                        DefaultView = item.IsDefault,
                        Active = item.JobDataViewId == jobDataViewId,
                        Text = item.Name,
                        Value = item.Name,
                        JobViewId = item.JobDataViewId
                    });
            }

            // The current data view id also reaches the partial through ViewBag.
            ViewBag.DataView = jobDataViewId;

            return PartialView("_JobList", jobDataViewList);
        }

        [HttpGet()]
        [AjaxOrChildActionOnly()]
        public ActionResult AddRemoveColumns(int jobDataViewId, NavigationHeaders navigation)
        {
            var dataView = _jobDataViewService.GetById(jobDataViewId);

            // The editor gets the view's current columns alongside the full column list from the
            // column service, together with the caller's navigation headers.
            var addRemove = new AddRemoveColumnsViewModel
            {
                DataViewId = dataView.JobDataViewId,
                Columns = dataView.JobColumns,
                AvailableColumns = _columnService.ListColumns(),
                Name = dataView.Name,
                Navigation = navigation
            };

            ViewBag.DataView = jobDataViewId;

            return PartialView("Partials/_AddRemoveColumns", addRemove);
        }

        [HttpGet()]
        [AjaxOrChildActionOnly()]
        public ActionResult AddRemoveColumnsList(int jobDataViewId)
        {
            var dataView = _jobDataViewService.GetById(jobDataViewId);

           

            // Renders only the column list, passing the data view itself as the model.
            return PartialView("Partials/_DataViewColumnsList", dataView);
        }

        [HttpGet()]
        [AjaxOnly()]
        public ActionResult GetDataView(int dataViewId)
        {
            var dataView = _jobDataViewService.GetDataView(dataViewId);

            // A CreatedDate of DateTime.MinValue is treated as unset and reported as the server's
            // local current time.
            if (dataView.CreatedDate == DateTime.MinValue)
            {
                dataView.CreatedDate = DateTime.Now;
            }

            // JsonRequestBehavior.AllowGet is required for MVC to return JSON to this GET action.
            // DefaultDataView is true when dataView.Users.DefaultJobView equals this view's Id.
            // Each column's DataTypeId is Label when the custom field service finds a field by the
            // column's name, and None otherwise; this costs one GetField call per column.
            return Json(new
            {
                Id = dataView.Id,
                Name = dataView.Name,
                ReportId = dataView.ReportId,
                CreatedDate = dataView.CreatedDate,
                DefaultDataView = dataView.Users.DefaultJobView == dataView.Id,
                Columns = dataView.Columns.Select(c => new
                {
                    IsCustom = c.IsCustom,
                    CustomFieldId = c.CustomFieldId,
                    IsDesending = c.SortDirection == PASortDirection.Descending,
                    IsSortable = c.IsSortable,
                    IsVisible = c.IsVisible,
                    Order = c.Order,
                    RowOrder = c.RowOrder,
                    Sort = c.Sort,
                    SortDirection = c.SortDirection,
                    ColumnName = c.ColumnName,
                    HideOnFilter = c.HideOnFilter,
                    HeaderText = c.HeaderText,
                    ColumnSize = c.ColumnSize,
                    DataTypeId = _customFieldService.GetField(c.ColumnName) == null ? ((int)DataBoundFieldType.None) : ((int)DataBoundFieldType.Label),
                    JobDataViewColumnId = c.JobDataViewColumnId
                })
            }, JsonRequestBehavior.AllowGet);
        }
    }
}
