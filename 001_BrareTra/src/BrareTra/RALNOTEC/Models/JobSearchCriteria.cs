/*
 * Holds a saved print-job filter covering a printed-date range with a range type and time zone, a
 * printer or printer group, a user or user group, a job type, device capability filters and
 * custom-field conditions, along with owner and modification data. Each criteria object and each
 * custom-field condition validates itself by passing itself to the ToValidateResult extension.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace BrareTra.RALNOTEC.Models
{
    public class JobSearchCriteria : IModelValidate
    {
        /// <summary>
        /// For Entity use only
        /// </summary>
        [XmlIgnore]
        public int JobSearchCriteriaId { get; set; }
        /// <summary>
        /// For Entity use only
        /// </summary>
        [XmlIgnore]
        internal string JobSearchCriteriaBlob { get; set; }
        public int? CompanyId { get; set; }
        public string Name { get; set; }
        public string UserModified { get; set; }
        public DateTime DateModified { get; set; }
        public int OwnerUserId { get; set; }
        /// <summary>
        /// No initializer creates this list, so it stays null until it is assigned.
        /// </summary>
        public List<JobCustomFieldSearchCriteria> CustomFieldSearchCriteria { get; set; }
        public DateTime? DatePrintedEnd { get; set; }
        public DateTime? DatePrintedStart { get; set; }
        public int? PrinterGroupId { get; set; }
        public int? PrinterId { get; set; }
        public PADateRangeType RangeType { get; set; }
        public TimeZoneInfo RangeTimeZone { get; set; }
        public int? UserGroupId { get; set; }
        public int? UserId { get; set; }
        public PAJobType? JobType { get; set; }
        public PABasicFilter? EnhancedMatchingDevice { get; set; }
        public PABasicFilter? ColorDevice { get; set; }
        public PABasicFilter? DuplexDevice { get; set; }
        /// <summary>
        /// Defaults to true, so a new or deserialized instance starts with this flag set unless
        /// something clears it.
        /// </summary>
        public bool OnlyAccountingPending { get; set; } = true;

        #region IModelValidate

        public ValidateResult Validate()
        {
            // Hands validation to the ToValidateResult extension, the same call
            // JobCustomFieldSearchCriteria makes.
            return this.ToValidateResult();
        }

        #endregion
    }

    public class JobCustomFieldSearchCriteria : IModelValidate
    {
        public int FieldId { get; set; }
        public int? SelectedValueId { get; set; }
        public string ValueSearchText { get; set; }
        public int ChildFieldId { get; set; }
        public int? SelectedChildValueId { get; set; }
        public string ChildValueSearchText { get; set; }


        #region IModelValidate

        public ValidateResult Validate()
        {
            return this.ToValidateResult();
        }

        #endregion
    }
}
