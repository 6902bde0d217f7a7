/*
 * Holds the form data for editing the export task named by TaskId: its name, a required merge
 * code, per-field merge codes, export type and dates, an email flag and a destination.
 * DestinationType is not stored; it is read from Destination, and assigning it replaces
 * Destination with a new object of the matching class.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using BrareTra.RALNOTEC.ImportExport;
using BrareTra.RALNOTEC.JobMerge;
using BrareTra.RALNOTEC.Web.ViewModels.ImportExport;

namespace BrareTra.RALNOTEC.Web.ViewModels.JobMerge
{
    public class EditExportViewModel
    {
        /// <summary>
        /// Both flags start false, so they stay off unless a caller sets them.
        /// </summary>
        public EditExportViewModel()
        {
            HaveCustomFields = false;
            SendEmailNotification = false;
        }

        public int TaskId { get; set; }

        [Required(ErrorMessageResourceType = typeof(BrareTra.RALNOTEC.JobMerge.Resources.JobMerge), ErrorMessageResourceName = "InvalidExportName")]
        public string Name { get; set; }

        /// <summary>
        /// An empty code fails Required with InvalidMergeCode, and a 41-character code fails
        /// MaxLength with InvalidMergeCodeLength.
        /// </summary>
        [Required(ErrorMessageResourceType = typeof(BrareTra.RALNOTEC.JobMerge.Resources.JobMerge), ErrorMessageResourceName = "InvalidMergeCode")]
        [MaxLength(40, ErrorMessageResourceType = typeof(BrareTra.RALNOTEC.JobMerge.Resources.JobMerge), ErrorMessageResourceName = "InvalidMergeCodeLength")]
        public string MergeCode { get; set; }

        public bool HaveCustomFields { get; set; }

        public bool IncludeCustomFields { get; set; }

        public List<CustomFieldViewModel> FieldMergeCodes { get; set; }

        public PAJobMergeExportType ExportType { get; set; }

        public DateTime ExportSince { get; set; }

        public DateTime LastExported { get; set; }

        public bool SendEmailNotification { get; set; }

        public BaseExportDestinationViewModel Destination { get; set; }

        /// <summary>
        /// Reading gives None while Destination is null, otherwise the Destination's own Type.
        /// </summary>
        public PAExportDestinationType DestinationType
        {
            get
            {
                return Destination != null ? Destination.Type : PAExportDestinationType.None;
            }

            // Writing None clears Destination. Any other value builds an instance of the class
            // PAExportDestinationHelper maps it to and assigns it through dynamic, so a mapped
            // class that isn't a BaseExportDestinationViewModel fails at run time. Earlier
            // destination fields are lost, so set the type first.
            set
            {
                // Detecting type by null value and select object as null value.
                if (value == PAExportDestinationType.None)
                {
                    Destination = null;
                    return;
                }

                // Create instance of dynamic class by type value.
                Destination = (dynamic)Activator.CreateInstance(PAExportDestinationHelper.GetDestinationType(value));
            }
        }
    }
}
