using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.WebResources.Job;
using JobSearchCriteria = BrareTra.RALNOTEC.WebResources.Job.JobSearchCriteria;
using BrareTra.Web.Infrastructure;
using System;
using System.Collections.Generic;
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
    }

    /// <summary>A box or choice of the pending job search panel: its key, heading and value.</summary>
    public class JobSearchOption
    {
        public string Key { get; set; }
        public string Heading { get; set; }
        public string Value { get; set; }
    }
}
