using System;
using System.Threading.Tasks;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Tasks;

namespace BrareTra.RALNOTEC.ImportExport
{
    public class CustomSourceImportStrategy
    {
        /// <summary>
        /// Yields first, then runs the importer, which reads its own source, and cleans up after it.
        /// </summary>
        public async Task<PATaskResult> ExecuteAsync(IPATaskConcierge concierge, ICustomSourceImporter importer)
        {
            await Task.Yield(); // yield, just so we are an asynchronous method
            try
            {
                return importer.PerformImport(concierge);
            }
            finally
            {
                importer.Cleanup();
            }
        }
    }
}
