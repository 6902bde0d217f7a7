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
                return PAExportDestinationType.DirectDownload;
            }
        }

        public override async Task<ValidateResult> DeliverAsync(ExportFileResult results, IPATaskConcierge concierge)
        {
            var validateResult = this.Validate();

            // Validate always passes here, so delivery is left entirely to the concierge and its
            // result is returned as is.
            if (validateResult.IsValid)
                return await concierge.DownloadFile(results).ConfigureAwait(false);

            return validateResult;
        }

        public override ValidateResult Validate()
        {
            // no validation rules for this class at this point
            return new ValidateResult(true);
        }
    }
}
