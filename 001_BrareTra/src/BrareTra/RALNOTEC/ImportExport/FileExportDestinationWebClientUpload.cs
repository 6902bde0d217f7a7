/*
 * Uploads an export's first deliverable through WebClient after gzip-compressing it, for derived
 * classes that supply the verb, allowed URL schemes and error text. DeliverAsync runs Validate
 * first and returns any failure unchanged. Otherwise it reads the whole file into memory,
 * compresses it, builds the target address, uploads with the configured credentials, logs the
 * server's reply and reports success. Upload failures are rethrown wrapped in a PATaskException.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Threading.Tasks;

using BrareTra.RALNOTEC.Exceptions;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Tasks;

namespace BrareTra.RALNOTEC.ImportExport
{
    /// <summary>
    /// This is an abstract class - there should be no need to create instances of this class. Use derived instances to make uploads :)
    /// </summary>
    public abstract class FileExportDestinationWebClientUpload : BaseFileExportDestination
    {
        private bool _AppendFilename = true;
        public bool AppendFilename
        {
            get
            {
                return _AppendFilename;
            }
            set
            {
                _AppendFilename = value;
            }
        }

        public abstract string Method { get; }

        public string Password { get; set; }

        public string Url { get; set; }

        public string Username { get; set; }

        public abstract List<string> ValidSchemes { get; }

        protected abstract string ExceptionMessageFormat { get; }

        public override async Task<ValidateResult> DeliverAsync(ExportFileResult results, IPATaskConcierge concierge)
        {
            ValidateResult instanceValidation = this.Validate();

            if (!instanceValidation.Success)
                return instanceValidation;

            // Only the first deliverable is sent, and any others are left out.
            using (var requestedFile = new MemoryStream(File.ReadAllBytes(results.Deliverables.First())))
            using (var gzipedStream = new MemoryStream())
            {
                // Compress
                using (var gzip = new GZipStream(gzipedStream, CompressionMode.Compress))
                {
                    // The gzip stream is disposed before ToArray is called below, so the
                    // compressed bytes are fully flushed into gzipedStream.
                    await requestedFile.CopyToAsync(gzip).ConfigureAwait(false);
                }

                // Upload
                using (var client = new WebClient())
                {
                    var uploadPath = this.AppendFilename ? string.Concat(this.Url, new FileInfo(results.Deliverables.First()).Name) : this.Url;
                    var uploadUri = new Uri(uploadPath, UriKind.Absolute);

                    client.Credentials = new NetworkCredential(this.Username, this.Password);

                    byte[] response;
                    try
                    {
                        response = await client.UploadDataTaskAsync(uploadUri, this.Method, gzipedStream.ToArray()).ConfigureAwait(false);
                    }
                    catch (Exception e)
                    {
                        // The message format receives only the URI's path, without host or query.
                        throw new PATaskException(
                            string.Format(this.ExceptionMessageFormat, uploadUri.AbsolutePath),
                            e);
                    }

                    // The reply body is decoded as UTF-8 and logged as an event, and its content
                    // has no effect on success.
                    var responseText = System.Text.Encoding.UTF8.GetString(response);
                    concierge.Logger.Event(responseText);

                    return new ValidateResult(true);
                }
            }
        }

        public override ValidateResult Validate()
        {
            // checks common to all FileExportDestinationWebClientUpload object methods
            if (string.IsNullOrWhiteSpace(Url))
                return new ValidateResult(false, string.Format("{0} URL is null or whitespace", this.Method));

            // A trailing slash is refused outright, so with AppendFilename a file name never
            // directly follows a slash.
            if (Url.EndsWith("/") == true)
                return new ValidateResult(false, string.Format("{0} URL cannot end with / - this may result in a hard drive being deleted.", this.Method));

            Uri destinationUri;

            // This fails when Url is not absolute or when its scheme, compared ignoring case, is
            // not in ValidSchemes; the checks run in order and the first failure is returned.
            if (Uri.TryCreate(Url, UriKind.Absolute, out destinationUri) == false
                || ValidSchemes.Any(s => s.Equals(destinationUri.Scheme, StringComparison.OrdinalIgnoreCase)) == false)
                return new ValidateResult(false, string.Format("{0} URL does not have a valid scheme.", this.Method));

            if (string.IsNullOrWhiteSpace(Username))
                return new ValidateResult(false, string.Format("{0} Username is null or whitespace", this.Method));

            if (string.IsNullOrWhiteSpace(Password))
                return new ValidateResult(false, string.Format("{0} Password is null or whitespace", this.Method));

            return new ValidateResult(true);
        }
    }
}
