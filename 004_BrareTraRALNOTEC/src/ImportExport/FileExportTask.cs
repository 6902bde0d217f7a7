/*
 * Runs a file export as a task. ExecuteAsync stores the concierge and hands this task to a
 * FileExportStrategy. It then turns the strategy's result into Success, Cancelled or Failure.
 * Subclasses supply the export itself, its cleanup and the destination.
 */
using System;
using System.Threading.Tasks;
using BrareTra.RALNOTEC.Tasks;
using BrareTra.RALNOTEC.Models;
using NLog;
using FileExportState = BrareTra.RALNOTEC.Tasks.PATaskResultState;

namespace BrareTra.RALNOTEC.ImportExport
{
    public abstract class FileExportTask : PATask, IFileExporter
    {
        /// <summary>
        /// Only ExecuteAsync sets this, and CheckCancelled reads it, so ExecuteAsync must run
        /// before CheckCancelled.
        /// </summary>
        protected IPATaskConcierge _concierge;

        public abstract IFileExportDestination DeliverTo { get; }

        public int Id { get; set; }

        public async override Task<PATaskResult> ExecuteAsync(IPATaskConcierge concierge)
        {
            _concierge = concierge;

            var returnValue = new PATaskResult()
            {
                State = PATaskResultState.Success
            };

            // PerformExport is synchronous; running it on the thread pool keeps the caller
            // unblocked.
            // The strategy exports, then delivers to DeliverTo.
            var spoolResult = await Task.Run(() => new FileExportStrategy().ExecuteAsync(concierge, this)).ConfigureAwait(false);

            // Cancellation is checked before failure. A failed result that arrives under a cancel
            // request is reported as Cancelled, and its message is logged rather than returned.
            if (CheckCancelled(spoolResult))
            {
                returnValue.State = PATaskResultState.Cancelled;
            }
            else if (spoolResult.State != FileExportState.Success)
            {
                returnValue.State = PATaskResultState.Failure;
                returnValue.Message = spoolResult.Message;
            }

            return returnValue;
        }

        protected bool CheckCancelled(ExportFileResult result)
        {
            // FileExportState is an alias of PATaskResultState, so the states compare directly. A
            // concierge cancel request counts even when the export itself succeeded.
            if (result.State == PATaskResultState.Cancelled || _concierge.CancelRequested)
            {
                if (result.Message != null)
                {
                    _concierge.Logger.Error(result.Message);
                }

                return true;
            }

            return false;
        }

        public abstract ExportFileResult PerformExport(IPATaskConcierge concierge);
        public abstract void Cleanup();
    }
}
