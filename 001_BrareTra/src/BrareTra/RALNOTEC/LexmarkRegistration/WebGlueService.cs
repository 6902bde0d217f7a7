/*
 * Talks to a Lexmark MFP's web endpoints and prepares the settings file it receives. AuthSession
 * sends the PIN and wraps the reply body as a SessionCookie. The upload, install and remove calls
 * send that cookie as a request header, relative to BaseURI. Those three calls share an error
 * pattern: exactly 200 is success, any other status has its JSON body searched for a typed entry
 * whose first error becomes a 400, and any exception is logged and returned as 500.
 * UpdateESFSettings and UpdateSecurityGroup rewrite an esfsettings XML file on disk in place,
 * using the static writer settings.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NLog;
using BrareTra.RALNOTEC.Embedded;
using BrareTra.RALNOTEC.LexmarkRegistration.Enums;
using BrareTra.RALNOTEC.LexmarkRegistration.Models;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Properties;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Serialization;

namespace BrareTra.RALNOTEC.LexmarkRegistration
{
    partial class WebGlueService : BaseService
    {
        #region Fields

        /// <summary>
        /// Shared by every instance and set once in the static constructor, as are the two fields
        /// below.
        /// </summary>
        private static readonly NLog.ILogger logger;
        /// <summary>
        /// Used by both rewrite methods: no XML declaration is written and the output is indented.
        /// </summary>
        private static readonly XmlWriterSettings esfsettingsSetting;
        private static readonly XmlSerializerNamespaces xmlns;
        /// <summary>
        /// Starts empty, and UpdateESFSettings appends "log" to it, so with that starting value the
        /// helper receives just "log".
        /// </summary>
        private string clientServicesUrl = "";

        #region Singleton Implementation

        private static WebGlueService _instance = null;

        #endregion

        #endregion

        #region Public Method Implementation
        /// <summary>
        /// Sends the PIN as a query parameter on the auth URL and keeps the whole response body as
        /// the session cookie. A non-success status is passed back without content, and an
        /// exception becomes 500.
        /// </summary>
        public async Task<APIResult<SessionCookie>> AuthSession(AuthSession authSession)
        {
            try
            {
                // The client is built from the auth URL itself rather than from BaseURI, so this
                // call does not depend on BaseURI.
                using (HttpClient client = HttpConnectionService.GetClient(authSession.AuthURL.ToString(), Settings.Default.Timeout))
                {

                    HttpResponseMessage response = await
                     client.GetAsync(authSession.AuthURL + "?password=" + authSession.AuthPIN)
                    .ConfigureAwait(false);
                    // Any 2xx status counts as success here, while the other calls in this class
                    // accept only exactly 200.
                    if (response.IsSuccessStatusCode == true)
                    {
                        // The result always reports OK, whichever 2xx status the device actually
                        // returned.
                        return new APIResult<SessionCookie>(HttpStatusCode.OK, null, new SessionCookie(await response.Content.ReadAsStringAsync()));
                    }
                    else
                    {
                        return new APIResult<SessionCookie>(response.StatusCode);
                    }
                }
            }
            catch (Exception ex)
            {
                logger.Log(LogLevel.Error, ex, "Unable to read session");
                return new APIResult<SessionCookie>(HttpStatusCode.InternalServerError);
            }

        }

        /// <summary>
        /// Reads the client services url from the MFP
        /// </summary>
        /// <returns>returns the response text, null on error</returns>
        private async Task<string> GetClientServicesUrl()
        {
            // The body is returned whatever the status code, so an error page comes back as if it
            // were the URL; only an exception yields null.
            try
            {
                using (HttpClient client = HttpConnectionService.GetClient(this.BaseURI, Settings.Default.Timeout))
                {
                    // The resource path is appended to BaseURI by plain string concatenation, so
                    // any separator between them must already be part of one of the two strings.
                    string fullRegPath = this.BaseURI + WebGlueResources.ClientServicesUrlPath;
                    HttpResponseMessage response = await
                        client.GetAsync(fullRegPath).ConfigureAwait(false);
                    return await response.Content.ReadAsStringAsync().ConfigureAwait(false);

                }
            }
            catch (Exception ex)
            {
                logger.Log(LogLevel.Error, ex, "Unable to get client services url");

                return null;
            }
        }
        #region UploadSecurityWebGlueFile

        /// <summary>
        /// Uploads the esfsettings file to Lexmark MFP
        /// </summary>
        /// <param name="esfsettingsDir">the directory containing the esfsettings file</param>
        /// <param name="sessionCookie">the session cookie from the MFP</param>
        /// <param name="fileName">the name of the esfsettings file</param>
        /// <returns>returns an APIResult object</returns>
        public async Task<APIResult> UpLoadESFSettings(string esfsettingsDir, SessionCookie sessionCookie, string fileName)
        {
            // The file is sent as one multipart part in a PUT request. On a non-200 reply the
            // method looks for the entry of type ESF_REQUEST_ADD_SETTINGS_FILE to pick out an
            // error message.
            try
            {
                MultipartFormDataContent multiPartContent;

                // The file is read from esfsettingsDir; a missing file throws and is reported as 500.
                using (multiPartContent = new MultipartFormDataContent())
                using (FileStream fileStream = new FileStream(Path.Combine(esfsettingsDir, fileName), FileMode.Open, FileAccess.Read, FileShare.Read, Settings.Default.BufferSize, useAsync: true))
                using (StreamContent streamContent = new StreamContent(fileStream, Settings.Default.BufferSize))
                {


                    // The part name comes from the resources, and fileName is sent as the part's
                    // file name.
                    multiPartContent.Add(streamContent, WebGlueResources.ESFSettingsName, fileName);

                    // The request URI is relative, so it resolves only if the returned client has
                    // a base address. Without one, SendAsync throws and the catch turns that into
                    // a 500.
                    using (HttpClient client = HttpConnectionService.GetClient(this.BaseURI, Settings.Default.Timeout))
                    using (HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Put, WebGlueResources.ESFSettingsPath)
                    { Content = multiPartContent })
                    {
                        // The cookie's Key is used as the header name and its Value as the header
                        // value.
                        request.Headers.Add(sessionCookie.Key, sessionCookie.Value);

                        HttpResponseMessage response = await client.SendAsync(request).ConfigureAwait(false);
                        // Only exactly 200 is success. A 204, for example, goes down the
                        // error-parsing branch below.
                        if (response.StatusCode == HttpStatusCode.OK)
                        {
                            return new APIResult(response.StatusCode);
                        }
                        else
                        {
                            // A non-200 body must be JSON with a "succeeded" array. A non-JSON
                            // body makes Parse throw, which ends in the catch as a 500 carrying
                            // the parser's message.
                            string successfulJson = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                            JObject jObject = JObject.Parse(successfulJson);
                            // Every element of "succeeded" must have an "@type" value, or the
                            // lambda throws.
                            IEnumerable<JToken> results = jObject["succeeded"].Where(i => i["@type"].Value<string>() == "ESF_REQUEST_ADD_SETTINGS_FILE");
                            // Two matching entries make SingleOrDefault throw, and no match gives
                            // null, whose indexer then throws. Either way the result is a 500 from
                            // the catch.
                            JArray errors = (JArray)results.SingleOrDefault()["errors"];
                            // Only the first error's description is reported, and it is reported
                            // as 400 whatever status the device sent.
                            if (errors.Count > 0)
                            {
                                return new APIResult(HttpStatusCode.BadRequest, errors.First["description"].ToString());
                            }

                            // When the errors array is empty, the body is read a second time and
                            // returned with the device's own status code.
                            if (response.Content != null)
                                return new APIResult(response.StatusCode, await response.Content.ReadAsStringAsync().ConfigureAwait(false));

                            return new APIResult(response.StatusCode, "Unknown error");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                logger.Log(LogLevel.Error, ex, "Unable to upload esfsettings");

                // The exception message becomes the result text, so callers see why the upload
                // failed.
                return new APIResult(HttpStatusCode.InternalServerError, ex.Message);
            }
        }

        #endregion UploadSecurityWebGlueFile

        #region InstallApp

        /// <summary>
        /// Installs the application package from the given directory onto the MFP specified in the sessionCookie.
        /// </summary>
        /// <param name="esfsettingsDir">the directory containing the installer file</param>
        /// <param name="sessionCookie">the unique cookie for this session provided by the MFP</param>
        /// <returns>Returns an APIResult that contains the HttpStatusCode, ReasonPhrase (the Lexmark Device Status Code), and optionally Content</returns>
        public async Task<APIResult<FLSInformation>> InstallApp(string esfsettingsDir, SessionCookie sessionCookie)
        {
            // Follows the same flow as UpLoadESFSettings, but POSTs the installer file named in
            // the resources to the firmware path and matches error entries by
            // StatusDescriptionType.
            try
            {
                MultipartFormDataContent multiPartContent;

                using (multiPartContent = new MultipartFormDataContent())
                using (FileStream fileStream = new FileStream(Path.Combine(esfsettingsDir, Resources.InstallerFileName), FileMode.Open, FileAccess.Read, FileShare.Read, Settings.Default.BufferSize, useAsync: true))
                using (StreamContent streamContent = new StreamContent(fileStream, Settings.Default.BufferSize))
                {


                    multiPartContent.Add(streamContent, Resources.InstallerName, Resources.InstallerFileName);

                    using (HttpClient client = HttpConnectionService.GetClient(this.BaseURI, Settings.Default.Timeout))
                    using (HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Post, WebGlueResources.FirmwarePath) { Content = multiPartContent })
                    {
                        request.Headers.Add(sessionCookie.Key, sessionCookie.Value);

                        HttpResponseMessage response = await client.SendAsync(request).ConfigureAwait(false);
                        if (response.StatusCode == HttpStatusCode.OK)
                        {
                            // Success carries no FLSInformation payload, only the status.
                            return new APIResult<FLSInformation>(HttpStatusCode.OK);
                        }
                        else
                        {
                            string jString = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                            JObject jObject = JObject.Parse(jString);
                            IEnumerable<JToken> results = jObject["succeeded"].Where(i => i["@type"].Value<string>() == WebGlueResources.StatusDescriptionType);
                            JArray errors = (JArray)results.SingleOrDefault()["errors"];
                            if (errors.Count > 0)
                            {
                                return new APIResult<FLSInformation>(HttpStatusCode.BadRequest, errors.First["description"].ToString());
                            }
                            if (response.Content != null)
                                return new APIResult<FLSInformation>(response.StatusCode, await response.Content.ReadAsStringAsync().ConfigureAwait(false));

                            return new APIResult<FLSInformation>(response.StatusCode, "Unknown error");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                logger.Log(LogLevel.Error, ex, "Unable to install app");

                return new APIResult<FLSInformation>(HttpStatusCode.InternalServerError, ex.Message);
            }
        }

        #endregion InstallApp

        #region RemoveApp

        /// <summary>
        /// Removes the currently installed BrareTra Embedded for Lexmark app from the printer of the given session
        /// </summary>
        /// <param name="sessionCookie">the unique cookie for this session provided by the MFP</param>
        /// <returns>Returns an APIResult containing the HttpStatusCode, ReasonPhrase (the Lexmark Device Status Code), and optionally Content.</returns>
        public async Task<APIResult<RegistrationResults>> RemoveApp(SessionCookie sessionCookie)
        {
            try
            {
                // The same name pair is sent twice: once in the query string built here, and once
                // as the form-encoded body of the DELETE.
                string postData = "name=" + WebGlueResources.FirmwareName;
                using (FormUrlEncodedContent content = new FormUrlEncodedContent(new[]
                        {
                            new KeyValuePair<string, string>("name", WebGlueResources.FirmwareName)
                        }))
                using (HttpClient client = HttpConnectionService.GetClient(this.BaseURI, Settings.Default.Timeout))
                using (HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Delete, WebGlueResources.FirmwarePath + "?" + postData) { Content = content })
                {
                    request.Headers.Add(sessionCookie.Key, sessionCookie.Value);
                    HttpResponseMessage response = await client.SendAsync(request).ConfigureAwait(false);
                    // Only exactly 200 is success. Other replies are parsed the same way as in
                    // InstallApp.
                    if (response.StatusCode == HttpStatusCode.OK)
                    {
                        return new APIResult<RegistrationResults>(HttpStatusCode.OK);
                    }
                    else
                    {
                        string jString = await response.Content.ReadAsStringAsync().ConfigureAwait(false);

                        JObject jObject = JObject.Parse(jString);
                        IEnumerable<JToken> results = jObject["succeeded"].Where(i => i["@type"].Value<string>() == WebGlueResources.StatusDescriptionType);
                        JArray errors = (JArray)results.SingleOrDefault()["errors"];
                        if (errors.Count > 0)
                        {
                            return new APIResult<RegistrationResults>(HttpStatusCode.BadRequest, errors.First["description"].ToString());
                        }
                        // Unlike the two methods above, this branch has no null-content fallback
                        // and returns the re-read body directly.
                        return new APIResult<RegistrationResults>(response.StatusCode, await response.Content.ReadAsStringAsync().ConfigureAwait(false));
                    }
                }
            }
            catch (Exception ex)
            {
                // The log text says "start app" even though this method removes the app; match on
                // this text when searching the logs.
                logger.Log(LogLevel.Error, ex, "Unable to start app");

                return new APIResult<RegistrationResults>(HttpStatusCode.InternalServerError, ex.Message);
            }
        }

        #endregion RemoveApp
        #region UpdateSecurityWebGlueSettings

        /// <summary>
        /// Updates the esfsettings file with proper baseurl and appurls.
        /// </summary>
        /// <param name="esfsettingsPath">the path to the esfsettings file</param>
        /// <param name="clientServicesUrl">the appurl deciphered from MFP</param>
        /// <param name="logLevel">the client log level needed</param>
        /// <returns>True if properly written to file , false otherwise</returns>
        public bool UpdateESFSettings(string esfsettingsPath, string clientServicesUrl, LexmarkLogLevel logLevel)
        {

            // Edits the file in three steps, then writes it back in place as UTF-8 without a BOM.
            System.Xml.XmlDocument esfsettingsXML = new System.Xml.XmlDocument();
            bool result = true;
            // Load runs outside the try, so a missing or malformed file throws to the caller
            // instead of returning false.
            esfsettingsXML.Load(esfsettingsPath);

            try
            {
                // &= is not short-circuiting, so all three updates run even after one fails. The
                // three helpers shown always return true, so result becomes false only through the
                // catch.
                result &= UpdateBaseURL(esfsettingsXML);
                result &= UpdateScanAppURL(esfsettingsXML);

                // The log level is written from the enum, and the URL argument is built from the
                // instance field, not from this method's parameter.
                result &= UpdateClientLogLevel(esfsettingsXML, this.clientServicesUrl + "log", logLevel);
                using (StringWriter sw = new StringWriter())
                using (XmlWriter writer = XmlWriter.Create(sw, esfsettingsSetting))
                {
                    // write to string
                    esfsettingsXML.Save(writer);

                    // Lexmark will not download the file if there is a BOM
                    File.WriteAllText(esfsettingsPath, sw.ToString().Replace("`", "\\`"), new UTF8Encoding(false));
                }
            }
            catch (Exception exc)
            {
                logger.Log(LogLevel.Error, exc, "Error in updating esfsettings");

                result = false;
            }

            // If the file was read but writing it back fails, false is returned and the file on
            // disk may be unchanged.
            return result;
        }

        /// <summary>
        /// Uses the same load, edit and write-back sequence as UpdateESFSettings, but applies only
        /// UpdateSecurityGroups, whose boolean is ANDed into the result.
        /// </summary>
        public bool UpdateSecurityGroup(string esfsettingsPath, string clientServicesUrl, LexmarkLogLevel logLevel)
        {

            XmlDocument esfsettingsXML = new XmlDocument();
            bool result = true;
            // As above, a load failure escapes to the caller rather than producing false.
            esfsettingsXML.Load(esfsettingsPath);

            try
            {
                using (StringWriter sw = new StringWriter())
                using (XmlWriter writer = XmlWriter.Create(sw, esfsettingsSetting))
                {
                    result &= UpdateSecurityGroups(esfsettingsXML);

                    // write to string
                    esfsettingsXML.Save(writer);

                    // Lexmark will not download the file if there is a BOM
                    File.WriteAllText(esfsettingsPath, sw.ToString().Replace("`", "\\`"), new UTF8Encoding(false));
                }
            }
            catch (Exception exc)
            {
                logger.Log(LogLevel.Error, exc, "Error in updating esfsettings");

                result = false;
            }

            return result;
        }

        #region WriteToFile Helper
        /// <summary>
        /// Uses an absolute XPath, so the element must sit exactly at /eSFSettings/base/component.
        /// If it is absent, nothing changes and true is still returned.
        /// </summary>
        private bool UpdateBaseURL(XmlDocument esfsettingsXml)
        {
            // The new text is BaseURI followed by the TCP server path, concatenated with no
            // separator check.
            XmlElement element = esfsettingsXml.SelectSingleNode("/eSFSettings/base/component") as XmlElement;
            if (element != null)
                element.InnerText = this.BaseURI + Resources.TCPServerURLPath;

            return true;
        }

        /// <summary>
        /// Points each of the four app URLs at the same server prefix plus a fixed suffix. For
        /// example, the scan entry becomes BaseURI + TCPServerURLPath + "/scan". Missing app
        /// elements are skipped one by one, and true is always returned.
        /// </summary>
        private bool UpdateScanAppURL(XmlDocument esfsettingsXml)
        {
            XmlElement element = esfsettingsXml.SelectSingleNode("/eSFSettings/apps/login/appUrl") as XmlElement;
            if (element != null)
                element.InnerText = this.BaseURI + Resources.TCPServerURLPath + "/login";


            element = esfsettingsXml.SelectSingleNode("/eSFSettings/apps/copy/appUrl") as XmlElement;
            if (element != null)
                element.InnerText = this.BaseURI + Resources.TCPServerURLPath + "/copy";

            element = esfsettingsXml.SelectSingleNode("/eSFSettings/apps/scan/appUrl") as XmlElement;
            if (element != null)
                element.InnerText = this.BaseURI + Resources.TCPServerURLPath + "/scan";

            element = esfsettingsXml.SelectSingleNode("/eSFSettings/apps/scan2host/appUrl") as XmlElement;
            if (element != null)
                element.InnerText = this.BaseURI + Resources.TCPServerURLPath + "/scan2host";

            return true;
        }

        /// <summary>
        /// ToString writes the enum member's name, or its number if the value is not a defined
        /// member.
        /// </summary>
        private bool UpdateClientLogLevel(XmlDocument securityWebGlueXML, string clientServicesUrl, LexmarkLogLevel logLevel)
        {
            // If the settings have no log level element the log level is left unchanged and true
            // is still returned.
            XmlElement element = securityWebGlueXML.SelectSingleNode("/eSFSettings/logLevel") as XmlElement;

            if (element != null)
                element.InnerText = logLevel.ToString();

            return true;
        }

        #endregion

        #endregion UpdateSecurityWebGlueSettings



        #region ConvertXmlToFormUrlData

        /// <summary>
        /// Builds a document whose root is an ESFSettingsRoot and whose single child is the
        /// serialized settings object. It then converts that document to JSON and returns it as a
        /// "config=" form value.
        /// </summary>
        private string ConvertXmlToFormUrlData(object securityWebGlue)
        {
            XmlDocument xmlDoc = new XmlDocument();
            MemoryStream xmlStream = new MemoryStream();

            // The serializer is chosen from the runtime type, so derived settings types are
            // written with their own members.
            XmlSerializer xmlSerilizer = new XmlSerializer(securityWebGlue.GetType());
            XmlSerializer xmlSerilizerRoot = new XmlSerializer(typeof(ESFSettingsRoot));

            // The root object is serialized and loaded first; the settings object is serialized
            // separately and appended under that single root element.
            xmlSerilizerRoot.Serialize(xmlStream, new ESFSettingsRoot(), xmlns);

            xmlDoc.LoadXml(Encoding.UTF8.GetString(xmlStream.ToArray()));

            MemoryStream contentStream = new MemoryStream();
            xmlSerilizer.Serialize(contentStream, securityWebGlue, xmlns);
            XmlDocument contentDoc = new XmlDocument();
            contentDoc.LoadXml(Encoding.UTF8.GetString(contentStream.ToArray()));
            // ImportNode with deep set to true copies the whole subtree into xmlDoc. Appending a
            // node that belongs to another document would throw.
            xmlDoc.DocumentElement.AppendChild(xmlDoc.ImportNode(contentDoc.DocumentElement, true));

            // With omitRootObject set to true, the root element's name is dropped from the JSON.
            // The JSON is then HTML-encoded, which is not URL encoding, before the "config="
            // prefix is added.
            return string.Format("config={0}", System.Web.HttpUtility.HtmlEncode(JsonConvert.SerializeXmlNode(xmlDoc.DocumentElement, Newtonsoft.Json.Formatting.None, true).ToString()));
        }
        #endregion ConvertXmlToFormUrlData
        #endregion
        /// <summary>
        /// Runs once before first use of the class and initialises the static members shared by all
        /// instances.
        /// </summary>
        static WebGlueService()
        {
            logger = NLog.LogManager.GetCurrentClassLogger();
            esfsettingsSetting = new XmlWriterSettings();
            esfsettingsSetting.OmitXmlDeclaration = true;
            esfsettingsSetting.Indent = true;
            // A single empty prefix mapped to an empty namespace tells XmlSerializer to emit no
            // default namespace declarations.
            xmlns = new XmlSerializerNamespaces(new[] { new XmlQualifiedName("", "") });
        }
    }
}
