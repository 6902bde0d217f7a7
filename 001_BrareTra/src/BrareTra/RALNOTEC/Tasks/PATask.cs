using System;
using System.Dynamic;
using System.Linq;
using System.IO;
using System.Threading.Tasks;
using System.Data.SqlClient;
using System.Xml.Serialization;

using BrareTra.RALNOTEC.Models;
using NLog;
using BrareTra.RALNOTEC;

namespace BrareTra.RALNOTEC.Tasks
{
    /// <summary>
    /// The primary PA Task class; all tasks in the app extend this class. This class provides
    /// base task properties as well as several methods common to tasks e.g. serialization.
    /// </summary>
    public abstract class PATask : IModelValidate
    {
        #region Deprecated, will not be persisted or read from persisted data
        /// <summary>
        /// Deprecated, will eventually be removed in favor of the initiator data structure.
        /// For the moment its only use is for simple lookups.
        /// </summary>
        [XmlIgnore]
        public int? CreatorId { get; set; }
        [XmlIgnore]
        public string CreatorName { get; set; }

        [XmlIgnore]
        public bool IsTemporary { get; set; }

        [XmlIgnore]
        public string Name { get; set; }

        [XmlIgnore]
        public bool SendEmailNotification { get; set; }
        #endregion 

        /// <summary>
        /// ID of task - will be set after it is stored in the DB.
        /// </summary>
        [XmlIgnore]
        public int TaskId { get; set; }

        /// <summary>
        /// Optional field that links this task to others. For instance, ReverseUsageExtractionTask sets
        /// this to the ReverseUsageExtractionSetupTask id when one is created for the extraction result.
        /// </summary>
        [XmlIgnore]
        protected internal int? AssociatedObjectId { get; set; }

        /// <summary>
        /// The report the task builds; null for a task that builds none.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public virtual Services.Reporting.ReportParameterSet ReportParameterSet { get { return null; } }

        /// <summary>
        /// Optional friendly name for the task. Falls back to the task display name from the schema.
        /// </summary>
        [XmlIgnore]
        protected virtual string DisplayName
        {
            get { return Name ?? TaskClass.ToString(); }
        }

        /// <summary>
        /// Determines whether the task type can be scheduled. If false, it will never be returned to the
        /// scheduler for execution. You can either schedule a single instance of the task for one-time
        /// execution, or call ExecuteAsync directly with the desired concierge.
        /// </summary>
        [XmlIgnore]
        public abstract bool IsSchedulable { get; }

        /// <summary>
        /// Property indiciating the task class.
        /// </summary>
        [XmlIgnore]
        public abstract PATaskClass TaskClass { get; }

        /// <summary>
        /// Create a user-initiated status object for a task owned by specified user.
        /// </summary>
        public PATaskStatus CreateUserInitiatedStatus(string username, int userId)
        {
            // The status uses local time and starts as Active. Only the user ID is filled in, so
            // CreatedScheduleId keeps its default.
            return new PATaskStatus
            {
                InitiatorType = PATaskInitiatorType.User,
                CreatedByName = username,
                CreatedUserId = userId,
                CreationTime = DateTime.Now,
                AssociatedObjectId = AssociatedObjectId,

                State = PATaskState.WaitingToRun
            };
        }

        /// <summary>
        /// Create a schedule-initiated status object.
        /// </summary>
        public PATaskStatus CreateScheduleInitiatedStatus(string scheduleName, int scheduleId)
        {
            // Only the schedule ID is filled in here, so CreatedUserId keeps its default. The
            // schedule name goes in CreatedByName.
            return new PATaskStatus
            {
                InitiatorType = PATaskInitiatorType.Schedule,
                CreatedByName = scheduleName,
                CreatedScheduleId = scheduleId,
                CreationTime = DateTime.Now,
                AssociatedObjectId = AssociatedObjectId,

                State = PATaskState.WaitingToRun
            };
        }

        /// <summary>
        /// Creates a directory with the specified task ID within the root directory.
        /// </summary>
        public static string CreateDirectoryForTask(string rootDirectory, int taskId)
        {
            // The folder name is just the task ID, so two tasks with the same ID share a folder.
            // An existing folder is reused and left as it is.
            var dir = Path.Combine(rootDirectory, taskId.ToString());
            if (! Directory.Exists(dir))
            {
                Directory.CreateDirectory(dir);
            }
            return dir;
        }

        /// <summary>
        /// The stored JSON names the class of members declared as interfaces (an importer's source,
        /// an exporter's destination), so they are read back as that class.
        /// </summary>
        internal static readonly Newtonsoft.Json.JsonSerializerSettings DefinitionSettings = new Newtonsoft.Json.JsonSerializerSettings { TypeNameHandling = Newtonsoft.Json.TypeNameHandling.Auto };

        /// <summary>
        /// Returns a task instance for the definition. Throws an exception if the task class
        /// is not recognized.
        /// </summary>
        public static PATask FromDefinition(PATaskDefinition definition)
        {
            // Can't pass the PATask type directly to Newtonsoft
            if (definition == null || definition.Definition == null) return null;
            var blob = definition.TaskDefinitionBlob;
            // The stored JSON is read back into the task class the definition names; any other
            // class throws, even if ToDefinition could save it.
            Type taskType;
            switch (definition.TaskClass)
            {
                case PATaskClass.UserImport:
                    // The importer's kind picks its class.
                    switch ((UserImportExport.PAUserImporterTypes)Kind(blob, "UserImportType"))
                    {
                        case UserImportExport.PAUserImporterTypes.ActiveDirectory: taskType = typeof(UserImportExport.ActiveDirectoryUserImporter); break;
                        case UserImportExport.PAUserImporterTypes.LanneTia: taskType = typeof(UserImportExport.LanneTiaUserImporter); break;
                        case UserImportExport.PAUserImporterTypes.ZalnoBex: taskType = typeof(UserImportExport.ZalnoBexUserImporter); break;
                        default: throw new InvalidOperationException("Invalid task type!");
                    }
                    break;
                case PATaskClass.UserExport: taskType = typeof(UserImportExport.ZalnoBexUserExporter); break;
                case PATaskClass.JobExport:
                    // The exporter's kind picks its class.
                    switch ((JobExport.PAJobExporterType)Kind(blob, "ExporterType"))
                    {
                        case JobExport.PAJobExporterType.StringDelimited: taskType = typeof(JobExport.JobStringDelimitedFileExporter); break;
                        case JobExport.PAJobExporterType.FixedWidth: taskType = typeof(JobExport.JobFixedWidthFileExporter); break;
                        case JobExport.PAJobExporterType.Xml: taskType = typeof(JobExport.JobXmlFileExporter); break;
                        default: throw new InvalidOperationException("Invalid task type!");
                    }
                    break;
                case PATaskClass.JobMergeExport: taskType = typeof(JobMerge.JobMergeExporter); break;
                case PATaskClass.JobMergeImport: taskType = typeof(JobMerge.JobMergeImporter); break;
                case PATaskClass.CustomFieldImport:
                    // The importer's file format picks its class.
                    switch ((CustomFieldImportExport.PACustomFieldImporterType)Kind(blob, "ImportType"))
                    {
                        case CustomFieldImportExport.PACustomFieldImporterType.BrareTra4File: taskType = typeof(CustomFieldImportExport.PA4CustomFieldValuesFileImporter); break;
                        case CustomFieldImportExport.PACustomFieldImporterType.BrareTra5File: taskType = typeof(CustomFieldImportExport.PA5CustomFieldValuesFileImporter); break;
                        case CustomFieldImportExport.PACustomFieldImporterType.LanneTiaFile: taskType = typeof(CustomFieldImportExport.PA6CustomFieldValuesFileImporter); break;
                        case CustomFieldImportExport.PACustomFieldImporterType.ZalnoBexFile: taskType = typeof(CustomFieldImportExport.PACustomFieldValuesFileImporter); break;
                        case CustomFieldImportExport.PACustomFieldImporterType.GenericCSVFile: taskType = typeof(CustomFieldImportExport.GenericCSVCustomFieldValuesFileImporter); break;
                        default: throw new InvalidOperationException("Invalid task type!");
                    }
                    break;
                case PATaskClass.CustomFieldExport: taskType = typeof(CustomFieldImportExport.PA7CustomFieldValuesFileExporter); break;
                case PATaskClass.CannedReportBuild:
                case PATaskClass.AdhocReportBuild: taskType = typeof(Reporting.ReportBuildTask); break;
                case PATaskClass.ReportDelivery: taskType = typeof(Reporting.ReportDeliveryTask); break;
                case PATaskClass.ScheduledCannedReport:
                case PATaskClass.ScheduledAdHocReport: taskType = typeof(Reporting.ScheduledReportBuildTask); break;
                case PATaskClass.IDMIntegration: taskType = typeof(IDMIntegration.LocalDeviceUpload); break;
                // the directory clean-up is the one task of this class
                case PATaskClass.System: taskType = typeof(UserImportExport.ActiveDirectoryCleanupTask); break;
                default:
                    throw new InvalidOperationException("Invalid task type!");
            }
            var task = (PATask)Newtonsoft.Json.JsonConvert.DeserializeObject(blob, taskType, DefinitionSettings);
            task.AssociatedObjectId = definition.AssociatedObjectId;
            return task;
        }

        /// <summary>
        /// The number a stored definition holds under the name (the kind of importer or exporter).
        /// </summary>
        private static int Kind(string blob, string name)
        {
            return Newtonsoft.Json.Linq.JObject.Parse(blob).Value<int>(name);
        }

        /// <summary>
        /// Generic version of FromDefinition that will throw an exception if the definition
        /// is for a different task type.
        /// </summary>
        public static T FromDefinition<T>(PATaskDefinition definition) where T : PATask
        {
            if (definition == null) return null;
            var task = FromDefinition(definition);
            // The check compares exact runtime types, so a subclass of T is rejected even though
            // it could be cast to T. A null definition returns null here, but a definition whose
            // Definition is null makes the inner call return null, and GetType then throws.
            if (task.GetType() != typeof(T)) throw new InvalidOperationException("Task is not of the expected type!");
            return (task as T);
        }

        /// <summary>
        /// Executes the task and should not return until the task is complete. Concierge passed in is
        /// a mechanism for externalizing task state and progress. Implementation should check the Cancel
        /// property for cancel requests.
        /// </summary>
        /// <param name="concierge"></param>
        public async virtual Task<PATaskResult> ExecuteAsync(IPATaskConcierge concierge)
        {
            var result = new PATaskResult();

            // The zero delay gives the async method an await, so the default result is still
            // returned as a Task without the body running any real work.
            await Task.Delay(0).ConfigureAwait(false);

            // Tasks that do not override ExecuteAsync always report failure with this message
            // instead of throwing.
            result.State = PATaskResultState.Failed;
            result.Message = "Task execution is not supported for this task type.";

            return result;
        }

        /// <summary>
        /// Serializes the task to a PA Task Definition, ready to be stored in the database. Note
        /// that this will fail if the task is of an unsupported type.
        /// </summary>
        public PATaskDefinition ToDefinition()
        {
            var definition = new PATaskDefinition();
            // The task object itself is stored as the definition, so members marked XmlIgnore,
            // such as TaskId and the creator fields, are stored or left out according to how the
            // definition is serialized, not according to these attributes.
            definition.Definition = this;
            definition.TaskClass = TaskClass;
            definition.AssociatedObjectId = AssociatedObjectId;

            return definition;
        }

        /// <summary>
        /// Interface method from IModelValidate.
        /// </summary>
        public virtual ValidateResult Validate()
        {
            // The base version returns an empty result, and subclasses override it to add their
            // own checks.
            return new ValidateResult();
        }
    }
}
