using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace BrareTra.RALNOTEC.Models
{
    public class JobSearchCriteria : IModelValidate
    {
        #region Constructors

        public JobSearchCriteria()
        {
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Excluded from XML serialization, so a stored or loaded criteria blob never carries its
        /// own row id.
        /// </summary>
        [XmlIgnore()]
public int JobSearchCriteriaId { get;  set; }

        /// <summary>
        /// Holds the serialized criteria and is itself marked XmlIgnore, so serializing never nests
        /// the blob inside itself.
        /// </summary>
        [XmlIgnore()]
        internal string JobSearchCriteriaBlob { get; set; }
        public int? CompanyId { get; set; }
        public string Name { get; set; }

        /// <summary>
        /// The key of a job column the job queries keep to the jobs that hold a value in it (none when empty).
        /// </summary>
        public string CompareColumn { get; set; }

        /// <summary>
        /// Whether the jobs are listed newest first (the job columns then sort on the reverse date).
        /// </summary>
        public bool OrderByReverse { get; set; }
        public string UserModified { get; set; }
        public DateTime DateModified { get; set; }
        public int OwnerUserId { get; set; }
        // the id and the owner as the job screen names them (JobController)
        [Newtonsoft.Json.JsonIgnore]
        public int JobSearchCriteriaID => JobSearchCriteriaId;
        [Newtonsoft.Json.JsonIgnore]
        public int OwnerID => OwnerUserId;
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

        /// <summary>
        /// Null leaves the device trait unfiltered; a value applies the basic filter to that trait.
        /// </summary>
        public PABasicFilter? EnhancedMatchingDevice { get; set; }
        public PABasicFilter? ColorDevice { get; set; }
        public PABasicFilter? DuplexDevice { get; set; }
        public bool OnlyAccountingPending { get; set; }

        /// <summary>
        /// The job grid's search on the processed (printed) time: the days from ProcessFrom to ProcessTo
        /// (SearchJobDate), the hours of the day between theirs (SearchJobTime), and the days of the week
        /// (JobDateInterval, Sunday first, 1 searched); the text filters by field name (a part of the value).
        /// </summary>
        public bool SearchJobDate { get; set; }
        public bool SearchJobTime { get; set; }
        public DateTime? ProcessFrom { get; set; }
        public DateTime? ProcessTo { get; set; }
        public int[] JobDateInterval { get; set; }
        [XmlIgnore]
        public Dictionary<string, string> TextFilters { get; set; } = new Dictionary<string, string>();

        /// <summary>
        /// Who sees the search in the saved searches' list: its owner only (Private), or the ticked
        /// ones shared after them (Checked).
        /// </summary>
        public JobSearchCriteriaVisibility Visibility { get; set; }

        /// <summary>
        /// The search as the job page runs it, with the records its filters name (the saved searches'
        /// service fills it as it reads the search; not stored).
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public JobSearch Search { get; set; }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Always returns null, so callers get no validation result for saved criteria.
        /// </summary>
        public ValidateResult Validate()
        {
            return null;
        }

        #endregion Methods
    }

    public enum JobSearchCriteriaVisibility
    {
        Private,
        Checked
    }
}
