using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Tasks;
using System;

namespace BrareTra.RALNOTEC.TaskRunner
{
    /// <summary>
    /// Helper class of functions which are universally applicable for PA Tasks.
    /// </summary>
    public partial class PATaskConcierge : IPATaskConcierge, IDisposable
    {
        /// <summary>
        /// The nullable status fields below hold cached status values, and Dispose resets them to
        /// null.
        /// </summary>
        private System.Nullable<int> _istatusItems;
        private System.Nullable<DateTime> _istatusLastUpdate;
        private string _istatusMessage;
        private string _istatusProgress;
        private System.Nullable<int> _vtaskStatusId;
        readonly private string _vdataPath;
        readonly private IPATaskLogger _vlogger;
        /// <summary>
        /// The status record ID is fixed at construction and used for every status update this
        /// concierge makes.
        /// </summary>
        readonly private int _vpaTaskStatusId;
        readonly private string _vworkingPath;
        readonly private IPATaskService _vtaskService;
        //
        private bool _bcancelRequested = false;
        private int? _objectId;
        private DateTime _startTime;
        private string _strHelperName = null;
        //
        private bool _bPayload;
        private string _payloadFileName;
        private PATaskStatusPayloadType _payloadType;
        /// <summary>
        /// The finish state is kept so that the saved finish status carries the state given to
        /// NotifyFinish.
        /// </summary>
        private PATaskState _finishState;

        /// <summary>
        /// Instantiate a new instance of <see cref="PATaskConcierge"/> which supports
        /// logging support to the library database, task update support of task database record,
        /// progress tracking and file-saving facilities. The availability of what functions
        /// depends on the type of tasks.
        /// </summary>
        public PATaskConcierge(IPATaskService taskService,
            IPATaskLogger logger,
            int taskStatusId,
            string workingDirectory, string dataDirectory)
        {
                _vtaskService = taskService;
                _vlogger = logger;
                _vpaTaskStatusId = taskStatusId;
                _vworkingPath = workingDirectory;
                _vdataPath = dataDirectory;
            }

        /// <summary>
        /// The property indicates whether there's stop request send to the task.
        /// When true, the task should stop whatever it does in the next opportunity.
        /// This value will be checked only after the execution of <see cref="RequestCancel()"/> method.
        /// </summary>
        public bool CancelRequested
        {
            get
            {
                // The value is read through a helper rather than directly from the field set by
                // RequestCancel.
                return _checkCancelRequested();
            }
        }

        public bool ShouldCancel => CancelRequested;
        public bool IsCancelled => CancelRequested;
        /// <summary>
        /// Gets the location of where files of this task could be saved as the task's data.
        /// The files are used to keep track of the result of the task's action and to be used
        /// to support additional actions like cancel and retry.
        /// </summary>
        public string DataPath { get { return _vdataPath; } }
        /// <summary>
        /// Gets the logger being associated with the concierge.
        /// </summary>
        public IPATaskLogger Logger => _vlogger;
        /// <summary>
        /// Gets the associated task status database record ID.
        /// </summary>
        public int TaskStatusId { get { return _vpaTaskStatusId; } }
        /// <summary>
        /// Gets the location of where files can be saved as the side effect of the task.
        /// </summary>
        public string WorkingPath { get { return _vworkingPath; } }
        public DateTime TaskStarted { get { return _startTime; } }
        private BrareTra.Common.DataLayer.IUnitOfWork _handle;
        public BrareTra.Common.DataLayer.IUnitOfWork Handle { get { return _handle ?? (_handle = new DataLayer.UnitOfWorkFactory().CreateUnitOfWork()); } }
        public Notifications.INotificationService NotificationService { get { return new Notifications.NotificationService(new DataLayer.SettingsRetrieveService()); } }
        /// <summary>
        /// Release resources being used by the instance of this concierge.
        /// </summary>
        public void Dispose()
        {
            // Cached values are cleared before the logger is disposed and the disposed state is
            // recorded.
            _istatusItems = null;
            _istatusLastUpdate = null;
            _istatusMessage = null;
            _istatusProgress = null;
            _vtaskStatusId = null;
            _strHelperName = null;
            //
            (Logger as IDisposable)?.Dispose();
            _handle?.Dispose();
            // This status update runs after the logger is disposed, so it must not write through
            // Logger.
            _updateTaskStatusItems(PAState.Disposed);
        }
        /// <summary>
        /// Notify the library of the finish of action from the task.
        /// </summary>
        public void NotifyFinish(PATaskState state, string message)
        {
            // save the state
            _updateTaskStatus(state, message);
            // log
            Logger.Event("Finish with " + state);
            //
            _finishState = state;
            // NotifyPayload and NotifyGeneratedObjectId must be called before this, or their
            // values are missing from the saved finish status.
            _saveFinishStatus();
        }
        /// <summary>
        /// Notify the library about the generated object ID after it's completed and the generated
        /// object is saved.
        /// </summary>
        public void NotifyGeneratedObjectId(System.Nullable<int> objectId)
        {
            // Null is accepted when no object was generated.
            _objectId = objectId;
        }
        /// <summary>
        /// Notify the library about the availability of payload.
        /// </summary>
        public void NotifyPayload(string payloadFileName, PATaskStatusPayloadType payloadType)
        {
            _payloadFileName = payloadFileName;
            _payloadType = payloadType;
            _bPayload = true;
        }
        /// <summary>
        /// The task informs its current it's still alive and its progress.
        /// </summary>
        public void NotifyProgress(string message)
        {
            // Every progress call sets the state back to Running, so it should not be called
            // after NotifyFinish.
            _updateTaskStatus(PATaskState.Running, message);
            // log it
            Logger.Event(message);
        }
        /// <summary>
        /// The task informs its current it's still alive and its progress. The bar is also provided.
        /// </summary>
        /// <param name="message">A progress message.</param>
        /// <param name="currentProgress">A current progress of the bar.</param>
        /// <param name="maxProgress">Max progress of the bar.</param>
        public void NotifyProgress(string message, int currentProgress, System.Nullable<int> maxProgress = default(Nullable<int>))
        {
            // status update
            _updateTaskStatus(PATaskState.Running, message, currentProgress, maxProgress);
            // the bar's progress is stored with the message, which is logged
            Logger.Event(message);
        }
        /// <summary>
        /// Notify the library the task execution has starts and the progress is just starting.
        /// </summary>
        public void NotifyStart(string message = null)
        {
            // record the start timing
            _startTime = DateTime.Now;
            // set the task status item
            _setTaskStatus(_vpaTaskStatusId, PATaskState.Running, this._startTime, message);
            // log
            Logger.Event("Starting in progress " + message ?? "");
        }
        /// <summary>
        /// A task can check if someone has requested the task to be cancelled before its execution ends.
        /// </summary>
        public void RequestCancel()
        {
            // The event is logged before the flag is set, and the flag is never reset on this
            // instance.
            Logger.Event("SYSTEM has requested task cancel.");
            _bcancelRequested = true;
        }
    }
}
