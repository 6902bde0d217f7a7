/*
 * Holds one print job's details as a model: who printed what, where, how and with which cost
 * inputs, built empty or copied from a JobSubmission. Validate runs a fixed list of checks through
 * CheckProperty, which names each failing property in its message by looking up that property's
 * metadata. ExceedsUserBalance builds the job's calculations on first use, keeps them on the job,
 * and compares their total with the attached User's available balance. Paper, page size, colour,
 * cost-driver, custom-value and calculation setters are internal, so code outside the assembly can
 * read these values but not change them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using System.Reflection;

namespace BrareTra.RALNOTEC.Models
{
    public class Job
        : IModelValidate
    {
		#region Private Fields

		private int _accounted;
        private int? _accountedBy;
        private PATransactionFrom _transactionFrom;
        private PAJobType _jobType;
        private string _computerName;
        private string _processName;
        private string _comments;
        private string _docName;
        private string _paperSize;
        private int _pagewidth;
        private int _pageheight;
        private PAPaperSizeUnits _paperSizeUnits;
        private string _os;
        private string _drvName;
        private string _drvVersion;
        private PATrackOption _cp;
        private bool _isColor;
        private DateTime _datePrinted;
        private DateTime _datemodified;
        private string _usermodified;
        private int _jobId;
        private int _companyId;
        private PAJobModeFlags _modeFlags;
        private CostModifier _processModifier;
        private CostModifier _userModifier;
		private List<JobCustomValue> _customfieldValues;
		/// <summary>
		/// Null until an internal setter fills it or ExceedsUserBalance builds it; once set, later
		/// calls reuse it rather than rebuilding it.
		/// </summary>
		private JobCalculations _calcs;
        /// <summary>
        /// Reachable only through the internal InternalPageSets property; Validate does not check
        /// it.
        /// </summary>
        private List<JobPageSet> _pagesets;
        private int _userId;
        private int _deviceId;
        private User _user;
        private Device _device;
        private JobCostDrivers _costDrivers;

        #endregion

        /// <summary>
        /// Every other field keeps its default, so JobId, CompanyId, UserId and DeviceId are 0 and
        /// Validate fails them until they are filled in.
        /// </summary>
        public Job()
        {
            TransactionFrom = PATransactionFrom.None;
        }

        public Job(JobSubmission submission)
        {
            // The job as the client submitted it; a null PopEarly or DeviceId counts as unset.
            TransactionFrom = submission.TransactionFrom;
            JobType = submission.JobType;
            IsColor = submission.ColorMode;
            DatePrinted = submission.DatePrinted;
            UserId = submission.UserId;
            ComputerName = submission.ComputerName;
            ProcessName = submission.ProcessName;
            DocumentName = submission.DocumentName;
            UserModifier = submission.UserModifier;
            ProcessModifier = submission.ProcessModifier;
            CostDrivers = submission.CostDrivers;
            // A DeviceId of 0 fails Validate's Device rule unless a real id is set later.
            DeviceId = submission.DeviceId ?? 0;
            OperatingSystem = submission.OperatingSystem;
            PrintDriverName = submission.PrintDriverName;
            PrintDriverVersion = submission.PrintDriverVersion;
            ModeFlags = submission.ModeFlags;
            // This runs after ModeFlags is copied, so PopEarly is added to the submitted flags;
            // run before that copy, the bit would be overwritten.
            if (submission.PopEarly == true)
                ModeFlags |= PAJobModeFlags.PopEarly;
        }

        public bool IsTracked()
        {
            // Both bits are needed to decide: a job with SystemTracked and SystemUntracked both
            // set counts as not tracked, and so does one with neither set.
            if (ModeFlags.HasFlag(PAJobModeFlags.SystemTracked) && !ModeFlags.HasFlag(PAJobModeFlags.SystemUntracked))
                return true;
            return false;
        }

        public int JobId
        {
            get { return _jobId; }
            set { _jobId = value; }
        }
        public int CompanyId
        {
            get { return _companyId; }
            set { _companyId = value; }
        }
        // JobId and CompanyId as the job screen names them (JobController)
        [NotMapped]
        public int JobID { get => JobId; set => JobId = value; }
        /// <summary>
        /// [NotMapped] keeps these aliases out of the data mapping, so the id is held once, in
        /// JobId and CompanyId.
        /// </summary>
        [NotMapped]
        public int CompanyID { get => CompanyId; set => CompanyId = value; }

        public User User
        {
            get { return _user; }
            set { _user = value; }
        }

        public Device Device
        {
            get { return _device; }
            set { _device = value; }
        }

        public PATransactionFrom TransactionFrom
        {
            get { return _transactionFrom; }
            set { _transactionFrom = value; }
        }
        public PAJobType JobType
        {
            get { return _jobType; }
            set { _jobType = value; }
        }
        public string ComputerName
        {
            get { return _computerName; }
            set { _computerName = value; }
        }
        public string ProcessName
        {
            get { return _processName; }
            set { _processName = value; }
        }
        public string Comments
        {
            get { return _comments; }
            set { _comments = value; }
        }
        public string DocumentName
        {
            get { return _docName; }
            set { _docName = value; }
        }
        /// <summary>
        /// This setter and the page size and unit setters are internal, yet Validate requires all
        /// of them; a job from the submission constructor has a null PaperSize and zero width and
        /// height, so it fails until code in the assembly sets them.
        /// </summary>
        public string PaperSize
        {
            get { return _paperSize; }
            internal set { _paperSize = value; }
        }
        public int PageWidth
        {
            get { return _pagewidth; }
            internal set { _pagewidth = value; }
        }
        public int PageHeight
        {
            get { return _pageheight; }
            internal set { _pageheight = value; }
        }
        public PAPaperSizeUnits PageUnits
        {
            get { return _paperSizeUnits; }
            internal set { _paperSizeUnits = value; }
        }
        
        public string OperatingSystem
        {
            get { return _os; }
            set { _os = value; }
        }
        public string PrintDriverName
        {
            get { return _drvName; }
            set { _drvName = value; }
        }
        public string PrintDriverVersion
        {
            get { return _drvVersion; }
            set { _drvVersion = value; }
        }
        public PATrackOption TrackOption
        {
            get { return _cp; }
            set { _cp = value; }
        }
        public bool IsColor
        {
            get { return _isColor; }
            internal set { _isColor = value; }
        }
        public DateTime DatePrinted
        {
            get { return _datePrinted; }
            set { _datePrinted = value; }
        }
        public DateTime DateModified
        {
            get { return _datemodified; }
            set { _datemodified = value; }
        }
        public string UserModified
        {
            get { return _usermodified; }
            set { _usermodified = value; }
        }
        public int Accounted
        {
            get { return _accounted; }
            set { _accounted = value; }
        }
        public int? AccountedBy
        {
            get { return _accountedBy; }
            set { _accountedBy = value; }
        }
        public PAJobModeFlags ModeFlags
        {
            get { return _modeFlags; }
            set { _modeFlags = value; }
        }
        public CostModifier ProcessModifier
        {
            get { return _processModifier; }
            set { _processModifier = value; }
        }
        public CostModifier UserModifier
        {
            get { return _userModifier; }
            set { _userModifier = value; }
        }
        public JobCostDrivers CostDrivers
        {
            get { return _costDrivers; }
            internal set { _costDrivers = value; }
        }
        /// <summary>
        /// Validate accepts a null list here; otherwise every value in it must pass its own
        /// Validate.
        /// </summary>
        public List<JobCustomValue> CustomFieldValues
        {
            get { return _customfieldValues; }
            internal set { _customfieldValues = value; }
        }
        public JobCalculations CalculatedValues
        {
            get { return _calcs; }
            internal set { _calcs = value; }
        }
        internal List<JobPageSet> InternalPageSets
        {
            get { return _pagesets; }
            set { _pagesets = value; }
        }
        /// <summary>
        /// Validate checks this value but reports a failure under the User property's name;
        /// DeviceId is likewise reported as Device.
        /// </summary>
        protected internal int UserId
        {
            get { return _userId; }
            set { _userId = value; }
        }
        /// <summary>
        /// The group the job is counted to (JobController's group edit); none until one is given.
        /// </summary>
        public int? GroupId { get; set; }
        /// <summary>
        /// The job's colour and black-and-white pages (its logical pages split; JobService.CreateJob
        /// stores them, JobController's page count edit changes them).
        /// </summary>
        public int ColorPages { get; set; }
        public int BWPages { get; set; }
        protected internal int DeviceId
        {
            get { return _deviceId; }
            set { _deviceId = value; }
        }

        #region Public Methods


        /// <summary>
        /// Returns the stored calculations as they are, without computing anything; the result is
        /// null until they have been set or ExceedsUserBalance has created them.
        /// </summary>
        public JobCalculations RefreshCalcs()
        {
            return _calcs;
        }

		/// <summary>
		/// Calculates whether the user has the balance to print the job.
		/// </summary>
		/// <returns>True if user's balance does not have sufficient balance for the job.</returns>
		public bool ExceedsUserBalance()
		{
			// Calculations are built from the job's current state on first use only, so changes
			// made to the job afterwards do not alter the cached Total.
			if(this.CalculatedValues == null)
                this.CalculatedValues = new JobCalculations(this);

            // User must be set before this call. Only a strictly greater total counts: a Total of
            // 5.00 against a BalanceAvailable of 4.50 returns true, while 4.50 against 4.50
            // returns false.
            return this.CalculatedValues.Total > this.User.BalanceAvailable;
		}
        #endregion Public Methods

        #region Validation

        /// <summary>
        /// Each rule is evaluated in turn on this job, so one failing rule does not keep the rules
        /// after it from running.
        /// </summary>
        public ValidateResult Validate()
        {
            var result = new ValidateResult();

            CheckProperty(result, o => o.JobId > 0, "JobId");
            CheckProperty(result, o => o.CompanyId > 0, "CompanyId");
            CheckProperty(result, o => o.UserId > 0, "User");
            CheckProperty(result, o => o.DeviceId > 0, "Device");
            // Only null fails the "required" part, so an empty name passes; a 33-character name
            // fails the length limit, while one of exactly 32 characters passes.
            CheckProperty(result, o => o.ComputerName != null && o.ComputerName.Length <= 32, "ComputerName", "<Property> is required and must be 32 characters or less.");
            CheckProperty(result, o => o.ProcessName != null && o.ProcessName.Length <= 80, "ProcessName", "<Property> is required and must be 80 characters or less.");
            // Comments is treated as required like the others, so a null Comments fails validation
            // even when every other value is valid.
            CheckProperty(result, o => o.Comments != null && o.Comments.Length <= 150, "Comments", "<Property> is required and must be 150 characters or less.");
            CheckProperty(result, o => o.DocumentName != null && o.DocumentName.Length <= 200, "DocumentName", "<Property> is required and must be 200 characters or less.");
            CheckProperty(result, o => o.PaperSize != null && o.PaperSize.Length <= 32, "PaperSize", "<Property> is required and must be 32 characters or less.");
            // A cast integer that matches no PAPaperSizeUnits member fails, including the default
            // 0 if 0 is not one of the enum's members.
            CheckProperty(result, o => Enum.IsDefined(typeof(PAPaperSizeUnits), o.PageUnits), "PageUnits");
            CheckProperty(result, o => o.PageWidth > 0, "PageWidth");
            CheckProperty(result, o => o.PageHeight > 0, "PageHeight");
            CheckProperty(result, o => o.OperatingSystem != null && o.OperatingSystem.Length <= 32, "OperatingSystem", "<Property> is required and must be 32 characters or less.");
            CheckProperty(result, o => o.PrintDriverName != null && o.PrintDriverName.Length <= 80, "PrintDriverName", "<Property> is required and must be 80 characters or less.");
            CheckProperty(result, o => o.PrintDriverVersion != null && o.PrintDriverVersion.Length <= 80, "PrintDriverVersion", "<Property> is required and must be 80 characters or less.");
            // The comparison is strict, so a DatePrinted of exactly midnight on 1 January 2000
            // fails, and so does an unset DateTime.
            CheckProperty(result, o => o.DatePrinted > Convert.ToDateTime("01/01/2000"), "DatePrinted");
            // Reads the backing field directly, so this rule uses the job it belongs to rather
            // than the rule's argument; it passes when the list is null or none of its values
            // fails validation.
            CheckProperty(result, o => _customfieldValues == null || !_customfieldValues.Any(v => !v.Validate().IsSuccess), "CustomFieldValues");

            return result;
        }

        /// <summary>
        /// propertyName must be the name of a property on the type returned by
        /// PropertyHelper.GetMetadataType, since its attributes are read from the PropertyInfo that
        /// comes back.
        /// </summary>
        private void CheckProperty(ValidateResult result, Func<Job, bool> rule, string propertyName, string messagefmt = "<Property> is required.")
        {
            var ctype = PropertyHelper.GetMetadataType(typeof(Job));
            var prop = PropertyHelper.GetPropertyInfoByName(ctype, propertyName);
            var attr = prop.GetCustomAttributes(typeof(DataTypeAttribute), true);
            var pname = prop.Name;

            // With no DataTypeAttribute the plain property name is used, so a null ComputerName
            // gives "ComputerName is required and must be 32 characters or less."
            if(attr.Length > 0)
                pname = string.Concat(attr[0] as DataTypeAttribute);

            // The rule receives this job, and its result is recorded with the message whether it
            // passed or failed; the job itself is handed to Capture.
            result.AddRule(rule(this), messagefmt.Replace("<Property>", pname)).Capture(this);
        }

        #endregion
    }
}
