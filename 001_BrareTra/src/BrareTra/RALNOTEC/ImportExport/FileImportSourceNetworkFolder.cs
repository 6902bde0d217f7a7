/*
 * Collects data files from a network folder named by a UNC path, optionally connecting with a user
 * name and password. CollectAsync and Validate each build the same optional credential and open a
 * NetworkConnection for the duration of the call. The connection's proxy resolves the remote path
 * and gathers errors. A collect uploads the proxy's UNC paths through the task concierge, while a
 * validate only checks that the path resolves. The three properties are plain fields with no
 * checks, so they must be set before either method is called.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using AutoMapper;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Tasks;

namespace BrareTra.RALNOTEC.ImportExport
{
    /// <summary>
    /// Represents a source used to find, download, extract and import widely compatible separated value
    /// data files sitting in an accessible network folder (using UNC paths).
    /// </summary>
    /// <remarks>
    /// More than one file type may be extracted from an archive and imported in an iteration
    /// of a collect task.
    /// </remarks>
    public class FileImportSourceNetworkFolder : IFileImportSource
    {

        /// <summary>
        /// Read only when both UNCPath and Username are non-empty, and may be empty or null even
        /// then.
        /// </summary>
        private string password;

        private string uncPath;

        private string username;

        public string Password
        {
            get
            {
                return this.password;
            }
            set
            {
                this.password = value;
            }
        }

        public PAImportSourceType SourceType
        {
            get
            {
                return PAImportSourceType.NetworkFolder;
            }
        }

        public string UNCPath
        {
            get
            {
                return this.uncPath;
            }
            set
            {
                this.uncPath = value;
            }
        }

        public string Username
        {
            get
            {
                return this.username;
            }
            set
            {
                this.username = value;
            }
        }

        public async Task<CollectResult> CollectAsync(IPATaskConcierge concierge)
        {
            NetworkCredential networkCredential;
            // Without a path or a user name, no credential is built, and the connection is opened
            // with null.
            if (string.IsNullOrEmpty(this.UNCPath) || string.IsNullOrEmpty(this.Username))
            {
                networkCredential = null;
            }
            else
            {
                networkCredential = new NetworkCredential()
                {
                    DomainAndUsername = this.Username,
                    Password = this.Password
                };
            }
            // The await sits inside the using block, so the connection stays open until the
            // concierge has finished uploading.
            using (var networkConnection = new NetworkConnection(this.UNCPath, networkCredential))
            {
                var unmappedRemotePath = networkConnection.Proxy.GetUnmappedRemotePath();
                var collectResult = new CollectResult();
                // The proxy's errors become the result's errors, and any one of them marks the run
                // as Error and skips the upload.
                collectResult.Errors = networkConnection.Proxy.Errors;
                if (collectResult.Errors.Any())
                {
                    collectResult.Status = CollectResult.CollectResultStatus.Error;
                }
                else if (!string.IsNullOrEmpty(unmappedRemotePath))
                {
                    // The files behind the proxy's UNC paths are copied through the concierge, and
                    // the run is marked HasMoreData.
                    var localCollectedFiles = await concierge.UploadExternalAsync(networkConnection.Proxy.UNCPaths).ConfigureAwait(false);
                    collectResult.Status = CollectResult.CollectResultStatus.HasMoreData;
                    collectResult.LocalCollectedFiles.AddRange(localCollectedFiles);
                }
                // With no errors and no remote path, the status stays as CollectResult sets it,
                // with no files.
                return collectResult;
            }
        }

        public ValidateResult Validate()
        {
            NetworkCredential networkCredential;
            var validateResult = new ValidateResult();
            if (string.IsNullOrEmpty(this.UNCPath))
            {
                validateResult.AddError(Resources.ModelValidationErrors.FileImportSource_UNCPath_Required, "UNCPath");
            }
            // An empty UNCPath does not return early, so the connection is still attempted and can
            // add a second error.
            if (string.IsNullOrEmpty(this.UNCPath) || string.IsNullOrEmpty(this.Username))
            {
                networkCredential = null;
            }
            else
            {
                networkCredential = new NetworkCredential()
                {
                    DomainAndUsername = this.Username,
                    Password = this.Password
                };
            }
            using (var networkConnection = new NetworkConnection(this.UNCPath, networkCredential))
            {
                // Validate really connects, so an unreachable or refused folder is reported as
                // Unavailable.
                if (string.IsNullOrEmpty(networkConnection.Proxy.GetUnmappedRemotePath()))
                {
                    validateResult.AddError(Resources.ModelValidationErrors.FileImportSource_UNCPath_Unavailable, "UNCPath");
                }
            }
            return validateResult;
        }
    }
}
