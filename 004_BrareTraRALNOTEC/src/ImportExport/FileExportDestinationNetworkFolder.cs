using NLog;
using BrareTra.RALNOTEC;
using BrareTra.RALNOTEC.Dal;
using BrareTra.RALNOTEC.ImportExport;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Tasks;
using BrareTra.RALNOTEC.Web;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace BrareTra.RALNOTEC.ImportExport
{
    /// <summary>
    /// Delivers export deliverables to a network folder, using the stored username and password for
    /// each staged file.
    /// </summary>
    public class FileExportDestinationNetworkFolder : BaseFileExportDestination
    {
        #region Constructors
        #endregion

        #region Fields
        string _username, _password, _uncpath;
        #endregion

        #region Properties
        /// <summary>
        /// Local (mounted drive) or UNC
        /// </summary>
        public override PAExportDestinationType DestinationType => PAExportDestinationType.NetworkFolder;
        public string Password { get => _password; set => _password = value; }
        public string UNCPath { get => _uncpath; set => _uncpath = value; }
        public string Username { get => _username; set => _username = value; }
        #endregion

        #region Methods

        public override async Task<ValidateResult> DeliverAsync(ExportFileResult results, IPATaskConcierge concierge)
        {
            var vr = new ValidateResult() { IsValid = true };

            // Only an ImportExportTaskConcierge carries deliverables; any other concierge returns
            // a valid result with nothing delivered.
            if (concierge is ImportExportTaskConcierge exportTaskConcierge)
            {
                // Copy to local store
                foreach (var exportSource in exportTaskConcierge.Deliverables)
                {
                    // Trailing slashes are trimmed and one backslash appended, so "\\host\share\"
                    // and "\\host\share" both yield "\\host\share\".
                    using (var _workingFile = new StagedScanFile(this.UNCPath.TrimEnd(new char[] {'\\', '/'}) + "\\", exportSource.FileName))
                    {
                        _workingFile.Password = this.Password;
                        _workingFile.Username = this.Username;
                        // Cancellation is checked per file after staging is set up, so files
                        // already copied stay and the rest are skipped.
                        if (concierge.IsCancelled)
                        {
                            break;
                        }

                        // Move to local store, with extract of metadata
                        FileCopyResult result = await _workingFile.SaveFromLocalFileAsync(exportSource.DeliverableSource, concierge.ImportBackground.Token).ConfigureAwait(false);
                    }
                }
            }
            // Always reports valid; the copy results are not folded into it.
            return vr;
        }

        /// <summary>
        /// Always returns invalid with a single "Not Implemented" error.
        /// </summary>
        public override ValidateResult Validate()
        {
            return new ValidateResult()
            {
                IsValid = false,
                ValidationErrors = { "Not Implemented" }
            };
        }

        private async Task<ValidateResult> TestConnectionAndValidateAsync(List<String> deliverables)
        {
            var vr = new ValidateResult()
            {
                IsValid = false
            };

            ImpersonateUser.RunAs(() =>
            {

            });

            return vr;
        }

        #endregion
    }
}
