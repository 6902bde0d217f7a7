/*
 * Copies an export's deliverable files into a configured folder, and checks beforehand that the
 * folder can be found. DeliverAsync copies the deliverables one by one in list order and stops
 * between files once the concierge asks to cancel. Validate reports a missing folder as an error
 * against UNCPath. Both methods depend on UNCPath being set first.
 */
using NLog;
using BrareTra.RALNOTEC;
using BrareTra.RALNOTEC.Dal;
using BrareTra.RALNOTEC.ImportExport;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Tasks;
using BrareTra.RALNOTEC.Web;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;

namespace BrareTra.RALNOTEC.ImportExport
{
    /// <summary>
    /// Delivers export deliverables to a network folder.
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
            // The result is never marked invalid here. A failure in File.OpenRead, File.Create or
            // the copy is thrown out of the method, and any later files are left uncopied.
            var vr = new ValidateResult() { IsValid = true };

            // Each deliverable is copied into the folder (a mounted share or a local folder, read
            // with the rights of the process running the task); an existing file is overwritten.
            foreach (var exportSource in results.Deliverables ?? new List<string>())
            {
                // Cancellation is only checked between files, so a copy already under way
                // finishes. The result returned is still valid, with only the earlier files
                // delivered.
                if (concierge.CancelRequested)
                {
                    break;
                }

                // Only the file name is kept: a deliverable at "a\b\report.csv" is written to
                // UNCPath\report.csv. Two deliverables with the same name leave only the last one.
                using (var source = File.OpenRead(exportSource))
                using (var target = File.Create(Path.Combine(this.UNCPath, Path.GetFileName(exportSource))))
                    await source.CopyToAsync(target).ConfigureAwait(false);
            }
            return vr;
        }

        /// <summary>
        /// Fails for an empty or whitespace path. It also fails when Directory.Exists returns
        /// false, which happens when the folder is absent or when the process cannot access it.
        /// </summary>
        public override ValidateResult Validate()
        {
            var ret = new ValidateResult();

            if (string.IsNullOrWhiteSpace(this.UNCPath) || !Directory.Exists(this.UNCPath))
                ret.AddError("The folder cannot be reached.", "UNCPath", ValidationErrorType.General);

            return ret;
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
