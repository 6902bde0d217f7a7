using System.Collections.Generic;
using BrareTra.Common.DataLayer;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.JobQueryBuilder;
using BrareTra.RALNOTEC.Models;
using System.Runtime.CompilerServices;

namespace BrareTra.RALNOTEC.JobReport
{
    public class JobDataViewService : BaseService, IJobDataViewService
    {
        private IJobColumnService ColumnService { get; set; }

        /// <summary>
        /// NoInlining stops the JIT from folding these methods into their callers, so each call
        /// keeps its own stack frame.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public JobDataViewService()
            : base() { }

        /// <summary>
        /// Both factories go straight to BaseService; this class adds no state of its own here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public JobDataViewService(IUnitOfWorkFactory unitOfWorkFactory, IRepositoryFactory repositoryFactory)
            : base(unitOfWorkFactory, repositoryFactory) { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetColumnService(IJobColumnService columnService) { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ValidateResult Create(JobDataView toCreate) => default;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ValidateResult Update(JobDataView toUpdate) => default;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Delete(int jobDataViewId) { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public JobDataView GetById(int id) => default;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<JobDataView> GetAllDataViewsForUser(int userId) => default;

        private bool ValidateDataView(JobDataView dataView) => default;

        /// <summary>
        /// Columns are addressed by their position in the view, not by a column id.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdateColumnOrder(int jobDataViewId, int currentIndex, PAOrderChangeType typeOfChange) { }

        private void MoveColumn(int jobDataViewId, int currentIndex, PAOrderChangeType typeOfChange) { }

        private void CloneColumns(JobDataView dataView) { }

        private void NormaliseModifiedDateTimes(JobDataView dataView) { }

        private void ResetEntityList(JobDataView dataView) { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RemoveColumn(int jobDataViewId, int indexToRemove) { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddColumn(int jobDataViewId, JobColumn column) { }

        /// <summary>
        /// Reports its outcome through ValidateResult rather than by throwing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ValidateResult UpdateColumnSortDirection(int jobDataViewId, PASortDirection sortDirection, int columnIndex) => default;
    }
}
