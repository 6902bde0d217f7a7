/*
 * Maps a task to a list row holding only its id and name.
 */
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
            existingDomain.TaskId = model.TaskId;
        }

        /// <inheritdoc />
        public override void MapToModel(ListItemViewModel existingModel, PATask domainModel)
        {
            existingModel.TaskId = domainModel.TaskId;
            // The row's TaskName comes from the task's Name, but MapToDomain copies only TaskId
            // back.
            existingModel.TaskName = domainModel.Name;
        }
    }
}
