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

        // The edit page's form (ASP EditExport): it posts to the stored export's own address.
        public int Id { get { return ExportId; } }
        public string NextPage { get; set; }
        public string PostUrl { get; set; }
        public bool PostToNewUrl { get; set; }
        /// <summary>No exporter of this program is a template.</summary>
        public bool IsTemplate { get; set; }
        /// <summary>Its destination: the folder its file goes to, or the FTP server's host, port and user.</summary>
        public string ArchiveDirectory { get; set; }
        public string FtpHost { get; set; }
        public int? FtpPort { get; set; }
        public string FtpUser { get; set; }
        /// <summary>No destination of this program has an FTM path; it stays empty.</summary>
        public string FtmPath { get; set; }
        public bool PasswordChanged { get; set; }
        /// <summary>The latest run's message.</summary>
        public string MessageLog { get; set; }
        public bool IsDeleted { get; set; }
        /// <summary>A stored exporter can be started; SettingsAreValid when its settings pass its own validation.</summary>
        public bool Enabled { get; set; }
        public bool SettingsAreValid { get; set; }
        // The settings and column forms: the stored exporter's kind.
        public bool IsEditMode { get { return ExportId != 0; } }
        public int EditedExportTypeID { get { return (int)ExporterType; } }
        public ExporterTypeSelection LastSelectedExportType { get { return new ExporterTypeSelection { Id = (int)ExporterType, UID = ExporterType.ToString() }; } }
        /// <summary>The exporter's kind with the columns it offers to add.</summary>
        public JobExporterKind ExportEntity { get; set; }
        /// <summary>
        /// The column form's names: those of the export's columns, the one to add, and those added with
        /// their keys (index for index).
        /// </summary>
        public List<string> NewFriendlyNames { get; set; } = new List<string>();
        public string ExtraFriendlyName { get; set; }
        public List<string> ExtraFriendlyNames { get; set; } = new List<string>();
        public List<string> ExtraPropertyNames { get; set; } = new List<string>();
        /// <summary>
        /// The column heading text the column form was given.
        /// </summary>
        public string NewHeaderString { get; set; }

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

    public class ExporterTypeSelection
    {
        public int Id { get; set; }
        public string UID { get; set; }
    }

    /// <summary>
    /// A job exporter's kind and the columns offered to add to it (the main job columns a new exporter takes).
    /// </summary>
    public class JobExporterKind
    {
        public PAJobExporterType ExporterType { get; set; }
        public PAJobExportOutputType OutputType { get; set; }
        public List<JobExportColumnChoice> DefaultColumns { get; set; }

        public JobExporterKind GetPAOutputType()
        {
            return this;
        }

        public List<JobExportColumnChoice> GetDefaultColumns()
        {
            return DefaultColumns;
        }

        /// <summary>Every column writes the exporter's own output (its details or its summary).</summary>
        public PAJobExportOutputType GetColumnOutputType(string columnKey)
        {
            return OutputType;
        }
    }

    public class JobExportColumnChoice
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public int SortOrder { get; set; }
        public PAJobExportOutputType OutputType { get; set; }
    }

    public static class JobExporterTypeExtensions
    {
        extension(PAJobExporterType)
        {
            public static PAJobExporterType FromID(int id)
            {
                return (PAJobExporterType)id;
            }
        }

        extension(PAJobExporterType type)
        {
            /// <summary>The form of an exporter's kind, its destination and formats.</summary>
            public string ConfigFormViewPath { get { return "~/Views/JobExport/Exporters/ExporterSettings.cshtml"; } }
            public string ColumnListViewPath { get { return "~/Views/JobExport/ExporterColumns/ColumnListEdit.cshtml"; } }
        }
    }
}
