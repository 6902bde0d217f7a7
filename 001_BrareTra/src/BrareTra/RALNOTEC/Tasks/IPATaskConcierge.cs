using BrareTra.RALNOTEC.Models;
using System;

namespace BrareTra.RALNOTEC.Tasks
{
    /// <summary>
    /// Given to a running task for progress, cancellation, logging and result reporting; dispose it
    /// when finished.
    /// </summary>
    public interface IPATaskConcierge : IDisposable
    {
        /// <summary>
        /// Set after RequestCancel; long-running tasks should check it.
        /// </summary>
        bool CancelRequested { get; }

        /// <summary>
        /// The same as CancelRequested: the task should stop at its next opportunity.
        /// </summary>
        bool ShouldCancel { get; }

        /// <summary>
        /// The same as CancelRequested, under the name the import tasks read.
        /// </summary>
        bool IsCancelled { get; }

        IPATaskLogger Logger { get; }

        int TaskStatusId { get; }

        string WorkingPath { get; }

        string DataPath { get; }

        /// <summary>
        /// When the task started (NotifyStart), in local time.
        /// </summary>
        DateTime TaskStarted { get; }

        /// <summary>
        /// The unit of work the task's records are added to until a service saves them.
        /// </summary>
        BrareTra.Common.DataLayer.IUnitOfWork Handle { get; }

        void NotifyFinish(PATaskState state, string message);

        void NotifyProgress(string message);

        /// <summary>
        /// maxProgress is optional and defaults to null.
        /// </summary>
        void NotifyProgress(string message, int currentProgress, int? maxProgress = null);

        void NotifyStart(string message = null);

        void NotifyPayload(string payloadFileName, PATaskStatusPayloadType payloadType);

        /// <summary>
        /// Records the id of an object the task created; null when there is none.
        /// </summary>
        void NotifyGeneratedObjectId(int? objectId);

        void RequestCancel();

        /// <summary>
        /// Sends the task's mails (the system's e-mail settings).
        /// </summary>
        Notifications.INotificationService NotificationService { get; }
    }
}
