/*
 * Moves a task id between the upload-and-run view model and a task's associated object id.
 */
using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Tasks;

namespace BrareTra.RALNOTEC.Web.ViewModels.Shared
{
	public class TaskUploadAndRunMapper : BaseAbstractDomainModelMapper<TaskUploadAndRunViewModel, PATask>
	{
		public override void MapToDomain(PATask existingDomain, TaskUploadAndRunViewModel model)
		{
			existingDomain.AssociatedObjectId = model.TaskId;
		}

		public override void MapToModel(TaskUploadAndRunViewModel existingModel, PATask domainModel)
		{
			// A task with no associated object gives TaskId 0, not null.
			existingModel.TaskId = domainModel.AssociatedObjectId ?? 0;
		}
	}
}
