using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace BrareTra.RALNOTEC.Models
{
    /// <summary>
    ///     This is a model class to be used with the pending jobs operations
    /// </summary>
    public class PendingJob : IModelValidate
    {
        private int _deviceId;

        private string _deviceName;

        private List<PendingJobCustomField> _pendingCustomFields = new List<PendingJobCustomField>();

        private List<PendingJobPageSet> _pageSets = new List<PendingJobPageSet>();

        private JobCostDrivers _costDrivers;

        public PendingJob()
        {
            PA7Constants.LogEnteringMethod();
            // The default date is taken in UTC so it matches the UTC labelling applied on
            // conversion to and from JobSubmission.
            DatePrinted = DateTime.UtcNow; //this date MUST always be UTC.
            // New jobs default to color, not to file, and not released early.
            ColorMode = true;
            ToFile = false;
            PopEarly = false;
            PA7Constants.LogLeavingMethod();
        }

        /// <summary>
        /// This constructor starts from the field initializers, so ToFile stays false and the page
        /// set list stays empty; the submission's values for these are not copied.
        /// </summary>
        public PendingJob(JobSubmission fromJob, List<CustomField> pendingFields = null)
        {
            // A null PopEarly on the submission becomes false.
            PopEarly = fromJob.PopEarly ?? false;
            // The stored value is relabelled as UTC without converting it, so a local time
            // arriving here keeps its clock value and is treated as UTC.
            DatePrinted = DateTime.SpecifyKind(fromJob.DatePrinted, DateTimeKind.Utc);
            TransactionFrom = fromJob.TransactionFrom;
            JobType = fromJob.JobType;
            ColorMode = fromJob.ColorMode;
            UserId = fromJob.UserId;
            ComputerName = fromJob.ComputerName;
            ProcessName = fromJob.ProcessName;
            DocumentName = fromJob.DocumentName;
            UserModifier = fromJob.UserModifier;
            ProcessModifier = fromJob.ProcessModifier;
            CostDrivers = fromJob.CostDrivers;
            // The backing fields are assigned directly so the constructed job keeps both the id
            // and the name when the submission carried both.
            _deviceId = fromJob.DeviceId ?? 0;
            _deviceName = fromJob.DeviceName;
            OperatingSystem = fromJob.OperatingSystem;
            PrintDriverName = fromJob.PrintDriverName;
            PrintDriverVersion = fromJob.PrintDriverVersion;
            // A null list leaves the job with no custom fields; each entry keeps only its
            // CustomFieldId.
            if (pendingFields != null)
                foreach (var pendingField in pendingFields)
                    _pendingCustomFields.Add(new PendingJobCustomField
                    {
                        CustomFieldId = pendingField.FieldId,
                        PendingJobId = PendingJobId,
                    });
        }

        /// <summary>
        ///     The PendingJobId so that I don't have to do everything through the service layer
        /// </summary>
        public int PendingJobId { get; set; }

        /// <summary>The pending job's id (PendingJobId) as the pending job repository reads it.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public int Id { get { return PendingJobId; } }


        /// <summary>
        ///     This is the UserId that will ultimately be the user owning the job. This is new as of v5.0.0.1
        /// </summary>
        public int UserId { get; set; }

        /// <summary>
        ///     The DeviceId for device tracking
        /// </summary>
        public int DeviceId
        {
            get { return _deviceId; }
            set
            {
                _deviceId = value;
                // Setting the id clears the display name, so the two never hold values at once;
                // the last one assigned wins.
                _deviceName = null;
            }
        }

        public string DeviceDisplayName
        {
            get { return _deviceName; }
            set
            {
                // Setting the display name resets the id to 0, so assigning DeviceDisplayName
                // after DeviceId discards the id.
                _deviceId = 0;
                _deviceName = value;
            }
        }

        /// <summary>
        ///     This identifies the transaction type from this job submission. This defines where the information for this job
        ///     came from.
        /// </summary>
        public PATransactionFrom TransactionFrom { get; set; }

        /// <summary>
        ///     This identifies the type of job that this is. This defines what BrareTra does with the information for this job
        /// </summary>
        public PAJobType JobType { get; set; }

        /// <summary>
        ///     This tells whether or not the job is supposed to be printed in color.
        /// </summary>
        public bool ColorMode { get; set; }

        ///<summary>the computer name is the name of the computer sending a print job</summary>
        public string ComputerName { get; set; }

        ///<summary>the process name is the name of the application sending a print job</summary>
        public string ProcessName { get; set; }

        ///<summary>the document name is the name of the document on a print job</summary>
        public string DocumentName { get; set; }

        /// <summary>
        ///     ToFile is used by the print driver to denote if a job is going to a local PDF
        /// </summary>
        public bool ToFile { get; set; }

        /// <summary>
        ///     PopEarly is used by the print driver to tell BrareTra release the job before it gets to the printer. This is
        ///     used strictly for follow-me jobs. Normal pay for print jobs can utilize this feature at the client's option but it
        ///     should not be needed.
        /// </summary>
        public bool PopEarly { get; set; }

        /// <summary>
        ///     DatePrinted is the local date that the job was printed.
        /// </summary>
        public DateTime DatePrinted { get; set; }

        /// <summary>
        ///     This contains a list of all of the Custom Fields that have been selected for this job, prior to it being submitted
        /// </summary>
        public List<PendingJobCustomField> PendingCustomFields
        {
            get { return _pendingCustomFields; }
            // Internal setter lets the service layer replace the whole list; callers outside the
            // assembly can still add to or remove from the returned list.
            internal set { _pendingCustomFields = value; }
        }

        /// <summary>
        ///     This contains the breakdown based on the user costing multipliers from Groups and the user.
        /// </summary>
        public CostModifier UserModifier { get; set; }

        /// <summary>
        ///     This contains the breakdown based on the user costing multipliers from Processes.
        /// </summary>
        public CostModifier ProcessModifier { get; set; }

        /// <summary>
        ///     This is the record of the cost drivers that determine the costs for this job
        /// </summary>
        public JobCostDrivers CostDrivers
        {
            get
            {
                var result = _costDrivers;
                return result;
            }
            internal set { _costDrivers = value; }
        }

        /// <summary>
        ///     The cost drivers and modifiers as the XML they serialize to: how they are stored (columns CostDrivers,
        ///     UserModifier and ProcessModifier of table PendingJob)
        /// </summary>
        internal string CostDriversXml { get { return ToXml(_costDrivers); } set { _costDrivers = FromXml<JobCostDrivers>(value); } }
        internal string UserModifierXml { get { return ToXml(UserModifier); } set { UserModifier = FromXml<CostModifier>(value); } }
        internal string ProcessModifierXml { get { return ToXml(ProcessModifier); } set { ProcessModifier = FromXml<CostModifier>(value); } }

        private static string ToXml<T>(T value) where T : class
        {
            if (value == null)
                return null;
            var writer = new StringWriter();
            new XmlSerializer(typeof(T)).Serialize(writer, value);
            return writer.ToString();
        }

        private static T FromXml<T>(string xml) where T : class
        {
            return xml == null ? null : (T)new XmlSerializer(typeof(T)).Deserialize(new StringReader(xml));
        }

        /// <summary>
        ///     This is the operating system of the device that submitted this print job.
        /// </summary>
        public string OperatingSystem { get; set; }

        /// <summary>
        ///     This is the actual windows driver that is currently installed on the device that submitted this print job
        /// </summary>
        public string PrintDriverName { get; set; }

        /// <summary>
        ///     This is the actual windows driver version that is currently installed on the device that submitted this print job
        /// </summary>
        public string PrintDriverVersion { get; set; }

        /// <summary>
        ///     This validates that this print job is properly loaded with the right information to be submitted and sits in a
        ///     proper state to validate costs and release.
        /// </summary>
        public ValidateResult Validate()
        {
            // No checks are made here.
            var result = new ValidateResult();

            return result;
        }

        /// <summary>
        ///     Converts the current Pending Job object into a JobSubmission object for operations
        /// </summary>
        /// <param name="fromJob"></param>
        /// <returns></returns>
        public static JobSubmission ToSubmission(PendingJob fromJob)
        {
            // ToFile, PopEarly, PendingJobId, custom fields and page sets are not carried into the
            // submission.
            var submission = new JobSubmission
            {
                TransactionFrom = fromJob.TransactionFrom,
                JobType = fromJob.JobType,
                ColorMode = fromJob.ColorMode,
                DatePrinted = DateTime.SpecifyKind(fromJob.DatePrinted, DateTimeKind.Utc),
                UserId = fromJob.UserId,
                ComputerName = fromJob.ComputerName,
                ProcessName = fromJob.ProcessName,
                DocumentName = fromJob.DocumentName,
                UserModifier = fromJob.UserModifier,
                ProcessModifier = fromJob.ProcessModifier,
                CostDrivers = fromJob.CostDrivers,
                DeviceId = fromJob.DeviceId,
                DeviceName = fromJob.DeviceDisplayName,
                OperatingSystem = fromJob.OperatingSystem,
                PrintDriverName = fromJob.PrintDriverName,
                PrintDriverVersion = fromJob.PrintDriverVersion
            };
            return submission;
        }

        /// <summary>
        /// Page sets are kept internal and are not part of ToSubmission or the constructor from a
        /// JobSubmission.
        /// </summary>
        internal List<PendingJobPageSet> InternalPageSets
        {
            get { return _pageSets; }
            set { _pageSets = value; }
        }
    }
}
