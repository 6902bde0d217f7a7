using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.Tasks;
using BrareTra.RALNOTEC.Utils;

namespace BrareTra.RALNOTEC.Web.ViewModels.Task
{
    /// <summary>
    /// Task List Item Mapper
    /// </summary>
    public class ListItemMapper: BaseAbstractDomainModelMapper<ListItemViewModel, PATask>
    {
        /// <inheritdoc />
        public override void MapToDomain(PATask existingDomain, ListItemViewModel model)
        {
            // The id is assigned through the helper rather than copied directly, so the helper
            // decides whether a TaskId from the form is applied.
            FieldAssignmentHelpers.AssignObjectIdField(model.TaskId, i => existingDomain.Id = i);
        }

        /// <inheritdoc />
        public override void MapToModel(ListItemViewModel existingModel, PATask domainModel)
        {
            // A task without an Id throws InvalidOperationException here, so only stored tasks can
            // be listed.
            existingModel.TaskId = domainModel.Id.Value;
            existingModel.Name = domainModel.Name;
            existingModel.NextExecution = domainModel.NextExecution;
            existingModel.StartTimeStamp = domainModel.StartTimeStamp;
            existingModel.State = domainModel.State;
            existingModel.TaskClass = domainModel.TaskClass;
            // The form's ExecProgress is filled from StatusPercentage.
            existingModel.ExecProgress = domainModel.StatusPercentage;
        }
    }
}
