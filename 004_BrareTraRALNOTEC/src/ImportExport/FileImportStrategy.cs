using NLog;
using NLog.Targets;
using BrareTra.RALNOTEC.Dal;
using BrareTra.RALNOTEC.ImportExport;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Tasks;
using System;
using System.Threading.Tasks;

namespace BrareTra.RALNOTEC.ImportExport
{
    public class FileImportStrategy
    {
        #region Methods

        /// <summary>
        /// Runs the importer against the concierge and returns its result as an import result.
        /// </summary>
        public async Task<ImportFileResult> ExecuteAsync(IPATaskConcierge concierge, IFileImporter importer)
        {
            // The "as" cast yields null when the importer returns a result that is not an
            // ImportFileResult.
            ImportFileResult result = await importer.ExecuteAsync(concierge).ConfigureAwait(false) as ImportFileResult;

            return result;
        }
        #endregion
    }
}
