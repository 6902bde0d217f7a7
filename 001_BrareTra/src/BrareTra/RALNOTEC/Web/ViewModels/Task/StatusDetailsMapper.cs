/*
 * Fills the task-status details view from a PATaskStatus and copies the editable fields back;
 * three of the view's flags are worked out rather than copied, and only on the way to the view.
 */
using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Web.ViewModels.Task
{
	/// <summary>
	/// <para>StatusDetailsMapper</para>
	/// </summary>
	public class StatusDetailsMapper : BaseModelMapper<StatusDetailsViewModel, PATaskStatus>
	{
		#region Properties
		#endregion

		#region Methods

		public override void MapToModel(StatusDetailsViewModel existingModel, PATaskStatus domainModel)
		{
			existingModel.CurrentProgress = domainModel.CurrentProgress;
			existingModel.EndTimeStamp = domainModel.EndTimeStamp;
			// A log counts as present when its file name is neither null nor empty: "" gives false
			// just as null does, and the file itself is not looked at.
			existingModel.HasErrorLog = !string.IsNullOrEmpty(domainModel.ErrorLogFileName);
			existingModel.HasEventLog = !string.IsNullOrEmpty(domainModel.EventLogFileName);
			// Only the Download payload type sets this flag; any other PATaskStatusPayloadType
			// value leaves it false.
			existingModel.HasDownload = domainModel.PayloadType == PATaskStatusPayloadType.Download;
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
			existingModel.UpdateTimeStamp = domainModel.UpdateTimeStamp;
		}

		/// <summary>
		/// TaskId and TaskStatusId are not copied back, nor the flags read from the log and payload files, so the identity of the domain object always
		/// stays as loaded.
		/// </summary>
		public override void MapToDomain(PATaskStatus existingDomain, StatusDetailsViewModel model)
		{
			// Each assignment overwrites the loaded value, so a null progress or end time posted
			// from the form clears the one stored on the domain object.
			existingDomain.CurrentProgress = model.CurrentProgress;
			existingDomain.EndTimeStamp = model.EndTimeStamp;
			existingDomain.InitiatorId = model.InitiatorId;
			existingDomain.InitiatorName = model.InitiatorName;
			existingDomain.InitiatorType = model.InitiatorType;
			existingDomain.MaxProgress = model.MaxProgress;
			existingDomain.Message = model.Message;
			existingDomain.Name = model.Name;
			existingDomain.StartTimeStamp = model.StartTimeStamp;
			existingDomain.State = model.State;
			existingDomain.TaskClass = model.TaskClass;
			existingDomain.UpdateTimeStamp = model.UpdateTimeStamp;
		}

		#endregion
	}
}
