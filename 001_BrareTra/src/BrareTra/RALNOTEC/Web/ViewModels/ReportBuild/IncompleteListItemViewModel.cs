/*
 * Carries one row of the incomplete report builds list, filled from and copied back to a
 * PATaskStatus by IncompleteListItemMapper.
 */
using System;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Web.ViewModels.ReportBuild
{
    public class IncompleteListItemViewModel
    {
        /// <summary>
        /// Not nullable, so a status with no end time shows DateTime.MinValue after mapping.
        /// </summary>
        private DateTime _endTimeStamp;
        private string _message;
        private string _reportName;
        /// <summary>
        /// Identifies the status record; the report itself is identified by ReportId.
        /// </summary>
        private int _taskStatusId;
        /// <summary>
        /// Nullable here, but mapping to the domain stores a missing value as 0.
        /// </summary>
        private int? _reportId;
        private ReportType _reportType;
        private PATaskState _taskState;

        public DateTime EndTimeStamp
        {
            get { return _endTimeStamp; }
            set { _endTimeStamp = value; }
        }
        public string Message
        {
            get { return _message; }
            set { _message = value; }
        }
        public string ReportName
        {
            get { return _reportName; }
            set { _reportName = value; }
        }
        public int TaskStatusId
        {
            get { return _taskStatusId; }
            set { _taskStatusId = value; }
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

        public PATaskState TaskState
        {
            get { return _taskState; }
            set { _taskState = value; }
        }
    }
}
