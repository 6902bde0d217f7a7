using System;

namespace BrareTra.RALNOTEC.Models
{
    /// <summary>
    /// Status record for one background task, as a plain model. Nothing here enforces the rules
    /// stated in the property comments: progress values are not clamped, EndTimeStamp may stay
    /// null, and the file name properties are not checked against DataDirectory. Any code that
    /// writes them must keep those rules itself. The nullable ids (AssociatedObjectId,
    /// GeneratedObjectId, TaskId, InitiatorId) use null to mean "no such object". Readers must test
    /// HasValue rather than compare against zero. TaskStatusId is not nullable, so a record that
    /// has not been stored yet carries 0 there.
    /// </summary>
    public class PATaskStatus : IModelValidate
    {
        /* Methods */
        #region Constructor

        public PATaskStatus()
        {
        }
        #endregion

        #region constructFromSystemTask

        /// <summary>
        /// Takes a PATaskSystem, but the body sets no property from it. Every property keeps its
        /// default: null references and nullable values, the zero value of each enum,
        /// DateTime.MinValue for StartTimeStamp and 0 for TaskStatusId. Callers relying on this
        /// overload must set the fields themselves.
        /// </summary>
        public PATaskStatus(PATaskSystem systemTask)
        {
        }
        #endregion

        #region AssociatedObjectId

        /// <summary>
        /// reference to an object that is being processed.
        /// </summary>
        public int? AssociatedObjectId { get; set; }
        #endregion

        #region GeneratedObjectId

        /// <summary>
        /// referenced to an object that has been newly created! This is not an audit job, but some other type of job.
        /// </summary>
        public int? GeneratedObjectId { get; set; }
        #endregion

        #region EndTimeStamp

        /// <summary>
        /// End TimeStamp of the task, can be null or probability set to DateTime.MaxValue
        /// </summary>
        public DateTime? EndTimeStamp { get; set; }
        #endregion

        #region InitiatorId

        /// <summary>
        /// Represents User Id for User, Device Id for Device, but HostGroup ID for system initiated tasks.
        /// </summary>
        public int? InitiatorId { get; set; }
        #endregion

        #region InitiatorName

        /// <summary>
        /// Represents the user name or device name of the initiator of the task.
        /// </summary>
        public string InitiatorName { get; set; }
        #endregion

        #region CreatedByName, CreatedUserId, CreatedScheduleId, CreationTime

        /// <summary>
        /// The names a new status is written under (PATask): the initiator's name, the user's or the
        /// schedule's id (InitiatorId, read back for its own kind of initiator only), and the start.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.NotMapped, System.Xml.Serialization.XmlIgnore, Newtonsoft.Json.JsonIgnore, System.Web.Script.Serialization.ScriptIgnore]
        public string CreatedByName { get { return InitiatorName; } set { InitiatorName = value; } }
        [System.ComponentModel.DataAnnotations.Schema.NotMapped, System.Xml.Serialization.XmlIgnore, Newtonsoft.Json.JsonIgnore, System.Web.Script.Serialization.ScriptIgnore]
        public int? CreatedUserId { get { return InitiatorType == PATaskInitiatorType.User ? InitiatorId : null; } set { InitiatorId = value; } }
        [System.ComponentModel.DataAnnotations.Schema.NotMapped, System.Xml.Serialization.XmlIgnore, Newtonsoft.Json.JsonIgnore, System.Web.Script.Serialization.ScriptIgnore]
        public int? CreatedScheduleId { get { return InitiatorType == PATaskInitiatorType.Schedule ? InitiatorId : null; } set { InitiatorId = value; } }
        [System.ComponentModel.DataAnnotations.Schema.NotMapped, System.Xml.Serialization.XmlIgnore, Newtonsoft.Json.JsonIgnore, System.Web.Script.Serialization.ScriptIgnore]
        public DateTime CreationTime { get { return StartTimeStamp; } set { StartTimeStamp = value; } }
        #endregion

        #region InitiatorType

        /// <summary>
        /// Represents the type of the initiator. System initiated tasks are PATaskInitiatorType.SystemInitiated
        /// Tasks initiated by the use are PATaskInitiatorType.UserInitiated while
        /// tasks initiated by device are PATaskInitiatorType.DeviceInitiated
        /// </summary>
        public PATaskInitiatorType InitiatorType { get; set; }
        #endregion

        #region Name

        /// <summary>
        /// Otherwise name or title of the task as displayed on the screen.
        /// </summary>
        public string Name { get; set; }
        #endregion

        #region StartTimeStamp

        /// <summary>
        /// start timestamp of the status if queued (created) will match queued timestamp of the
        /// task.
        /// </summary>
        public DateTime StartTimeStamp { get; set; }
        #endregion

        #region State

        /// <summary>
        /// State of the task. Tasks can be queued, schedulued, running, in progress, waiting,, etc.
        /// </summary>
        public PATaskState State { get; set; }
        #endregion

        #region TaskClass

        /// <summary>
        /// Task class, such as AccountingLogImport or UploadService etc.
        /// </summary>
        public PATaskClass TaskClass { get; set; }
        #endregion

        #region TaskId

        /// <summary>
        /// TaskId
        /// </summary>
        public int? TaskId { get; set; }
        #endregion

        #region TaskStatusId

        /// <summary>
        /// TaskStatusId
        /// </summary>
        public int TaskStatusId { get; set; }
        #endregion

        #region UpdateTimeStamp

        /// <summary>
        /// Update TimeStamp
        /// </summary>
        public DateTime? UpdateTimeStamp { get; set; }
        #endregion

        #region CurrentProgress

        /// <summary>
        /// Current progress of the status in current units (or sub tasks). If null assume progress indicator.
        /// </summary>
        public int? CurrentProgress { get; set; }
        #endregion

        #region MaxProgress

        /// <summary>
        /// Max Progress units. Null = 0, 100 means progress based indicator.
        ///  If Current progress and max progress are same, task is complete.
        /// </summary>
        public int? MaxProgress { get; set; }
        #endregion

        #region Message

        /// <summary>
        /// Message that is displayed in parenthesis for the status. This could
        /// be generic based on state of the task or could be specified by the task owner to provide informaiton.
        /// </summary>
        public string Message { get; set; }
        #endregion

        #region DataDirectory

        /// <summary>
        /// Data directory for data, logs and other stuff.
        /// </summary>
        public string DataDirectory { get; set; }
        #endregion

        #region PayloadType

        /// <summary>
        /// Payload Type to indicate the type of action to take when processing the task.
        /// Such as XML, ZIP, CSV, etc.
        /// </summary>
        public PATaskStatusPayloadType PayloadType { get; set; }
        #endregion

        #region PayloadFileName

        /// <summary>
        /// Relative path to the main payload file for the task. A task can also specify a folder that contains the files.
        /// Should be qualified by the DataDirectory property.
        /// </summary>
        public string PayloadFileName { get; set; }
        #endregion

        #region ErrorLogFileName

        /// <summary>
        /// Relative path to the error log for the task. The error log should contain all the fatal errors that occured
        /// during the operation of the task.
        /// </summary>
        public string ErrorLogFileName { get; set; }
        #endregion

        #region EventLogFileName

        /// <summary>
        /// Relative path to the event log for the task. The event log should contain all the informaiton related to the operation
        /// of the task.
        /// </summary>
        public string EventLogFileName { get; set; }
        #endregion

        /// <summary>
        /// The report build a build task made (GeneratedObjectId), 0 while it has none.
        /// </summary>
        public int TargetReportBuildId()
        {
            return GeneratedObjectId ?? 0;
        }

        #region Validate

        /// <summary>
        /// Satisfies IModelValidate for this record. The result a caller gets here is always null,
        /// so any consumer of the ValidateResult must accept null rather than assume an object is
        /// returned.
        /// </summary>
        public ValidateResult Validate()
        {
            // Null is the only value this method returns.
            return null;
        }
        #endregion
    }
}
