/*
 * Keeps the task's stored status row in step with the running concierge. Each helper reads the row
 * by id through the task service, changes some fields and writes the row back, and does nothing
 * when the row is missing. _setTaskStatus opens the record and _updateTaskStatus reports progress.
 * The record is closed either by _saveFinishStatus or, on disposal, by _updateTaskStatusItems, and
 * the EndTimeStamp that a finish writes keeps the disposal path from overwriting it.
 */
using BrareTra.RALNOTEC.Models;
using System;

namespace BrareTra.RALNOTEC.TaskRunner
{
    /// <summary>
    /// Life state of the concierge itself, recorded when it is disposed.
    /// </summary>
    public enum PAState
    {
        Disposed
    }

    /// <summary>
    /// The status-record half of the concierge: reads and writes the task's status row through
    /// the task service.
    /// </summary>
    public partial class PATaskConcierge
    {
        /// <summary>
        /// A local cancel flag answers without reading the database; otherwise every call reads the
        /// row, so polling this in a loop costs one query per check.
        /// </summary>
        private bool _checkCancelRequested()
        {
            if (_bcancelRequested)
                return true;
            // A cancel asked for from the admin site shows on the stored status.
            var status = _vtaskService.GetStatusById(_vpaTaskStatusId);
            return status != null && (status.State == PATaskState.CancelPending || status.State == PATaskState.Cancelling);
        }

        private void _updateTaskStatus(PATaskState state, string message, int? currentProgress = null, int? maxProgress = null)
        {
            // The in-memory message and time are updated even when the row is missing, so they
            // always hold the latest report.
            _istatusMessage = message;
            _istatusLastUpdate = DateTime.Now;
            var status = _vtaskService.GetStatusById(_vpaTaskStatusId);
            if (status == null)
                return;
            status.State = state;
            status.Message = message;
            // A null progress value keeps the stored one, so a call that passes only a message
            // leaves, for example, 40 of 100 as it was.
            status.CurrentProgress = currentProgress ?? status.CurrentProgress;
            status.MaxProgress = maxProgress ?? status.MaxProgress;
            status.UpdateTimeStamp = _istatusLastUpdate;
            _vtaskService.UpdateStatus(status);
        }

        private void _setTaskStatus(int taskStatusId, PATaskState state, DateTime startTime, string message)
        {
            _vtaskStatusId = taskStatusId;
            _istatusMessage = message;
            _istatusLastUpdate = startTime;
            var status = _vtaskService.GetStatusById(taskStatusId);
            if (status == null)
                return;
            status.State = state;
            status.StartTimeStamp = startTime;
            status.UpdateTimeStamp = startTime;
            status.Message = message;
            status.DataDirectory = _vdataPath;
            status.EventLogFileName = _vlogger.EventLogName;
            status.ErrorLogFileName = _vlogger.ErrorLogName;
            _vtaskService.UpdateStatus(status);
        }

        private void _saveFinishStatus()
        {
            var status = _vtaskService.GetStatusById(_vpaTaskStatusId);
            if (status == null)
                return;
            status.State = _finishState;
            status.EndTimeStamp = DateTime.Now;
            status.GeneratedObjectId = _objectId;
            // The payload file and type are written only when a payload was set; otherwise the
            // stored values stay as they were.
            if (_bPayload)
            {
                status.PayloadFileName = _payloadFileName;
                status.PayloadType = _payloadType;
            }
            _vtaskService.UpdateStatus(status);
        }

        private void _updateTaskStatusItems(PAState state)
        {
            // A task that ended without NotifyFinish is recorded as unsuccessful when its
            // concierge goes away.
            var status = _vtaskService.GetStatusById(_vpaTaskStatusId);
            // A row that already has an EndTimeStamp has been closed before, for example by
            // _saveFinishStatus, and is left alone.
            if (status == null || status.EndTimeStamp != null)
                return;
            // A requested cancel is recorded as Cancelled and anything else as Unsuccessful; the
            // message names the state, for example ending in "(Disposed).".
            status.State = _bcancelRequested ? PATaskState.Cancelled : PATaskState.Unsuccessful;
            status.EndTimeStamp = DateTime.Now;
            status.Message = "Task ended without reporting its result (" + state + ").";
            _vtaskService.UpdateStatus(status);
        }
    }
}
