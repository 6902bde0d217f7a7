using NLog;
using BrareTra.RALNOTEC.ImportExport;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Tasks;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace BrareTra.RALNOTEC.ImportExport
{
    public class FileImportStrategy
    {
        #region Methods

        /// <summary>
        /// Collects the files from the importer's source, then imports them; a source that
        /// collects nothing fails the import with its errors.
        /// </summary>
        public async Task<ImportFileResult> ExecuteAsync(IPATaskConcierge concierge, IFileImporter importer)
        {
            CollectResult collected = await importer.ImportFrom.CollectAsync(concierge).ConfigureAwait(false);
            if (!collected.Success)
            {
                return new ImportFileResult { State = PATaskResultState.Failed, Message = collected.ToString() };
            }
            ImportFileResult result = importer.PerformImport(concierge, collected.CollectedFiles ?? new List<string>());

            return result;
        }
        #endregion
    }
}
