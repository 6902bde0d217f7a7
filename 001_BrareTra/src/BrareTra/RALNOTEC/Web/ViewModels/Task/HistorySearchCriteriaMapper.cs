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
            // abc " searches for "abc".
            existingDomain.NameFilter = (string.IsNullOrWhiteSpace(model.NameFilter) ? null : model.NameFilter.Trim());
            existingDomain.PageSize = model.Paging.PageSize;
            existingDomain.PageIndex = model.Paging.PageNumber;
            existingDomain.OrderByField = model.Paging.OrderBy;
            // The comparison is exact and case-sensitive, so only "ASC" sorts ascending; "asc" or
            // any other value sorts descending.
            existingDomain.OrderByAscending = model.Paging.OrderByMethod.Equals("ASC");
        }

        /// <inheritdoc />
        public override void MapToModel(HistoryIndexViewModel existingModel, TaskStatusSearchCriteria domainModel)
        {
            existingModel.NameFilter = domainModel.NameFilter;
            // Only the page index is carried back; the page size and ordering come from the
            // model's own paging.
            existingModel.Paging.SetPrevious(domainModel.PageIndex);
        }
    }
}
