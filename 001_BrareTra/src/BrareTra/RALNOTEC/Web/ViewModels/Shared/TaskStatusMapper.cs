/*
 * Copies a task status record field by field onto its view model, leaving both log paths blank.
 */
using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Web.ViewModels.Shared
{
	public class TaskStatusMapper : BaseModelMapper<TaskStatusViewModel, PATaskStatus>
	{
		/// <summary>
		/// Overwrites each listed field of the existing view model in place; nullable values such
		/// as progress and end time pass through as they are, so null stays null.
		/// </summary>
		public override void MapToModel(TaskStatusViewModel existingModel, PATaskStatus domainModel)
		{
			existingModel.AssociatedObjectId = domainModel.AssociatedObjectId;
			existingModel.CurrentProgress = domainModel.CurrentProgress;
			existingModel.EndTimeStamp = domainModel.EndTimeStamp;
			existingModel.InitiatorId = domainModel.InitiatorId;
			existingModel.InitiatorName = domainModel.InitiatorName;
			existingModel.InitiatorType = domainModel.InitiatorType;
			existingModel.MaxProgress = domainModel.MaxProgress;
			existingModel.Message = domainModel.Message;
			existingModel.Name = domainModel.Name;
			existingModel.StartTimeStamp = domainModel.StartTimeStamp;
			existingModel.State = domainModel.State;
			existingModel.TaskClass = domainModel.TaskClass;
			existingModel.TaskId = domainModel.TaskId;
			existingModel.TaskStatusId = domainModel.TaskStatusId;
			existingModel.PayloadFileName = domainModel.PayloadFileName;
			existingModel.PayloadType = domainModel.PayloadType;

			// Always blank here, whatever the view model held before, so a mapped status never
			// points at a log file.
			existingModel.ErrorLogPath = "";
			existingModel.EventLogPath = "";
		}
	}
}
