/*
 * Carries one row of the in-progress report builds list; InProgressListItemMapper fills it from a
 * PATaskStatus and copies it back.
 */
using System;
using System.Web;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Web.ViewModels.ReportBuild
{
    public class InProgressListItemViewModel
    {
        /// <summary>
        /// Holds the status record's TaskStatusId, not a report id.
        /// </summary>
        private int _buildId;
        /// <summary>
        /// Progress values are nullable here, but MapToModel writes 0 when the domain has none, so
        /// a row it fills always holds numbers.
        /// </summary>
        private int? _currentProgress;
        private int? _maxProgress;
        private string _message;
        private string _name;
        private DateTime _startTimeStamp;
        private PATaskState _state;
        /// <summary>
        /// Set from AssociatedObjectId; when mapping to the domain, a null here is written as 0.
        /// </summary>
        private int? _reportId;
        /// <summary>
        /// Derived from the task class: AdHoc for ad hoc builds, Canned for any other class.
        /// </summary>
        private ReportType _reportType;
    
        public int BuildId
        {
            get { return _buildId;}
            set { _buildId = value; }
        }

        public int? CurrentProgress
        {
            get { return _currentProgress; }
            set { _currentProgress = value; }
        }

        public int? MaxProgress
        {
            get { return _maxProgress; }
            set { _maxProgress = value; }
        }

        public string Message
        {
            get { return _message; }
            set { _message = value; }
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public DateTime StartTimeStamp
        {
            get { return _startTimeStamp; }
            set { _startTimeStamp = value; }
        }

        public PATaskState State
        {
            get { return _state; }
            set { _state = value; }
        }

        public int? ReportId
        {
            get { return _reportId; }
            set { _reportId = value; }
        }

        public ReportType ReportType
        {
            get { return _reportType; }
            set { _reportType = value; }
        }
}
}
