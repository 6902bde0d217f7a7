using System;
using System.Threading.Tasks;
using BrareTra.RALNOTEC.ImportExport.Resources;
using BrareTra.RALNOTEC.ImportExport.Strategies;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Tasks;

namespace BrareTra.RALNOTEC.ImportExport
{
    public class CustomSourceImportStrategy
    {
        /// <summary>
        /// Always yields first and then returns a result with a null task; the concierge and
        /// importer arguments are not used.
        /// </summary>
        public async Task<PATaskResult> ExecuteAsync(IPATaskConcierge concierge, ICustomSourceImporter importer)
        {
            await Task.Yield(); // yield, just so we are an asynchronous method
            return new PATaskResult(null);
        }
    }
}
