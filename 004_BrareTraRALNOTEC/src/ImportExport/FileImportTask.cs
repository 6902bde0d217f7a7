/*
 * Forms the base for tasks that import files. ExecuteAsync passes the task to FileImportStrategy,
 * which collects files from the subclass's ImportFrom source and hands them to the subclass's
 * PerformImport. Subclasses supply the source, the import and Cleanup, while FailImport builds
 * failed results. CheckCancelled reads the concierge that ExecuteAsync stores, so it works only
 * once ExecuteAsync has started.
 */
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
            // Stores the concierge for later CheckCancelled calls, then collects the source's
            // files and imports them.
            _concierge = concierge;
            return await new FileImportStrategy().ExecuteAsync(concierge, this).ConfigureAwait(false);
        }

        public abstract ImportFileResult PerformImport(IPATaskConcierge concierge, List<String> collectedFiles);
        
        public abstract void Cleanup();

        /// <summary>
        /// Exception stays null here, so the error text becomes the message unchanged.
        /// </summary>
        protected ImportFileResult FailImport(String error)
        {
            return new ImportFileResult()
            {
                State = PATaskResultState.Failed,
                ResultMessage = error
            };
        }

        /// <summary>
        /// Exception is assigned before ResultMessage, so the setter appends the exception's
        /// message. For example, "Load failed" with an exception reading "Access denied" becomes
        /// "Load failed Access denied".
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
        /// On cancellation, cleans up; returns true so the caller can stop (the task runner
        /// records the run as cancelled).
        /// </summary>
        protected Boolean CheckCancelled(ExportFileResult result)
        {
            if (_concierge.IsCancelled)
            {
                Cleanup();
                return true;
            }
            return false;
        }
        #endregion
    }
}
