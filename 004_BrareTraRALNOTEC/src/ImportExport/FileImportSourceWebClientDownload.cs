/*
 * Abstract base for sources that download one file from a URL, where each subclass supplies its
 * SourceType and the URI schemes it accepts. Url, Username and Password are set before use.
 * CollectAsync checks the parsed scheme, downloads with those credentials into a new temporary
 * file and returns that file as the only collected file, or returns errors and no files. Validate
 * tests only the raw URL text against the schemes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Tasks;

namespace BrareTra.RALNOTEC.ImportExport
{
    /// <inheritdoc />
    public abstract class FileImportSourceWebClientDownload : IFileImportSource
    {
        #region Properties

        /// <inheritdoc />
        public abstract List<string> ValidSchemes { get; }

        /// <inheritdoc />
        public abstract PAImportSourceType SourceType { get; }

        /// <inheritdoc />
        public string Url
        {
            get { return this._url; }
            set { this._url = value; }
        }

        /// <inheritdoc />
        public string Username
        {
            get { return this._username; }
            set { this._username = value; }
        }

        /// <inheritdoc />
        public string Password
        {
            get { return this._password; }
            set { this._password = value; }
        }

        #endregion

        #region Public Methods

        /// <inheritdoc />
        public async Task<CollectResult> CollectAsync(IPATaskConcierge concierge)
        {
            CollectResult unauthenticatedResult = new CollectResult();

            string filename;
            // Authenticate and get filename

            using (WebClient webClient = new WebClient())
            {
                // Credentials are attached even when Username and Password are null.
                webClient.Credentials = new NetworkCredential(Username, Password);

                // A malformed or relative Url makes the constructor throw; it is not caught here,
                // so the exception reaches the caller.
                Uri uri = new Uri(this._url);
                if (!this.ValidSchemes.Any(x => uri.Scheme == x))
                {
                    unauthenticatedResult.AddError("The given address is not a valid FTP or HTTP site");
                    return unauthenticatedResult;
                }

                // GetTempFileName creates an empty file with a unique name, which the download
                // then overwrites.
                filename = Path.GetTempFileName();

                try
                {
                    // Specify the download path so it doesn't default to the User's Downloads directory
                    await webClient.DownloadFileTaskAsync(uri, filename).ConfigureAwait(false);
                }
                catch (WebException error)
                {
                    // Only WebException is handled; some cases add the exception message as a
                    // second error for detail.
                    switch (error.Status)
                    {
                        case WebExceptionStatus.ConnectFailure:
                            unauthenticatedResult.AddError("The RALNOTEC server appears to be offline.");
                            break;
                        // ProtocolError is raised when the server answers with an error status.
                        case WebExceptionStatus.ProtocolError:
                            unauthenticatedResult.AddError("The file does not exist at the given address.");
                            break;
                        case WebExceptionStatus.ProxyNameResolutionFailure:
                            unauthenticatedResult.AddError("The RALNOTEC server name was not resolved. Please see details.");
                            unauthenticatedResult.AddError(error.Message);
                            break;
                        case WebExceptionStatus.UnknownError:
                            unauthenticatedResult.AddError("There was an unknown error contacting the RALNOTEC server. Please see details.");
                            unauthenticatedResult.AddError(error.Message);
                            break;
                        default:
                            unauthenticatedResult.AddError("FTP or HTTP error. Please enable full error logging for more details.");
                            unauthenticatedResult.AddError(error.Message);
                            break;
                    }
                    // The error result has no CollectedFiles, so LocalCollectedFiles yields an
                    // empty list.
                    return unauthenticatedResult;
                }
            }

            // Get file
            CollectResult result = new CollectResult
            {
                CollectedFiles = new List<string> { filename }
            };

            // Status keeps its default, Success, and the temporary file path is the only collected
            // file.
            return result;
        }

        /// <inheritdoc />
        public virtual ValidateResult Validate()
        {
            ValidateResult result = new ValidateResult();

            // A substring test on the raw text, looser than the parsed check in CollectAsync: with
            // schemes http and https, "myhttpsite.com" passes here because it contains "http".
            if (!this.ValidSchemes.Any(this._url.Contains))
            {
                result.AddError($"The url address is invalid. Please prefix the address with either {string.Join(" or ", this.ValidSchemes.Select(x => $"{x}://"))}.");
                return result;
            }

            return result;
        }

        #endregion

        #region Private Members

        /// <summary>
        /// Backing fields for Url, Username and Password.
        /// </summary>
        private string _url;
        private string _username;
        private string _password;

        #endregion
    }
}
