/*
 * Downloads a settings export from a local web endpoint using the caller's session cookies, checks
 * the body against a JSON schema through Ensure.RequiredJson, and writes it to a file at the given
 * path. DownloadESFSettings does this with an HttpClient GET and an explicit status check.
 * DownloadClassicalESFSettings does it with an HttpWebRequest POST to a report page named after a
 * SettingsFile value. Both methods return null without any request when _weburl contains
 * WebtierURLs.Login. Otherwise they report the outcome in an APIResult<string> that carries the
 * session's CookieContainer back to the caller, with the file path in Data on success.
 */
using System;
using System.IO;
using System.Net;
using System.Threading.Tasks;
using BrareTra.Helpers;
using BrareTra.RALNOTEC.LexmarkRegistration.Enums;
using BrareTra.RALNOTEC.LexmarkRegistration.Helpers;
using BrareTra.RALNOTEC.LexmarkRegistration.Models;
using BrareTra.RALNOTEC.Models;
using NLog;
using System.Net.Http;
using System.Net.Http.Headers;

namespace BrareTra.RALNOTEC.LexmarkRegistration
{
    /// <summary>
    /// Keeps no per-call state apart from _weburl, which both download methods read before doing
    /// any work.
    /// </summary>
    internal class DownloadService : BaseService
    {
        /// <summary>
        /// Gates both downloads, and must be non-null before either method runs because Contains is
        /// called on it directly.
        /// </summary>
        private string _weburl;

        /// <summary>
        /// Returns null when gated, and otherwise an APIResult describing success, a schema failure
        /// or a download failure. Exceptions from GetAsync itself, such as the ten-minute timeout
        /// expiring, are outside the try block and reach the caller rather than becoming a result.
        /// </summary>
        public async Task<APIResult<string>> DownloadESFSettings(string exportESFsettingsDir, SessionCookie sessionCookie)
        {
            APIResult<string> result = null;

            // This Code is required in order to avoid a conflict with the webtier and CookieContainer class causing 
            // cookies to be duplicate. Once the cookie is downloaded via the webtier, it is used in the session 
            if (!_weburl.Contains(WebtierURLs.Login))
            {
                {
                    // The handler uses the session's own CookieContainer, so cookies set by the
                    // response land in the same container that is handed back in every result.
                    using (var handler = new HttpClientHandler())
                    {
                        handler.CookieContainer = sessionCookie.CookieContainer;
                        handler.AllowAutoRedirect = true;
                        // Manual means no client certificate is picked automatically from the
                        // certificate store.
                        handler.ClientCertificateOptions = ClientCertificateOption.Manual;

                        // TimeSpan(0, 10, 0) is 0 hours, 10 minutes, 0 seconds, matching the
                        // 600000 ms used by the classical download.
                        HttpClient httpClient = new HttpClient(handler)
                        {
                            Timeout = new TimeSpan(0, 10, 0)
                        };

                        HttpResponseMessage response = await httpClient.GetAsync("http://localhost/esf").ConfigureAwait(false);

                        // Non-success status codes skip reading the body entirely and report the
                        // server's ReasonPhrase instead.
                        if (response.IsSuccessStatusCode)
                        {
                            // Covers reading, validation and the file write, so any exception in
                            // these steps becomes an UnableToDownloadSettings result with the
                            // exception attached.
                            try
                            {
                                // *** Write the page to the local file system
                                using (var stream = await response.Content.ReadAsStreamAsync())
                                {
                                    using (var requeststream = stream)
                                    {
                                        ValidationError validationError = new ValidationError();
                                        // RequiredJson fills validationError by ref while
                                        // returning the stream to copy; the file is written only
                                        // when no validation error was recorded.
                                        using (Stream responseStream = Ensure.RequiredJson(requeststream, RALNOTEC.LexmarkRegistration.Resources.LexToConsumption.JSONschema, ref validationError))
                                        {
                                            LoggingService.LogToFile("Downloading eSF Settings:" + exportESFsettingsDir, TraceLevel.Info);

                                            if (validationError.Error == ValidationErrorType.None)
                                            {
                                                // File.Create replaces any existing file, and
                                                // GetFullPath resolves a relative path against the
                                                // process's current directory.
                                                using (FileStream fileStream = File.Create(Path.GetFullPath(exportESFsettingsDir)))
                                                {
                                                    await responseStream.CopyToAsync(fileStream);
                                                }

                                                // Data holds the path exactly as passed in, not the
                                                // resolved full path.
                                                result = new APIResult<string>
                                                {
                                                    ErrorId = RALNOTEC.LexmarkRegistration.Enums.eSFServiceError.Success,
                                                    Data = exportESFsettingsDir,
                                                    Success = true,
                                                    CookieContainer = sessionCookie.CookieContainer,
                                                    Messages = new string[]
                                                    {
                                                        "eSF Settings Downloaded."
                                                    }
                                                };
                                            }
                                            else
                                            {
                                                // On a schema failure no file is created, and the
                                                // ValidationError is returned so the caller can see
                                                // why the body was rejected.
                                                result = new APIResult<string>
                                                {
                                                    ErrorId = RALNOTEC.LexmarkRegistration.Enums.eSFServiceError.DataBindingError,
                                                    Success = false,
                                                    ValidationError = validationError,
                                                    CookieContainer = sessionCookie.CookieContainer,
                                                    Data = null,
                                                    Messages = new string[]
                                                    {
                                                        "eSF Settings Downloaded Error Data Binding Error"
                                                    }
                                                };
                                            }
                                        }
                                    }
                                }
                            }
                            catch (Exception e)
                            {
                                // Logged at Info level like the success message, so failures are
                                // told apart only by the text.
                                LoggingService.LogToFile("Unable to download eSF Settings:" + exportESFsettingsDir, TraceLevel.Info);

                                // The first message is the enum's numeric value as a string,
                                // followed by readable text.
                                result = new APIResult<string>
                                {
                                    ErrorId = RALNOTEC.LexmarkRegistration.Enums.eSFServiceError.UnableToDownloadSettings,
                                    Data = null,
                                    CookieContainer = sessionCookie.CookieContainer,
                                    Success = false,
                                    Exception = e,
                                    Messages = new string[]
                                    {
                                        ((int)RALNOTEC.LexmarkRegistration.Enums.eSFServiceError.UnableToDownloadSettings).ToString(),
                                        "Unable to download eSF Settings"
                                    }
                                };
                            }
                        }
                        else
                        {
                            result = new APIResult<string>
                            {
                                ErrorId = RALNOTEC.LexmarkRegistration.Enums.eSFServiceError.UnableToDownloadSettings,
                                Data = null,
                                CookieContainer = sessionCookie.CookieContainer,
                                Success = false,
                                Messages = new string[]
                                {
                                    ((int)RALNOTEC.LexmarkRegistration.Enums.eSFServiceError.UnableToDownloadSettings).ToString(),
                                     response.ReasonPhrase
                                }
                            };

                            // Logs the status code, while the result carries only the reason
                            // phrase.
                            LoggingService.LogToFile("Unable to download eSF Settings " + response.StatusCode, TraceLevel.Info);
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Returns null when gated. The page name comes from settingsFile.ToString(), so the enum
        /// member's name forms part of the path. Unlike DownloadESFSettings, a successful result
        /// sets no ErrorId or Messages, leaving them at their defaults.
        /// </summary>
        public async Task<APIResult<string>> DownloadClassicalESFSettings(string exportESFsettingsDir, SessionCookie sessionCookie, SettingsFile settingsFile)
        {
            APIResult<string> result = null;
            // This Code is required in order to avoid a conflict with the webtier and CookieContainer class causing 
            // cookies to be duplicate. Once the cookie is downloaded via the webtier, it is used in the session 
            if (_weburl.Contains(WebtierURLs.Login) == false)
            {
                {
                    HttpWebRequest request = (HttpWebRequest)System.Net.WebRequest.Create("http://localhost/cgi-bin/dynamic/printer/config/reports/" + settingsFile.ToString() + ".html");

                    request.CookieContainer = sessionCookie.CookieContainer;   // We will inject the CookieContainer
                    request.ContentType = "com.lexmark.settings.file";
                    request.Method = "POST";
                    request.Credentials = CredentialCache.DefaultCredentials;
                    // 600000 ms is ten minutes.
                    request.Timeout = 600000;
                    // ServicePointManager.SecurityProtocol is a process-wide setting, so assigning
                    // it here also affects other connections made afterwards.
                    ServicePointManager.SecurityProtocol = sessionCookie.SecurityProtocol;
                    request.Headers.Add("Content-Security-Policy", RALNOTEC.LexmarkRegistration.Resources.Strings.ContentSecurityPolicy);
                    request.UserAgent = RALNOTEC.LexmarkRegistration.Resources.Strings.UserAgent;
                    // The session's login URL is sent as Referer with this POST.
                    request.Referer = sessionCookie.WebtierLoginURL;

                    try
                    {
                        LoggingService.LogToFile("Downloading " + settingsFile.ToString() + " Settings:" + exportESFsettingsDir, TraceLevel.Info);

                        // GetResponseAsync throws a WebException for error status codes, so HTTP
                        // failures reach the outer catch instead of needing a status check.
                        Task<WebResponse> task = request.GetResponseAsync();

                        using (WebResponse response = await task)
                        {
                            // Declared outside the try so the finally block can close the stream
                            // even if validation or the file write throws.
                            Stream inputStream = null;
                            try
                            {
                                inputStream = response.GetResponseStream();
                                // *** Write the page to the local file system
                                ValidationError validationError = new ValidationError();
                                using (Stream responseStream = Ensure.RequiredJson(inputStream, RALNOTEC.LexmarkRegistration.Resources.LexToConsumption.JSONschema, ref validationError))
                                {
                                    if (validationError.Error == ValidationErrorType.None)
                                    {
                                        using (FileStream fileStream = File.Create(Path.GetFullPath(exportESFsettingsDir)))
                                        {
                                            await responseStream.CopyToAsync(fileStream);
                                        }

                                        result = new APIResult<string>
                                        {
                                            Data = exportESFsettingsDir,
                                            Success = true,
                                            CookieContainer = sessionCookie.CookieContainer
                                        };
                                    }
                                    else
                                    {
                                        result = new APIResult<string>
                                        {
                                            ErrorId = eSFServiceError.DataBindingError,
                                            Success = false,
                                            ValidationError = validationError,
                                            CookieContainer = sessionCookie.CookieContainer
                                        };
                                    }
                                }
                                // Logged after both the success and the schema-failure branches,
                                // so this message does not by itself mean a file was written.
                                LoggingService.LogToFile("Downloaded " + settingsFile.ToString() + " Settings:" + exportESFsettingsDir, TraceLevel.Info);
                            }

                            finally
                            {
                                // Errors while closing the response stream are swallowed so they
                                // cannot replace the result or an exception already in flight.
                                try
                                {
                                    if (inputStream != null)
                                    {
                                        inputStream.Close();
                                    }
                                }
                                catch (Exception)
                                {
                                }
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        LoggingService.LogToFile("Unable to download eSF Settings:" + exportESFsettingsDir, TraceLevel.Info);

                        result = new APIResult<string>
                        {
                            ErrorId = RALNOTEC.LexmarkRegistration.Enums.eSFServiceError.UnableToDownloadSettings,
                            Data = null,
                            CookieContainer = sessionCookie.CookieContainer,
                            Success = false,
                            Exception = e
                        };

                        // Only WebExceptions have their Status passed on to WebExceptionHandler;
                        // other exceptions just produce the failure result.
                        if (e is WebException)
                        {
                            WebExceptionHandler(((WebException)e).Status);
                        }
                    }
                }
            }
            return result;
        }

        #region Singleton Region

        /// <summary>
        /// NLog logger named after this class; the messages in this file are written through
        /// LoggingService instead.
        /// </summary>
        private static readonly ILogger logger = LogManager.GetCurrentClassLogger();

        private static DownloadService instance;

        #endregion Singleton Region
    }
}
