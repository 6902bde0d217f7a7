using System.Collections.Generic;
using BrareTra.RALNOTEC.JobReport.Service;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.JobReport
{
    /// <summary>
    /// The direction in which a column moves within a data view; NoChange leaves the order as it
    /// is.
    /// </summary>
    public enum PAOrderChangeType
    {
        First,
        Up,
        Down,
        Last,
        // the names the data view screen gives the moves (JobDataViewController.ChangeOrder)
        ToFirst = First,
        MoveUp = Up,
        MoveDown = Down,
        ToLast = Last,
        NoChange
    }

    public interface IJobDataViewService
    {
        ValidateResult Create(JobDataView toCreate);
        ValidateResult Update(JobDataView toUpdate);
        void Delete(int jobDataViewId);
        JobDataView GetById(int id);
        /// <summary>
        /// The columns of the view its jobDataViewId names (e.g. new { jobDataViewId = 3 }); without one,
        /// or with none in it, the printed jobs' main columns, newest first.
        /// </summary>
        List<JobColumn> GetColumns(object parameters);
        List<JobDataView> GetAllDataViewsForUser(int userId);
        /// <summary>
        /// The view with its owner (Users) and the owner's default view.
        /// </summary>
        JobDataView GetDataView(int id);
        /// <summary>
        /// The view as its screens read it: with its owner (GetDataView).
        /// </summary>
        JobDataView GetJobDataView(int id);
        /// <summary>
        /// Deletes the view only where it belongs to the user.
        /// </summary>
        void DeleteJobDataView(User user, int jobDataViewId);
        JobDataView GetJobDataViewDefinition();
        /// <summary>
        /// The users who have a job data view, and those who have none.
        /// </summary>
        List<User> GetAssignedUsers();
        List<User> GetUnassignedUsers();
        /// <summary>
        /// The users who have a job data view and for whom the condition holds: a condition (DataTable filter
        /// syntax) on AssignedUserId, the owner of a view (e.g. "AssignedUserId = 5").
        /// </summary>
        List<User> GetAssignedUsers(string filter);
        /// <summary>
        /// The view for its editor: with its owner (as GetDataView) as the user it is for.
        /// </summary>
        JobDataView GetJobDataViewForEdit(int id);
        /// <summary>
        /// currentIndex is the column's position before the move takes effect.
        /// </summary>
        void UpdateColumnOrder(int jobDataViewId, int currentIndex, PAOrderChangeType typeOfChange);
        void RemoveColumn(int jobDataViewId, int indexToRemove);
        void AddColumn(int jobDataViewId, JobColumn column);
        /// <summary>
        /// Returns a ValidateResult because columnIndex or the direction may be rejected.
        /// </summary>
        ValidateResult UpdateColumnSortDirection(int jobDataViewId, PASortDirection sortDirection, int columnIndex);
    }
}
