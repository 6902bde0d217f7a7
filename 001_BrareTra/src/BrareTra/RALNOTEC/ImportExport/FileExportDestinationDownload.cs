using System.Threading.Tasks;

using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Tasks;

namespace BrareTra.RALNOTEC.ImportExport
{
    public class FileExportDestinationDownload : BaseFileExportDestination
    {
        public override PAExportDestinationType DestinationType
        {
            get
            {
                return PAExportDestinationType.Download;
            }
        }

        public override async Task<ValidateResult> DeliverAsync(ExportFileResult results, IPATaskConcierge concierge)
        {
            var validateResult = this.Validate();

            // Validate always passes here; the files are stored as the run's payload, which the
            // site serves for download.
            if (validateResult.Success)
                return await StoreDeliverablesAsync(concierge, results.Deliverables).ConfigureAwait(false);

            return validateResult;
        }

        public override ValidateResult Validate()
        {
            // no validation rules for this class at this point
            return new ValidateResult(true);
        }
    }
}
