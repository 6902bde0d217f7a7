using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Security.Cryptography;
using BrareTra.RALNOTEC.Extensions;
using BrareTra.RALNOTEC;
using BrareTra.RALNOTEC.Dal;
using BrareTra.RALNOTEC.Tasks;
using BrareTra.RALNOTEC.ImportExport;
using System.Net.Http;
using System.Net.Http.Headers;
using Newtonsoft.Json;
using BrareTra.RALNOTEC.Web;

namespace BrareTra.RALNOTEC.ImportExport
{
    public abstract class FileImportTask: PATask, IFileImporter
    {
        #region Constructors
        #endregion

        protected IPATaskConcierge _concierge;

        #region Methods
        public Int32 Id { get; set; }
        public abstract IFileImportSource ImportFrom { get; }

        public override async Task<PATaskResult> ExecuteAsync(IPATaskConcierge concierge)
        {
            // Stores the concierge for later CheckCancelled calls, then runs the import
            // synchronously with no collected files; a non-ImportExportTaskConcierge arrives as
            // null.
            return PerformImport((_concierge = concierge) as ImportExportTaskConcierge, null);
        }

        public abstract ImportFileResult PerformImport(IPATaskConcierge concierge, List<String> collectedFiles);
        
        public abstract void Cleanup();

        protected ImportFileResult FailImport(String error)
        {
            return new ImportFileResult()
            {
                State = PATaskResultState.Failed,
                ResultMessage = error
            };
        }

        /// <summary>
        /// Keeps the exception alongside the message in the failed result.
        /// </summary>
        protected ImportFileResult FailImport(Exception ex, String error)
        {
            return new ImportFileResult()
            {
                State = PATaskResultState.Failed,
                Exception = ex,
                ResultMessage = error
            };
        }

        /// <summary>
        /// On cancellation, cleans up and records the Cancelled flag on this task's row; returns
        /// true so the caller can stop.
        /// </summary>
        protected Boolean CheckCancelled(ExportFileResult result)
        {
            if (_concierge.IsCancelled)
            {
                using (var c = new BrareTraDbContext())
                {
                    Cleanup();
                    // Requires Id to match an existing task row; Find returns null otherwise.
                    var taskEntity = c.PATasks.Find(Id);
                    taskEntity.ResultFlag = (int)PATaskResultState.Cancelled;
                    c.SaveChanges();
                }

                return true;
            }
            return false;
        }
        #endregion
    }
}
