/*
 * Copies the progress, message, name, start time and state of a task status into one row of the
 * running-task list, and copies them back.
 */
using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Web.ViewModels.Task
{
	/// <summary>
	/// <para>RunningListItemMapper</para>
	/// </summary>
	public class RunningListItemMapper : BaseModelMapper<RunningListItemViewModel, PATaskStatus>
	{
		#region Properties

		#endregion

		#region Methods

		/// <summary>
		/// Overwrites seven fields of the given row in place and returns nothing, so the caller
		/// keeps and shows the same instance.
		/// </summary>
		public override void MapToModel(RunningListItemViewModel existingModel, PATaskStatus domainModel)
		{
			existingModel.CurrentProgress = domainModel.CurrentProgress;
			existingModel.MaxProgress = domainModel.MaxProgress;
			existingModel.Message = domainModel.Message;
			existingModel.Name = domainModel.Name;
			existingModel.StartTimeStamp = domainModel.StartTimeStamp;
			existingModel.State = domainModel.State;
			existingModel.TaskStatusId = domainModel.TaskStatusId;
		}

		/// <summary>
		/// TaskStatusId is copied to the row but not back, so the domain object keeps the identity
		/// it was loaded with.
		/// </summary>
		public override void MapToDomain(PATaskStatus existingDomain, RunningListItemViewModel model)
		{
			existingDomain.CurrentProgress = model.CurrentProgress;
			existingDomain.MaxProgress = model.MaxProgress;
			existingDomain.Message = model.Message;
			existingDomain.Name = model.Name;
			existingDomain.StartTimeStamp = model.StartTimeStamp;
			existingDomain.State = model.State;
		}

		#endregion
	}
}
