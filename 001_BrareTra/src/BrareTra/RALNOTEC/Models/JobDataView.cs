using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Web;

namespace BrareTra.RALNOTEC.Models
{
    /// <summary>
    /// Saved column layout for one user's job list. Columns are held in two forms: the raw
    /// JobDataViewColumns string and the JobColumns list.
    /// </summary>
    public class JobDataView : IModelValidate
    {
        #region Member Variables

        private int _id;
        private string _name;
        private bool _default;
        private string _displayName;
        private string _description;
        private int _userId;
        private string _modified;
        private DateTime _dateModified;
        private string _JobDataViewColumns;
        private List<JobColumn> _JobColumns;

        #endregion Member Variables

        #region Constructors

        public JobDataView()
        {
            JobDataViewUsers = new List<JobDataViewUser>();
        }

        #endregion Constructors

        #region Models Validation

        /// <summary>
        /// Always returns null for this model, so callers checking the result get no validation
        /// messages from it.
        /// </summary>
        public ValidateResult Validate()
        {
            ValidateResult rtn = null;

            return rtn;
        }

        #endregion Models Validation

        #region Properties

        public int JobDataViewId
        {
            get { return this._id; }
            set { this._id = value; }
        }

        public string Name
        {
            get { return this._name; }
            set { this._name = value; }
        }

        /// <summary>
        /// Marks the view to pick when the user has several saved views.
        /// </summary>
        public bool IsDefault
        {
            get { return this._default; }
            set { this._default = value; }
        }

        /// <summary>
        /// Read-only here: there is no setter, so the value can only come from the backing field.
        /// </summary>
        public string DisplayName
        {
            get { return this._displayName; }
        }

        public string Description
        {
            get { return this._description; }
            set { this._description = value; }
        }

        /// <summary>
        /// Owner of the view; ties a saved layout to a single user.
        /// </summary>
        public int UserId
        {
            get { return this._userId; }
            set { this._userId = value; }
        }

        public string UserModified
        {
            get { return this._modified; }
            set { this._modified = value; }
        }

        public DateTime DateModified
        {
            get { return this._dateModified; }
            set { this._dateModified = value; }
        }

        /// <summary>
        /// Raw stored form of the column selection, kept next to JobColumns. Setting one does not
        /// update the other.
        /// </summary>
        public string JobDataViewColumns
        {
            get { return this._JobDataViewColumns; }
            set { this._JobDataViewColumns = value; }
        }

        /// <summary>
        /// Can be null until assigned, since the constructor does not create a list.
        /// </summary>
        public List<JobColumn> JobColumns
        {
            get { return this._JobColumns; }
            set { this._JobColumns = value; }
        }

        /// <summary>
        /// The names the job grid's data view (BaseJobController.GetDataView) reads: the view's id, its
        /// creation date, the report it was saved from, its owner (UserId's user, filled by the service)
        /// and its columns.
        /// </summary>
        [NotMapped]
        public int Id
        {
            get { return this._id; }
            set { this._id = value; }
        }

        public DateTime DateCreated { get; set; }

        [NotMapped]
        public DateTime CreatedDate
        {
            get { return this.DateCreated; }
            set { this.DateCreated = value; }
        }

        public int? ReportId { get; set; }

        [NotMapped]
        public User Users { get; set; }

        /// <summary>
        /// The owner's record (Users) by the name the data view screen's column settings read.
        /// </summary>
        [NotMapped]
        public User CreatedByUser
        {
            get { return this.Users; }
            set { this.Users = value; }
        }

        [NotMapped]
        public List<JobColumn> Columns
        {
            get { return this._JobColumns; }
            set { this._JobColumns = value; }
        }

        /// <summary>
        /// Shared with other users (a copy keeps it).
        /// </summary>
        public bool IsPublic { get; set; }

        /// <summary>
        /// The owner (UserId) by the names the data view screen (JobDataViewController) gives it, and the
        /// signed-in user who is making the view; the service fills no user record.
        /// </summary>
        [NotMapped]
        public User BelongsTo { get; set; }

        [NotMapped]
        public int BelongsToId
        {
            get { return this._userId; }
            set { this._userId = value; }
        }

        [NotMapped]
        public User LoggedOnUser { get; set; }

        /// <summary>
        /// The users the view is for: its owner, as the service reads it.
        /// </summary>
        [NotMapped]
        public List<JobDataViewUser> JobDataViewUsers { get; set; }

        #endregion Properties
    }

    /// <summary>
    /// A user a job data view is for.
    /// </summary>
    public class JobDataViewUser
    {
        public int UserId { get; set; }
        public User User { get; set; }
    }
}
