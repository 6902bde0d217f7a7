using System;

namespace BrareTra.RALNOTEC.Models
{
    /// <summary>
    /// A Device that is also an IModelValidate. The nullable ids (printer, user, profile, queue)
    /// mean "not set" when null, and Config is raw bytes whose layout is tagged by
    /// ConfigFormatVersion. IsEmbedded always reports true, regardless of whether Config holds any
    /// bytes.
    /// </summary>
    public class Copier : Device, IModelValidate
    {
        /// <summary>
        /// Gets or sets the report as printer identifier.
        /// </summary>
        /// <value>
        /// The report as printer identifier.
        /// </value>
        public int? ReportAsPrinterId { get; set; }

        /// <summary>
        /// Gets or sets the report as user identifier.
        /// </summary>
        /// <value>
        /// The report as user identifier.
        /// </value>
        public int? ReportAsUserId { get; set; }

        /// <summary>
        /// Gets or sets the copier profile identifier.
        /// </summary>
        /// <value>
        /// The copier profile identifier.
        /// </value>
        public int? CopierProfileId { get; set; }

        /// <summary>
        /// An embedded copier's registration data and its account and features (JSON; EmbeddedCopier).
        /// </summary>
        public string DeviceCustomData { get; set; }
        public string EmbeddedSettings { get; set; }

        /// <summary>
        /// Gets or sets the copier key.
        /// </summary>
        /// <value>
        /// The copier key.
        /// </value>
        public string CopierKey { get; set; }

        /// <summary>
        /// Gets or sets the parent key.
        /// </summary>
        /// <value>
        /// The parent key.
        /// </value>
        public String ParentKey { get; set; }

        /// <summary>
        /// Gets or sets the release to queue identifier.
        /// </summary>
        /// <value>
        /// The release to queue identifier.
        /// </value>
        public int? ReleaseToQueueId { get; set; }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>
        /// The description.
        /// </value>
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets the type of the copier.
        /// </summary>
        /// <value>
        /// The type of the copier.
        /// </value>
        public PACopierType CopierType { get; set; }

        /// <summary>
        /// Gets or sets the configuration format version.
        /// </summary>
        /// <value>
        /// The configuration format version.
        /// </value>
        public int ConfigFormatVersion { get; set; }

        /// <summary>
        /// Gets or sets the configuration.
        /// </summary>
        /// <value>
        /// The configuration.
        /// </value>
        public byte[] Config { get; set; }

        /// <summary>
        /// The passes and toner coverage a sheet of this copier is priced at.
        /// </summary>
        public decimal Passes { get; set; }
        public decimal TonerCoverage { get; set; }

        /// <summary>
        /// Is embedded config exists.
        /// </summary>
        public bool IsEmbedded { get { return true; } }

        /// <summary>
        /// The organisation unit the copier belongs to (its company).
        /// </summary>
        public int? OrganizationTreeUnitID { get { return CompanyId; } }

        /// <summary>
        /// The maker whose settings the copier's configuration page shows.
        /// </summary>
        public PAEnums.MachineType MachineType
        {
            get { return CopierType == PACopierType.XeroxEmbedded || CopierType == PACopierType.Xerox ? PAEnums.MachineType.Xerox : PAEnums.MachineType.Other; }
        }

        /// <summary>
        /// Validates this.
        /// </summary>
        /// <returns></returns>
        public ValidateResult Validate()
        {

            // Always null, so any code that validates through IModelValidate must treat a null
            // result as possible for copiers.
            return null;
        }
    }
}
