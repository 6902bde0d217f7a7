/*
 * Stores and reads per-user job data views, opening a new unit of work for each call and keeping
 * each view's ordered columns as a JSON string. Create and Update check the name, serialise
 * JobColumns into JobDataViewColumns and stamp DateModified before saving. Reads load untracked
 * entities and rebuild JobColumns from that JSON, numbering Order from 1. The column editing
 * methods each load a fresh copy with GetById, change its list in memory and save the whole list
 * back through Update. User lookups work from the distinct UserId values of stored views.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BrareTra.Common.DataLayer;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.JobQueryBuilder;
using BrareTra.RALNOTEC.Models;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;

namespace BrareTra.RALNOTEC.JobReport
{
    /// <summary>
    /// The users' job data views on the BrareTra context (table JobDataView); a view's columns are
    /// stored in order as JSON in JobDataViewColumns and read back into JobColumns.
    /// </summary>
    public class JobDataViewService : BaseService, IJobDataViewService
    {
        /// <summary>
        /// Assigned only through SetColumnService, so it is null until that call.
        /// </summary>
        private IJobColumnService ColumnService { get; set; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public JobDataViewService()
            : base() { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public JobDataViewService(IUnitOfWorkFactory unitOfWorkFactory, IRepositoryFactory repositoryFactory)
            : base(unitOfWorkFactory, repositoryFactory) { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetColumnService(IJobColumnService columnService)
        {
            ColumnService = columnService;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ValidateResult Create(JobDataView toCreate)
        {
            var result = new ValidateResult();
            // Fails for a null view or a name that is null, empty or whitespace; the error is
            // keyed to "Name" and nothing is saved.
            if (!ValidateDataView(toCreate))
            {
                result.AddError("A data view needs a name.", "Name");
                return result;
            }

            // Must run before the entity is added so the stored JSON matches the current
            // JobColumns; null JobColumns are stored as an empty JSON array.
            CloneColumns(toCreate);
            NormaliseModifiedDateTimes(toCreate);
            // Copies the timestamp just set, so a new view starts with equal created and modified
            // times.
            toCreate.DateCreated = toCreate.DateModified;
            using (var unitOfWork = (BrareTraUnitOfWork)_unitOfWorkFactory.CreateUnitOfWork())
            {
                unitOfWork.DataContext.JobDataViews.Add(toCreate);
                unitOfWork.Commit();
            }
            // Read after Commit so that a key assigned on save is included.
            result.SavedId = toCreate.JobDataViewId;
            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ValidateResult Update(JobDataView toUpdate)
        {
            var result = new ValidateResult();
            if (!ValidateDataView(toUpdate))
            {
                result.AddError("A data view needs a name.", "Name");
                return result;
            }

            CloneColumns(toUpdate);
            NormaliseModifiedDateTimes(toUpdate);
            using (var unitOfWork = (BrareTraUnitOfWork)_unitOfWorkFactory.CreateUnitOfWork())
            {
                // Find returns null when no row has this key; the JSON and DateModified on
                // toUpdate have already been changed by then, but nothing is committed.
                var stored = unitOfWork.DataContext.JobDataViews.Find(toUpdate.JobDataViewId);
                if (stored == null)
                {
                    result.AddError("Not found");
                    return result;
                }
                // UserId and DateCreated are not copied, so the owner and creation date stay as
                // stored.
                stored.Name = toUpdate.Name;
                stored.Description = toUpdate.Description;
                stored.IsDefault = toUpdate.IsDefault;
                stored.IsPublic = toUpdate.IsPublic;
                stored.UserModified = toUpdate.UserModified;
                stored.DateModified = toUpdate.DateModified;
                // The JSON string is what carries any new column order or sort direction to the
                // database.
                stored.JobDataViewColumns = toUpdate.JobDataViewColumns;
                unitOfWork.Commit();
            }
            result.SavedId = toUpdate.JobDataViewId;
            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Delete(int jobDataViewId)
        {
            using (var unitOfWork = (BrareTraUnitOfWork)_unitOfWorkFactory.CreateUnitOfWork())
            {
                // An unknown id is ignored without error.
                var stored = unitOfWork.DataContext.JobDataViews.Find(jobDataViewId);
                if (stored == null)
                    return;
                unitOfWork.DataContext.JobDataViews.Remove(stored);
                unitOfWork.Commit();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public JobDataView GetById(int id)
        {
            using (var unitOfWork = (BrareTraUnitOfWork)_unitOfWorkFactory.CreateUnitOfWork())
            {
                // AsNoTracking returns a detached entity, so later edits to it persist only
                // through Update, which looks the row up again.
                var dataView = unitOfWork.DataContext.JobDataViews.AsNoTracking().FirstOrDefault(v => v.JobDataViewId == id);
                if (dataView != null)
                    ResetEntityList(dataView);
                return dataView;
            }
        }

        public List<JobColumn> GetColumns(object parameters)
        {
            // Reads a property named exactly "jobDataViewId" by reflection; "as int?" gives null
            // when the property is missing or not an int, e.g. new { jobDataViewId = 7 } gives 7
            // but new { jobDataViewId = "7" } gives null.
            var id = parameters?.GetType().GetProperty("jobDataViewId")?.GetValue(parameters) as int?;
            // An id of 0 or null skips the lookup and falls through to the default columns.
            var columns = id.GetValueOrDefault() != 0 ? GetById(id.Value)?.JobColumns : null;
            // The five default columns are also used when the view exists but has no columns; only
            // DatePrinted is sorted, descending.
            if (columns == null || columns.Count == 0)
                columns = new[] { "DatePrinted", "UserName", "DocumentName", "PhysicalPages", "TotalCost" }
                    .Select(key => new JobColumn { ColumnKey = key, SortDirection = key == "DatePrinted" ? PASortDirection.Descending : PASortDirection.None }).ToList();
            return columns;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<JobDataView> GetAllDataViewsForUser(int userId)
        {
            using (var unitOfWork = (BrareTraUnitOfWork)_unitOfWorkFactory.CreateUnitOfWork())
            {
                // Sorted by name; each view gets its JobColumns rebuilt from JSON.
                var dataViews = unitOfWork.DataContext.JobDataViews.AsNoTracking().Where(v => v.UserId == userId).OrderBy(v => v.Name).ToList();
                dataViews.ForEach(ResetEntityList);
                return dataViews;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public JobDataView GetDataView(int id)
        {
            var dataView = GetById(id);
            if (dataView == null)
                return null;
            // A second unit of work, since the one used by GetById is already disposed.
            using (var unitOfWork = (BrareTraUnitOfWork)_unitOfWorkFactory.CreateUnitOfWork())
            {
                dataView.Users = unitOfWork.DataContext.Users.AsNoTracking().FirstOrDefault(u => u.UserId == dataView.UserId);
                // FirstOrDefault on ids yields 0 when the owner has no view marked IsDefault.
                dataView.Users.DefaultJobView = unitOfWork.DataContext.JobDataViews.Where(v => v.UserId == dataView.UserId && v.IsDefault)
                    .Select(v => v.JobDataViewId).FirstOrDefault();
            }
            return dataView;
        }

        public JobDataView GetJobDataView(int id)
        {
            // Returns exactly what GetDataView returns.
            return GetDataView(id);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DeleteJobDataView(User user, int jobDataViewId)
        {
            // Deletes only when the view exists and belongs to the given user; a null user,
            // unknown id or other owner does nothing.
            if (user != null && GetById(jobDataViewId)?.UserId == user.UserId)
                Delete(jobDataViewId);
        }

        /// <summary>
        /// A new, unsaved view with no columns.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public JobDataView GetJobDataViewDefinition()
        {
            return new JobDataView { JobColumns = new List<JobColumn>() };
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<User> GetAssignedUsers()
        {
            // Users who own at least one view, ordered by user name.
            return GetUsers(true);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<User> GetAssignedUsers(string filter)
        {
            using (var unitOfWork = (BrareTraUnitOfWork)_unitOfWorkFactory.CreateUnitOfWork())
            {
                // The condition is evaluated on the owners in memory (DataTable.Select), not as SQL.
                var table = new System.Data.DataTable();
                table.Columns.Add("AssignedUserId", typeof(int));
                // One row per distinct owner id.
                foreach (int userId in unitOfWork.DataContext.JobDataViews.Select(v => v.UserId).Distinct().ToList())
                    table.Rows.Add(userId);
                // The filter is a DataTable expression over the AssignedUserId column, e.g.
                // "AssignedUserId > 10"; an empty filter selects every row.
                List<int> owners = table.Select(filter).Select(r => (int)r["AssignedUserId"]).ToList();
                return unitOfWork.DataContext.Users.AsNoTracking().Where(u => owners.Contains(u.UserId)).OrderBy(u => u.UserName).ToList();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public JobDataView GetJobDataViewForEdit(int id)
        {
            JobDataView dataView = GetDataView(id);
            // ResetEntityList has already added an owner entry without a User, so this adds a
            // second entry for the same owner that carries the loaded User.
            if (dataView?.Users != null)
                dataView.JobDataViewUsers.Add(new JobDataViewUser { UserId = dataView.UserId, User = dataView.Users });
            return dataView;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<User> GetUnassignedUsers()
        {
            return GetUsers(false);
        }

        private List<User> GetUsers(bool withDataView)
        {
            using (var unitOfWork = (BrareTraUnitOfWork)_unitOfWorkFactory.CreateUnitOfWork())
            {
                // Left as a query, not a list, so it is combined with the Users query into a
                // single database query.
                var owners = unitOfWork.DataContext.JobDataViews.Select(v => v.UserId).Distinct();
                // True selects users owning a view; false selects users with none.
                return unitOfWork.DataContext.Users.AsNoTracking().Where(u => owners.Contains(u.UserId) == withDataView).OrderBy(u => u.UserName).ToList();
            }
        }

        private bool ValidateDataView(JobDataView dataView)
        {
            return dataView != null && !string.IsNullOrWhiteSpace(dataView.Name);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdateColumnOrder(int jobDataViewId, int currentIndex, PAOrderChangeType typeOfChange)
        {
            // NoChange skips both the load and the save.
            if (typeOfChange != PAOrderChangeType.NoChange)
                MoveColumn(jobDataViewId, currentIndex, typeOfChange);
        }

        private void MoveColumn(int jobDataViewId, int currentIndex, PAOrderChangeType typeOfChange)
        {
            var dataView = GetById(jobDataViewId);
            // An unknown view or an index outside the column list is ignored silently.
            if (dataView == null || currentIndex < 0 || currentIndex >= dataView.JobColumns.Count)
                return;

            var column = dataView.JobColumns[currentIndex];
            // Any change type other than First, Up or Down moves the column to the end; e.g. with
            // 4 columns, Up from index 2 gives 1, and Down from index 3 gives min(4, 3) = 3,
            // leaving it in place.
            int newIndex = typeOfChange == PAOrderChangeType.First ? 0
                : typeOfChange == PAOrderChangeType.Up ? Math.Max(currentIndex - 1, 0)
                : typeOfChange == PAOrderChangeType.Down ? Math.Min(currentIndex + 1, dataView.JobColumns.Count - 1)
                : dataView.JobColumns.Count - 1;
            // newIndex is computed against the original count, which stays valid after removal:
            // with 4 columns, Last gives 3, and Insert(3) on the remaining 3 appends.
            dataView.JobColumns.RemoveAt(currentIndex);
            dataView.JobColumns.Insert(newIndex, column);
            // Re-serialises the reordered list; the ValidateResult is discarded.
            Update(dataView);
        }

        /// <summary>
        /// The columns into their stored form.
        /// </summary>
        private void CloneColumns(JobDataView dataView)
        {
            dataView.JobDataViewColumns = JsonConvert.SerializeObject(dataView.JobColumns ?? new List<JobColumn>());
        }

        private void NormaliseModifiedDateTimes(JobDataView dataView)
        {
            // Uses local time.
            dataView.DateModified = DateTime.Now;
        }

        /// <summary>
        /// The columns from their stored form.
        /// </summary>
        private void ResetEntityList(JobDataView dataView)
        {
            // A null or empty string gives an empty list rather than calling the deserialiser.
            dataView.JobColumns = string.IsNullOrEmpty(dataView.JobDataViewColumns) ? new List<JobColumn>()
                : JsonConvert.DeserializeObject<List<JobColumn>>(dataView.JobDataViewColumns);
            // Replaces any list with a single entry for the owner.
            dataView.JobDataViewUsers = new List<JobDataViewUser> { new JobDataViewUser { UserId = dataView.UserId } };
            // Order is renumbered from list position, overwriting the stored values, so three
            // columns always read back as 1, 2, 3.
            for (int i = 0; i < dataView.JobColumns.Count; i++)
                dataView.JobColumns[i].Order = i + 1;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RemoveColumn(int jobDataViewId, int indexToRemove)
        {
            var dataView = GetById(jobDataViewId);
            // Out-of-range indexes leave the view unchanged.
            if (dataView == null || indexToRemove < 0 || indexToRemove >= dataView.JobColumns.Count)
                return;
            dataView.JobColumns.RemoveAt(indexToRemove);
            Update(dataView);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddColumn(int jobDataViewId, JobColumn column)
        {
            var dataView = GetById(jobDataViewId);
            if (dataView == null || column == null)
                return;
            // Appended last; its Order is assigned from its position on the next read.
            dataView.JobColumns.Add(column);
            Update(dataView);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ValidateResult UpdateColumnSortDirection(int jobDataViewId, PASortDirection sortDirection, int columnIndex)
        {
            var dataView = GetById(jobDataViewId);
            // The index is checked before the enum value, so a bad index is reported first.
            if (dataView == null || columnIndex < 0 || columnIndex >= dataView.JobColumns.Count)
                return new ValidateResult(false, "No such column.");
            // Rejects integers cast to PASortDirection that name no member, e.g.
            // (PASortDirection)99.
            if (!Enum.IsDefined(typeof(PASortDirection), sortDirection))
                return new ValidateResult(false, "No such sort direction.");
            dataView.JobColumns[columnIndex].SortDirection = sortDirection;
            // Passes back Update's result, which may carry the name or "Not found" error.
            return Update(dataView);
        }
    }
}
