/*
 * Holds the form for creating a job-merge export: its name, merge code, custom-field flags, export
 * type and where the output goes. The Destination and DestinationType properties share the single
 * destination field. DestinationType reads and writes the destination object's own Type, and the
 * Destination getter hands back the object only when that Type is a recognised kind.
 */
namespace BrareTra.RALNOTEC.Web.ViewModels.JobMerge
{
    using System.ComponentModel.DataAnnotations;
    using BrareTra.RALNOTEC.ImportExport;
    using BrareTra.RALNOTEC.JobMerge;
    using BrareTra.RALNOTEC.JobMerge.Resources;
    using BrareTra.RALNOTEC.Web.ViewModels.ImportExport;

    public class CreateExportViewModel
    {
        private string name;
        private string mergeCode;
        /// <summary>
        /// HaveCustomFields and IncludeCustomFields are independent; nothing here forces
        /// IncludeCustomFields off when HaveCustomFields is false.
        /// </summary>
        private bool haveCustomFields;
        private bool includeCustomFields;
        private PAJobMergeExportType exportType;
        private BaseExportDestinationViewModel destination;
        [Required(ErrorMessageResourceType = typeof(JobMerge), ErrorMessageResourceName = nameof(JobMerge.InvalidExportName))]
        public string Name
        {
            get
            {
                return this.name;
            }

            set
            {
                this.name = value;
            }
        }

        /// <summary>
        /// Unlike CompanyViewModel, missing codes and codes over 40 characters get separate
        /// messages.
        /// </summary>
        [Required(ErrorMessageResourceType = typeof(JobMerge), ErrorMessageResourceName = nameof(JobMerge.InvalidMergeCode))]
        [MaxLength(40, ErrorMessageResourceType = typeof(JobMerge), ErrorMessageResourceName = nameof(JobMerge.InvalidMergeCodeLength))]
        public string MergeCode
        {
            get
            {
                return this.mergeCode;
            }

            set
            {
                this.mergeCode = value;
            }
        }

        public bool HaveCustomFields
        {
            get
            {
                return this.haveCustomFields;
            }

            set
            {
                this.haveCustomFields = value;
            }
        }

        public bool IncludeCustomFields
        {
            get
            {
                return this.includeCustomFields;
            }

            set
            {
                this.includeCustomFields = value;
            }
        }

        public PAJobMergeExportType ExportType
        {
            get
            {
                return this.exportType;
            }

            set
            {
                this.exportType = value;
            }
        }

        public BaseExportDestinationViewModel Destination
        {
            get
            {
                // The early return means a null destination yields null, whatever member the
                // default enum value happens to be.
                if (this.destination == null)
                {
                    return null;
                }

                // Only SFTP, FTP, Email and Local return the stored object. Any other Type, such
                // as a numeric value cast to the enum with no named member, makes the getter
                // return null even though the field still holds an object.
                switch (this.DestinationType)
                {
                    case PAExportDestinationType.SFTP:
                        return this.destination;
                    case PAExportDestinationType.FTP:
                        return this.destination;
                    case PAExportDestinationType.Email:
                        return this.destination;
                    case PAExportDestinationType.Local:
                        return this.destination;
                    default:
                        return null;
                }
            }

            // The value is stored as given, including null, with no check of its Type.
            set
            {
                this.destination = value;
            }
        }

        public PAExportDestinationType DestinationType
        {
            get
            {
                // With no destination this yields the enum's default, the value zero.
                return this.destination == null ? default(PAExportDestinationType) : this.destination.Type;
            }

            // The value is written through to the destination's Type, so it is dropped when no
            // destination exists yet. A DestinationType assigned before Destination is lost.
            set
            {
                if (this.destination != null)
                {
                    this.destination.Type = value;
                }
            }
        }
    }
}
