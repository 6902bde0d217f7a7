/*
 * Collects import files from a UNC network folder. CollectAsync builds a NetworkConnection from
 * the stored username and password, copies from UNCPath through FileCopier, and maps the copy
 * outcome to a collect state. Validate requires only a non-blank UNCPath.
 */
using System;
using System.Threading.Tasks;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Tasks;

namespace BrareTra.RALNOTEC.ImportExport
{
    public class FileImportSourceNetworkFolder : IFileImportSource
    {
        public string UNCPath { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }

        public PAImportSourceType SourceType { get { return PAImportSourceType.FileImportFromFolder; } }

        public async Task<CollectResult> CollectAsync(IPATaskConcierge concierge)
        {
            var result = new CollectResult();

            var con = new NetworkConnection(this.UNCPath, new System.Net.NetworkCredential(this.Username, this.Password));

            var outcome = await new FileCopier().CopyFilesAsync(
                    concierge, this.UNCPath).ConfigureAwait(false);

            // Details and Exception are copied from the outcome whatever its state, so a
            // successful collection can still carry them.
            result.Details = outcome.Details;
            result.Exception = outcome.Exception;

            // A cancelled copy counts as a successful collection. Any state other than Success or
            // Cancelled becomes Failure.
            switch (outcome.State)
            {
                case FileCopyState.Success: // file copied ok
                case FileCopyState.Cancelled: // cancelled while trying copy file
                    result.State = CollectState.Success;
                    break;

                default:
                    result.State = CollectState.Failure;
                    break;
            }

            return result;
        }
        public ValidateResult Validate()
        {
            var ret = new ValidateResult();

            // Only UNCPath is checked, so a blank Username or Password still passes validation.
            if (string.IsNullOrWhiteSpace(this.UNCPath))
                ret.AddError("UNCPath", "UNCPath undefined", ValidationErrorType.Required);

            return ret;
        }

    }
}
