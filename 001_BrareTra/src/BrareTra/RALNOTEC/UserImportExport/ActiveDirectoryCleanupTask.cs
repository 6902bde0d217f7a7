/*
 * A schedulable ADCleanup task that runs ActiveDirectoryManager.CleanupOldData on its own
 * long-running task and reports the outcome as a PATaskResult. The result is Cancelled if the
 * concierge's token is cancelled once cleanup returns, Error with any thrown exception, and
 * Completed otherwise. ReportStart and ReportEnd bracket every run.
 */
using System;
using System.Threading.Tasks;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Tasks;
using BrareTra.RALNOTEC.Tasks.Resources;

namespace BrareTra.RALNOTEC.UserImportExport
{
    public class ActiveDirectoryCleanupTask : PATask
    {
        private readonly IUserImportExportService _userImportExportService;
        
        public ActiveDirectoryCleanupTask() : this(new UserImportExportService())
        { }

        public ActiveDirectoryCleanupTask(IUserImportExportService userImportExportService)
        {
            _userImportExportService = userImportExportService;
        }

        public override bool IsSchedulable
        {
            get { return true; }
        }

        public override PATaskClass TaskClass
        {
            get { return PATaskClass.ADCleanup; }
        }

        public override Task<PATaskResult> ExecuteAsync(IPATaskConcierge concierge)
        {
            // LongRunning hints the scheduler to give the cleanup a dedicated thread instead of a
            // thread-pool thread.
            return System.Threading.Tasks.Task.Factory.StartNew(() => 
            {
                try
                {
                    ReportStart(concierge);
                    // Clean up AD        
                    var ad_manager = new PA7.ActiveDirectory.ActiveDirectoryManager();
                    ad_manager.CleanupOldData(concierge.CancellationToken.Value);
                

                    // Cancellation is checked only after CleanupOldData returns, so a run
                    // cancelled midway reports Cancelled rather than Completed.
                    if (concierge.CancellationToken.Value.IsCancellationRequested) // Cancelled
                    {
                        return new PATaskResult
                        {
                            TaskStatus = PATaskResultStatus.Cancelled
                        };
                    }

                    return new PATaskResult
                    {
                        TaskStatus = PATaskResultStatus.Completed
                    };                
                }
                catch (Exception ex)
                {
                    return new PATaskResult
                    {
                        TaskStatus = PATaskResultStatus.Error,
                        Exception = ex
                    };
                }
                finally
                {
                    // Runs on every return path, including after an exception, so each ReportStart
                    // gets a matching ReportEnd.
                    ReportEnd(concierge);
                }
            }, TaskCreationOptions.LongRunning);
        }

    }
}
