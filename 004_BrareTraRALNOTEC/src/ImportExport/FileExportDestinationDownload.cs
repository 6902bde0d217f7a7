/*
 * Delivers an export by passing every exported file, the results' common base directory, the
 * configured settings folder and the concierge token to SaveFileArchiveToStorageAsync, then
 * reports success. The value that call returns is not inspected, and cancellation is checked only
 * after it completes.
 */
using BrareTra.RALNOTEC.Models;
using Newtonsoft.Json;
using BrareTra.RALNOTEC.Tasks;
using System;
using System.IO.Compression;
using System.Linq;
using System.Threading.Tasks;

namespace BrareTra.RALNOTEC.ImportExport
{
    public class FileExportDestinationDownload : BaseFileExportDestination
    {

        public override PAExportDestinationType DestinationType { get { return PAExportDestinationType.Download; } }

        public override async Task<ValidateResult> DeliverAsync(ExportFileResult results, IPATaskConcierge concierge)
        {

            var compressed = await SaveFileArchiveToStorageAsync(results.GetExportFiles().ToArray(), results.CommonBaseDirectory, concierge.Configuration.SettingsFolderPath, concierge.Token).ConfigureAwait(false);
            concierge.CancellationToken.ThrowIfCancellationRequested();

            return ValidateResult.Passed();
        }

        /// <summary>
        /// There are no settings to check, so validation always passes.
        /// </summary>
        public override ValidateResult Validate()
        {

            //no step is required
            return ValidateResult.Passed();

        }
    }
}
