using BrareTra.RALNOTEC.ImportExport;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Web.ViewModels.ImportExport;
using BrareTra.RALNOTEC.WebResources.Report;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace BrareTra.RALNOTEC.Web.ViewModels.Shared
{
    /// <summary>
    /// Represents a scheduled report.
    /// </summary>
    public partial class ScheduledReportViewModel : BaseScheduleViewModel
    {
        /// <summary>
        /// Destination model.
        /// </summary>
        public BaseExportDestinationViewModel DestinationModel { get; set; }

        /// <summary>
        /// Destination type.
        /// </summary>
        public PAExportDestinationType DestinationType
        {
            // The base type does not declare DestinationType, so the property is read through
            // dynamic on whatever concrete destination model is assigned; a subtype without it
            // fails only at run time.
            get
            {
                // With no destination model set, the null-conditional yields null and the type
                // falls back to NetworkFolder.
                return
                    ((dynamic) DestinationModel)
                    ?.DestinationType ?? PAExportDestinationType.NetworkFolder;
            }
        }

        /// <summary>
        /// If the report is enabled.
        /// </summary>
        public bool Enabled { get; set; } = true;

        /// <summary>
        /// Name of report.
        /// </summary>
        [Required(
            ErrorMessageResourceName = "ScheduleNameRequireMessage",
            ErrorMessageResourceType = typeof (ScheduledReport))]
        public string Name { get; set; }

        /// <summary>
        /// Id of task.
        /// </summary>
        public int TaskId { get; set; }

        /// <summary>
        /// Id of schedule.
        /// </summary>
        public int ScheduleId { get; set; }

        /// <summary>
        /// Id of the report.
        /// </summary>
        public int ReportId { get; set; }

        /// <summary>
        /// Report type.
        /// </summary>
        public ReportType ReportType { get; set; }

        /// <summary>
        /// If should send an email notification.
        /// </summary>
        public bool SendEmailNotification { get; set; } = true;

        /// <summary>
        /// Valid destinations types.
        /// </summary>
        public List<PAExportDestinationType> ValidDestinationTypes { get; } = 
            new List<PAExportDestinationType>
            {
                PAExportDestinationType.NetworkFolder,
                PAExportDestinationType.FtpUpload
            };
    }
}
