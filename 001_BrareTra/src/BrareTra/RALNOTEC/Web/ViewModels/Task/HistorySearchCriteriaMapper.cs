using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.DataLayer;

namespace BrareTra.RALNOTEC.Web.ViewModels.Task
{
    /// <summary>
    /// History Search Criteria Mapper
    /// </summary>
    public class HistorySearchCriteriaMapper :
        BaseModelMapper<HistoryIndexViewModel, TaskStatusSearchCriteria>
    {
        /// <inheritdoc />
        public override void MapToDomain(TaskStatusSearchCriteria existingDomain, HistoryIndexViewModel model)
        {
            // Blank or whitespace-only filters become null, and other filters are trimmed, so "
            // abc " searches for "abc". The page and its order travel in the PagingInfo of the search.
            existingDomain.TaskNameSearch = (string.IsNullOrWhiteSpace(model.TaskNameSearch) ? null : model.TaskNameSearch.Trim());
            existingDomain.InitiatorNameSearch = (string.IsNullOrWhiteSpace(model.InitiatorNameSearch) ? null : model.InitiatorNameSearch.Trim());
            existingDomain.States = model.State.HasValue ? new System.Collections.Generic.List<Models.PATaskState> { model.State.Value } : null;
            existingDomain.TaskId = model.TaskId;
            existingDomain.InitiatorId = model.InitiatorId;
            existingDomain.InitiatorType = model.InitiatorType;
            existingDomain.CompletedRangeStart = model.CompletedAfter;
            existingDomain.CompletedRangeEnd = model.CompletedBefore;
            existingDomain.StartedRangeStart = model.StartedAfter;
            existingDomain.StartedRangeEnd = model.StartedBefore;
        }

        /// <inheritdoc />
        public override void MapToModel(HistoryIndexViewModel existingModel, TaskStatusSearchCriteria domainModel)
        {
            existingModel.TaskNameSearch = domainModel.TaskNameSearch;
            existingModel.InitiatorNameSearch = domainModel.InitiatorNameSearch;
            existingModel.TaskId = domainModel.TaskId;
        }
    }
}
