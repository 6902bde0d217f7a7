using System.Collections.Generic;

using System;
using System.ComponentModel.DataAnnotations;
using BrareTra.RALNOTEC.Web.ViewModels.Shared;
using BrareTra.RALNOTEC.JobExport;
using BrareTra.RALNOTEC.WebResources;

namespace BrareTra.RALNOTEC.Web.ViewModels.JobExport
{
    /// <summary>
    /// Edit page model for a stored export report, filled by the export mappers and posted back
    /// when saving.
    /// </summary>
    public class EditExportViewModel
    {
        public string CharactersToStrip { get; set; }
        public bool ConfirmationRequired { get; set; }
        public string DateFormat { get; set; }
        public int DecimalPlaces { get; set; }
        public Models.PATaskState? CurrentState { get; set; }
        /// <summary>
        /// Read through ExporterViewModel, so reading it before that is set throws a null reference
        /// error.
        /// </summary>
        public PAJobExporterType ExporterType { get { return this.ExporterViewModel.ExporterType; } }
        public BaseJobExporterViewModel ExporterViewModel { get; set; }
        public int ExportId { get; set; }
        public bool IsSchedulable { get; set; }
        /// <summary>
        /// A report cannot be saved without a name; the name becomes the report title when mapped
        /// back.
        /// </summary>
        [Required(ErrorMessageResourceType = typeof(BrareTra.RALNOTEC.WebResources.JobExport.EditExport), ErrorMessageResourceName = "NameMissingError")]
        public string Name { get; set; }
        public bool SendEmailNotification { get; set; }
        public string TimeFormat { get; set; }
        public List<System.Web.Mvc.SelectListItem> ValidDateFormats { get; set; }
        public List<System.Web.Mvc.SelectListItem> ValidTimeFormats { get; set; }
        public List<JobExportColumnViewModel> Columns { get; set; }
        public JobSearchCriteriaViewModel SearchCriteriaModel { get; set; }       
        /// <summary>
        /// Template copied by the page for a hidden placeholder column.
        /// </summary>
        public JobExportColumnViewModel DummyColumnTemplate { get; set; }
        /// <summary>
        /// Template copied by the page when the user adds a normal column.
        /// </summary>
        public JobExportColumnViewModel RegularColumnTemplate { get; set; }
        public PAJobExportOutputType ReportType { get; set; }

        public EditExportViewModel()
        {
        }
                                                          
        /// <summary>
        /// Formats the search start date for display.
        /// </summary>
        /// <returns></returns>
        public string GetFormattedDate()
        {
            // The search's custom range start.
            return this.SearchCriteriaModel.CustomFromDate.ToString("dd MMM yyyy");
        }

        /// <summary>
        /// Formats the search start time for display.
        /// </summary>
        /// <returns></returns>
        public string GetFormattedTime()
        {
            // Uses the first valid time format, so the order of that list decides how the time is
            // shown.
            return this.SearchCriteriaModel.CustomFromDate.ToString(Models.GeneralSettings.SupportedTimeFormats[0]);
        }
    }
}
