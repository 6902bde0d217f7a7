/*
 * Converts task records between domain objects and list-row view models for the task history,
 * import/export and schedule lists. Each mapper fills an existing view model from a domain object
 * in MapToModel and copies the values back in MapToDomain, field by field. The shared
 * import/export mapper handles the task id, name and status, converting the status through
 * SafeMapper and keeping a null status null. Its export and import subclasses run that shared
 * mapping first and then set the direction flag or the import source type. The import/export row
 * reads its last-run values through Status.
 */
using System;
using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Tasks;

namespace BrareTra.RALNOTEC.Web.ViewModels.Shared
{
    /// <summary>
    /// Copies the seven history fields one by one in each direction, so a field added to either
    /// type must be added to both methods.
    /// </summary>
    public class TaskHistoryListItemMapper : BaseModelMapper<TaskHistoryListItemViewModel, PATaskStatus>
    {
        public override void MapToModel(TaskHistoryListItemViewModel existingModel, PATaskStatus domainModel)
        {
            existingModel.InitiatorId = domainModel.InitiatorId;
            existingModel.InitiatorName = domainModel.InitiatorName;
            existingModel.InitiatorType = domainModel.InitiatorType;
            existingModel.StartTimeStamp = domainModel.StartTimeStamp;
            existingModel.EndTimeStamp = domainModel.EndTimeStamp;
            existingModel.State = domainModel.State;
            existingModel.TaskStatusId = domainModel.TaskStatusId;
        }
    
        public override void MapToDomain(PATaskStatus existingDomain, TaskHistoryListItemViewModel model)
        {
            // InitiatorId must hold a value on this path, because Value on an empty nullable int
            // throws InvalidOperationException.
            existingDomain.InitiatorId = model.InitiatorId.Value;
            existingDomain.InitiatorName = model.InitiatorName;
            existingDomain.InitiatorType = model.InitiatorType;
            existingDomain.StartTimeStamp = model.StartTimeStamp;
            existingDomain.EndTimeStamp = model.EndTimeStamp;
            existingDomain.State = model.State;
            existingDomain.TaskStatusId = model.TaskStatusId;
        }
    }
    public class TaskHistoryListItemViewModel
    {
        public int? InitiatorId { get; set; }
        public string InitiatorName { get; set; }
        public PATaskInitiatorType InitiatorType { get; set; }
        public DateTime StartTimeStamp { get; set; }
        public DateTime? EndTimeStamp { get; set; }
        public PATaskState State { get; set; }
        public int TaskStatusId { get; set; }
    }

    /// <summary>
    /// Being abstract, this mapper is only used through the export and import subclasses, which add
    /// their own field after calling MapToModel here.
    /// </summary>
    public abstract class TaskImportExportListItemMapper : BaseAbstractDomainModelMapper<TaskImportExportListItemViewModel, PATaskWithStatus>
    {
        public override void MapToModel(TaskImportExportListItemViewModel existingModel, PATaskWithStatus domainModel)
        {
            existingModel.TaskId = domainModel.Task.TaskId;
            existingModel.Name = domainModel.Task.Name;
            // A task that has never run has no status, so the row's Status stays null and
            // CurrentState, LastRunStart and LastRunComplete all read null.
            existingModel.Status = domainModel.Status == null ? null : SafeMapper.Map<PATaskStatus, TaskStatusViewModel>(domainModel.Status);
        }
    
        /// <summary>
        /// SourceType and IsImport are view-only here and are never written back to the
        /// domain.
        /// </summary>
        public override void MapToDomain(PATaskWithStatus existingDomain, TaskImportExportListItemViewModel model)
        {
            existingDomain.Task.TaskId = model.TaskId;
            existingDomain.Task.Name = model.Name;
            // The status is rebuilt from the view model through SafeMapper rather than edited in
            // place, and a null Status clears the domain status.
            existingDomain.Status = model.Status == null ? null : SafeMapper.Map<TaskStatusViewModel, PATaskStatus>(model.Status);
        }
    }

    public class TaskExportListItemMapper : TaskImportExportListItemMapper
    {
        public override void MapToModel(TaskImportExportListItemViewModel existingModel, PATaskWithStatus domainModel)
        {
            // The base call must come first so the task id, name and status are filled before this
            // mapper adds its own flag.
            base.MapToModel(existingModel, domainModel);
            // Marks the row as an export.
            existingModel.IsImport = false;
        }
    }

    public class TaskImportListItemMapper : TaskImportExportListItemMapper
    {
        public override void MapToModel(TaskImportExportListItemViewModel existingModel, PATaskWithStatus domainModel)
        {
            base.MapToModel(existingModel, domainModel);
            // Source is read through dynamic because it is resolved on the task's runtime type; if
            // that type has no Source member, the runtime binder throws, and the as cast yields
            // null when Source is not an IImportSource.
            var source = ((dynamic)domainModel.Task).Source as RALNOTEC.ImportExport.IImportSource;
            // With no usable source the row gets the enum's default, its zero value.
            existingModel.SourceType = source == null ? default(RALNOTEC.ImportExport.PAImportSourceType) : source.SourceType;
        }
    }

    public class TaskImportExportListItemViewModel
    {
        public int TaskId { get; set; }
        public string Name { get; set; }
        public TaskStatusViewModel Status { get; set; }
        public bool IsImport { get; set; }
        public RALNOTEC.ImportExport.PAImportSourceType SourceType { get; set; }
        /// <summary>The latest run's state, start and end (none before the first run).</summary>
        public PATaskState? CurrentState { get { return Status?.State; } }
        public DateTime? LastRunStart { get { return Status?.StartTimeStamp; } }
        public DateTime? LastRunComplete { get { return Status?.EndTimeStamp; } }
        /// <summary>The stored record behind the row, as the list's e-mail button names it; this program's tasks carry no Guid, so it stays empty.</summary>
        public TaskImportExportRecord pocoObject { get; } = new TaskImportExportRecord();
    }

    public class TaskImportExportRecord
    {
        public Guid Guid { get; set; }
    }

    /// <summary>
    /// Copies name, enabled flag, id, running flag and the last and next run times in both
    /// directions, so the two methods must list the same fields.
    /// </summary>
    public class TaskScheduleListItemMapper : BaseModelMapper<TaskScheduleListItemViewModel, TaskScheduleListItem>
    {
        public override void MapToDomain(TaskScheduleListItem existingDomain, TaskScheduleListItemViewModel model)
        {
            existingDomain.Name = model.Name;
            existingDomain.Enabled = model.Enabled;
            existingDomain.TaskScheduleId = model.TaskScheduleId;
            existingDomain.IsRunning = model.IsRunning;
            existingDomain.LastRun = model.LastRun;
            existingDomain.NextRun = model.NextRun;
        }
    
        public override void MapToModel(TaskScheduleListItemViewModel existingModel, TaskScheduleListItem domainModel)
        {
            existingModel.Name = domainModel.Name;
            existingModel.Enabled = domainModel.Enabled;
            existingModel.TaskScheduleId = domainModel.TaskScheduleId;
            existingModel.IsRunning = domainModel.IsRunning;
            existingModel.LastRun = domainModel.LastRun;
            existingModel.NextRun = domainModel.NextRun;
        }
    }

    public class TaskScheduleListItemViewModel
    {
        public string Name { get; set; }
        public bool Enabled { get; set; }
        public int TaskScheduleId { get; set; }
        public bool IsRunning { get; set; }
        public DateTime? LastRun { get; set; }
        public DateTime? NextRun { get; set; }
    }
}
