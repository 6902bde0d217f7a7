/*
 * Holds a saved column layout for job listings: its name, description, owner, last change and the
 * JobColumn list it shows, with a short label derived from the visible columns.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using static BrareTra.RALNOTEC.Models.ValidateResult;
using BrareTra.RALNOTEC.Services;
using System.Xml.Serialization;

namespace BrareTra.RALNOTEC.Models
{
    public class JobDataView : IModelValidate
    {
        #region Member Variables

        private string _name;
        private int _userId;
        private string _userModified;
        private DateTime _dateModified;
        private string _description;
        private List<JobColumn> _jobColumns;

        #endregion Member Variables

        #region Constructor

        public JobDataView()
        {
        }

        #endregion Constructor

        #region Public Properties

        public int JobDataViewId { get; set; }

        public string Name
        {
            get { return _name; }
            // Like the other setters here, this one assigns only when the value differs, and
            // nothing else follows a change.
            set { if (_name != value) _name = value; }
        }

        public bool IsDefault { get { return true; } set { } }

        public string DisplayName {
            // Joins the DatabaseField of the first four columns whose Hidden is false, in list
            // order, so visible A, hidden B, then visible C, D, E and F give "A, C, D, E". Returns
            // null when JobColumns is null and an empty string when no column is visible.
            get { return JobColumns == null ? null : string.Join(", ", JobColumns.Where(j => j.Hidden == false).Take(4).Select(j => j.DatabaseField)); }
        }

        public string Description
        {
            get { return _description; }
            set { if (_description != value) { _description = value; } }
        }

        public int UserId
        {
            get { return _userId; }
            set { if (_userId != value) _userId = value; }
        }

        public string UserModified
        {
            get { return _userModified; }
            set { if (_userModified != value) _userModified = value; }
        }

        public DateTime DateModified
        {
            get { return _dateModified; }
            set { if (_dateModified != value) _dateModified = value; }
        }

        /// <summary>
        /// A plain string kept apart from JobColumns; nothing in this class fills one from the
        /// other.
        /// </summary>
        public string JobDataViewColumns { get; set; }

        public List<JobColumn> JobColumns
        {
            get
            {
                // Returns the stored list itself, so a caller that adds or removes columns changes
                // this view and its DisplayName.
                return _jobColumns;
            }

            set { _jobColumns = value; }
        }
        #endregion Public Properties

        #region IModelValidate members

        public ValidateResult Validate()
        {

            // Builds a new ValidateResult on every call without reading any field.
            return new ValidateResult();
        }
        #endregion IModelValidateMembers


    }
}
