using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.WebResources.Job;
using JobSearchCriteria = BrareTra.RALNOTEC.WebResources.Job.JobSearchCriteria;
using BrareTra.Web.Infrastructure;
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel.DataAnnotations;
using System.Web;

namespace BrareTra.RALNOTEC.Web.ViewModels.Shared
{
    public class JobSearchCriteriaViewModel
    {
        /// <summary>
        /// Rebuilt by JobSearchCriteriaHelper.PopulateModel, which keeps posted search values and
        /// adds fields that have a list of values.
        /// </summary>
        public List<JobCustomFieldSearchCriteriaViewModel> CustomFieldSearches { get; set; }

        public bool HasCriteria
        {
            // Only the nullable filters count here; date range, accounting-pending and
            // custom-field searches never make this true on their own.
            get { return (this.UserId != null || this.UserGroupId != null || this.PrinterId != null || this.PrinterGroupId != null || this.CompanyId != null || this.JobType != null || this.EnhancedColorMatching != null || this.Color != null || this.Duplex != null); }
        }

        public bool HasMultipleCompanies { get; set; }
        public int JobSearchCriteriaId { get; set; }
        public string Name { get; set; }
        public string UserModified { get; set; }
        public DateTime DateModified { get; set; }
        public int OwnerUserId { get; set; }

        /// <summary>
        /// A null value means no filter on that dimension.
        /// </summary>
        public int? UserId { get; set; }
        public int? UserGroupId { get; set; }
        public int? PrinterId { get; set; }
        public int? PrinterGroupId { get; set; }
        public int? CompanyId { get; set; }
        public PAJobType? JobType { get; set; }
        public PABasicFilter? EnhancedColorMatching { get; set; }
        public PABasicFilter? Color { get; set; }
        public PABasicFilter? Duplex { get; set; }

        /// <summary>
        /// Display names for the selected ids, so the view can show them without another lookup.
        /// </summary>
        public string SelectedUsername { get; set; }
        public string SelectedUserGroupName { get; set; }
        public string SelectedPrinterName { get; set; }
        public string SelectedPrinterGroupName { get; set; }
        public string SelectedCompanyName { get; set; }

        public bool OnlyAccountingPending { get; set; }
        public PADateRangeType RangeType { get; set; }
        /// <summary>
        /// Both dates are required only when RangeType is Custom; for other range types they may be
        /// left at their default value.
        /// </summary>
        [RequiredIf("RangeType", PADateRangeType.Custom, false, ErrorMessageResourceType = typeof(JobSearchCriteria), ErrorMessageResourceName = "DateRangeStartMissingError")]
        public DateTime CustomFromDate { get; set; }
        [RequiredIf("RangeType", PADateRangeType.Custom, false, ErrorMessageResourceType = typeof(JobSearchCriteria), ErrorMessageResourceName = "DateRangeEndMissingError")]
        public DateTime CustomToDate { get; set; }

        /// <summary>The pending job search panel's heading of the document name box.</summary>
        public string DocumentNameHeading { get { return "Document"; } }

        /// <summary>The panel's other boxes: the user and the printer searched for, with the names chosen.</summary>
        public List<JobSearchOption> DisplayOptions
        {
            get
            {
                return new List<JobSearchOption>
                {
                    new JobSearchOption { Key = "UserName", Heading = "User", Value = SelectedUsername },
                    new JobSearchOption { Key = "DeviceName", Heading = "Printer", Value = SelectedPrinterName }
                };
            }
        }

        /// <summary>The panel's places to search in documents: this program keeps no document text, so none.</summary>
        public List<JobSearchOption> DropdownOptions { get { return new List<JobSearchOption>(); } }

        /// <summary>The search the panel runs (its hidden action).</summary>
        public string SearchStatus { get; set; }

        /// <summary>
        /// A saved search as the job page runs it (JobController.ModelConverter from its JobSearch): its
        /// company and owner, who sees it, the printed range, colour and simplex jobs, the user and group
        /// (id, name; a fill type 1 none, 2 one), the ids of its companies, groups, users, printers and
        /// copiers, and the page's settings.
        /// </summary>
        public Models.Company Company { get; set; }
        public Models.User Owner { get; set; }
        public JobSearchCriteriaVisibility Visibility { get; set; }
        public DateTime? StartRange { get; set; }
        public DateTime? EndRange { get; set; }
        public bool? IsColour { get; set; }
        public bool? IsSimplex { get; set; }
        public int GroupFillType { get; set; }
        public int UserFillType { get; set; }
        public KeyValuePair<int, string> Group { get; set; }
        public KeyValuePair<int, string> User { get; set; }
        public int? JobStatus { get; set; }
        public PAJobType? OriginalJobType { get; set; }
        public bool ActiveUser { get; set; }
        public int PageSize { get; set; }
        public int PageNumber { get; set; }
        public int ResultView { get; set; }
        public string SortField { get; set; }
        public string SortOrder { get; set; }
        public string Status { get; set; }
        public bool TextView { get; set; }
        public int[] CompanyTypeaheadData { get; set; }
        public int[] GroupTypeaheadData { get; set; }
        public int[] UsersTypeaheadData { get; set; }
        public int[] PrinterTypeaheadData { get; set; }
        public int[] CopierTypeaheadData { get; set; }

        /// <summary>
        /// The job grid's search on the processed time (JobSearchCriteria's SearchJobDate, SearchJobTime,
        /// ProcessFrom, ProcessTo, JobDateInterval) and its text filters (TextFilters).
        /// </summary>
        public bool SearchJobDate { get; set; }
        public bool SearchJobTime { get; set; }
        public DateTime? ProcessFrom { get; set; }
        public DateTime? ProcessTo { get; set; }
        public int[] JobDateInterval { get; set; }
        public int? GroupObjectMapId { get; set; }
        public int? SearchId { get; set; }
        public int? CopyCount { get; set; }
        public string GroupObjectMapFilter { get; set; }
        public string JobTypeFilter { get; set; }
        public string PrinterName { get; set; }
        public string ServerName { get; set; }
        public string DocumentName { get; set; }
        public string UserName { get; set; }
        public string PrintFilename { get; set; }
        public string Location { get; set; }
        public string ShareName { get; set; }
        public string FormName { get; set; }
        public string CopyRange { get; set; }
        public string Department { get; set; }
        public string CustomFieldFilters { get; set; }
        public string CabinetFilters { get; set; }
        public string CostCenter { get; set; }
        public string Notes { get; set; }
        public string AssociatedName { get; set; }
        public string Description { get; set; }
        public string PrincipalName { get; set; }
        public string BarcodeID { get; set; }
        public string CompanyName { get; set; }
        public string RuleName { get; set; }
        public string PrintOrientationFilter { get; set; }

        /// <summary>
        /// The form's text filters by field name.
        /// </summary>
        public Dictionary<string, string> TextFilters()
        {
            return new Dictionary<string, string>
            {
                { "GroupObjectMapFilter", GroupObjectMapFilter }, { "JobTypeFilter", JobTypeFilter }, { "PrinterName", PrinterName }, { "ServerName", ServerName },
                { "DocumentName", DocumentName }, { "UserName", UserName }, { "PrintFilename", PrintFilename }, { "Location", Location }, { "ShareName", ShareName },
                { "FormName", FormName }, { "CopyRange", CopyRange }, { "CopyCount", CopyCount?.ToString() }, { "Department", Department }, { "CustomFieldFilters", CustomFieldFilters },
                { "CabinetFilters", CabinetFilters }, { "CostCenter", CostCenter }, { "Notes", Notes }, { "AssociatedName", AssociatedName }, { "Description", Description },
                { "PrincipalName", PrincipalName }, { "BarcodeID", BarcodeID }, { "CompanyName", CompanyName }, { "RuleName", RuleName }, { "PrintOrientationFilter", PrintOrientationFilter }
            };
        }

        /// <summary>
        /// The job search the form stands for (BaseJobController.ToSearchCriteria).
        /// </summary>
        public static implicit operator Models.JobSearchCriteria(JobSearchCriteriaViewModel model)
        {
            return BaseJobController.ToSearchCriteria(model);
        }

        /// <summary>
        /// The job search the form's saved search stands for (its ids; the records by id only).
        /// </summary>
        public static implicit operator JobSearch(JobSearchCriteriaViewModel model)
        {
            return new JobSearch
            {
                CompanyID = model.CompanyId ?? 0, JobStart = model.StartRange, End = model.EndRange, IsColor = model.IsColour, IsSimplex = model.IsSimplex,
                Group = model.GroupFillType == 2 ? new Models.Group { GroupId = model.Group.Key, Name = model.Group.Value } : null,
                User = model.UserFillType == 2 ? new Models.User { UserId = model.User.Key, UserName = model.User.Value } : null,
                JobStatus = model.JobStatus, JobType = model.JobType, OriginalJobType = model.OriginalJobType, ActiveUser = model.ActiveUser,
                PageSize = model.PageSize, PageNumber = model.PageNumber, ResultView = model.ResultView, SortField = model.SortField, SortOrder = model.SortOrder,
                Status = model.Status, TextView = model.TextView,
                CompanyList = model.CompanyTypeaheadData?.Select(id => new Models.Company { CompanyId = id }).ToList(),
                JobGroupList = model.GroupTypeaheadData?.Select(id => new Models.Group { GroupId = id }).ToList(),
                JobUserList = model.UsersTypeaheadData?.Select(id => new Models.User { UserId = id }).ToList(),
                PrintersList = model.PrinterTypeaheadData?.Select(id => new Models.Printer { DeviceId = id }).ToList(),
                CopiersList = model.CopierTypeaheadData?.Select(id => new Models.Printer { DeviceId = id }).ToList()
            };
        }
    }

    /// <summary>
    /// The job search form's choice of searching by the processed date (DateInterval) or time of day
    /// (TimeInterval): Now, the day or hour up to now, is a checked choice.
    /// </summary>
    public class DateInterval
    {
        public static readonly DateInterval Now = new DateInterval { IsChecked = true };
        public bool IsChecked { get; private set; }
    }

    public class TimeInterval
    {
        public static readonly TimeInterval Now = new TimeInterval { IsChecked = true };
        public bool IsChecked { get; private set; }
    }

    /// <summary>A box or choice of the pending job search panel: its key, heading and value.</summary>
    public class JobSearchOption
    {
        public string Key { get; set; }
        public string Heading { get; set; }
        public string Value { get; set; }
    }
}
