/*
 * Logs in to a device's web interface, installs or removes an app package on it, uploads settings
 * files to it, and builds the configuration text those settings contain. AuthSession runs first:
 * the SessionCookie it returns is sent as the JSESSIONID cookie by UpLoadSettings_classical,
 * InstallApp_Classical and RemoveApp_Classical, which all send through the shared client to the
 * host in CPCUrl. InstallApp_Classical parses an FLSInformation from the install reply, and
 * UpdateSettingUCF and UpdateAuthUCF turn those values into settings lines. Most methods catch
 * every exception and report it as a failed APIResult or a null return instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Runtime.Serialization;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.LexmarkRegistration.Helpers;
using BrareTra.RALNOTEC.LexmarkRegistration.Models;
using BrareTra.RALNOTEC.LexmarkRegistration.Enums;
using BrareTra.RALNOTEC.Embedded;

namespace BrareTra.RALNOTEC.LexmarkRegistration
{
    partial class DynamicService : BaseService
    {
        /// <summary>
        /// Class-wide NLog logger; only the upload and install paths write to it, and only from
        /// their catch blocks.
        /// </summary>
        private static readonly NLog.ILogger _logger = NLog.LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Path of the text file that AppendActiveDomain reads on each call to decide whether to
        /// add the activeDomain block.
        /// </summary>
        string URDUMItemPath = "";
        private static DynamicService _instance = null;
        /// <summary>
        /// Posts the serialized credentials through client.LoginAsync and turns the reply into a
        /// session cookie. On a success status, the whole response body is the cookie value. On a
        /// failure status, the body must be a plain integer logon error code, which the switch maps
        /// to a message key. Any exception, including a body that is not a number, comes back as a
        /// failed result carrying the exception message.
        /// </summary>
        public async Task<APIResult<SessionCookie>> AuthSession(AuthSession authSession)
        {
            try
            {
                // The credentials go as a UTF-8 JSON body; the field names come from how
                // JsonHelper serializes AuthSession.
                var credentialsJson = JsonHelper.JsonSerializer(authSession);
                var httpContent = new StringContent(credentialsJson, Encoding.UTF8, "application/json");
                HttpResponseMessage response = await client.LoginAsync<HttpResponseMessage>(httpContent).ConfigureAwait(false);
                // The body is read before the status check because both branches need it: it is
                // the error code on failure and the session value on success.
                string stringResult = await response.Content.ReadAsStringAsync();
                if (!response.IsSuccessStatusCode)
                {
                    string errorMessage = "";
                    // int.Parse throws FormatException on a non-numeric body such as an HTML error
                    // page, and the outer catch returns that message. A number with no matching
                    // enum member still casts and falls to the default case.
                    PAenuUMLogonErrors logonError = (PAenuUMLogonErrors)(int.Parse(stringResult));
                    switch (logonError)
                    {
                        // Each case maps one logon error code to a message key string. Callers get
                        // only that string through APIResult.Failed, not the numeric code.
                        case PAenuUMLogonErrors.umLogonErrorNone:
                            errorMessage = "com.lexmark.ums.igel.logon.errorNone";
                            break;
                        case PAenuUMLogonErrors.umLogonErrorSessionExpired:
                            errorMessage = "com.lexmark.ums.igel.logon.errorSessionExpired";
                            break;
                        case PAenuUMLogonErrors.umLogonErrorLdapNoServer:
                            errorMessage = "com.lexmark.ums.igel.logon.errorLdapNoServer";
                            break;
                        case PAenuUMLogonErrors.umLogonErrorLdapNoSearchBase:
                            errorMessage = "com.lexmark.ums.igel.logon.errorLdapNoSearchBase";
                            break;
                        case PAenuUMLogonErrors.umLogonErrorLdapIncorrectPasswordLockIn:
                            errorMessage = "com.lexmark.ums.igel.logon.errorLdapIncorrectPasswordLockIn";
                            break;
                        case PAenuUMLogonErrors.umLogonErrorLdapIncorrectPasswordLockOut:
                            errorMessage = "com.lexmark.ums.igel.logon.errorLdapIncorrectPasswordLockOut";
                            break;
                        case PAenuUMLogonErrors.umLogonErrorLdapIncorrectPasswordInvalidAccount:
                            errorMessage = "com.lexmark.ums.igel.logon.errorLdapIncorrectPasswordInvalidAccount";
                            break;
                        case PAenuUMLogonErrors.umLogonErrorLdapIncorrectPasswordNoBrowseAccess:
                            errorMessage = "com.lexmark.ums.igel.logon.errorLdapIncorrectPasswordNoBrowseAccess";
                            break;
                        case PAenuUMLogonErrors.umLogonErrorLdapAccountDisabled:
                            errorMessage = "com.lexmark.ums.igel.logon.errorLdapAccountDisabled";
                            break;
                        case PAenuUMLogonErrors.umLogonErrorLdapAccountExpired:
                            errorMessage = "com.lexmark.ums.igel.logon.errorLdapAccountExpired";
                            break;
                        case PAenuUMLogonErrors.umLogonErrorLdapPasswordMustChange:
                            errorMessage = "com.lexmark.ums.igel.logon.errorLdapPasswordMustChange";
                            break;
                        case PAenuUMLogonErrors.umLogonErrorLdapPasswordExpired:
                            errorMessage = "com.lexmark.ums.igel.logon.errorLdapPasswordExpired";
                            break;
                        case PAenuUMLogonErrors.umLogonErrorLdapPasswordLockedOut:
                            errorMessage = "com.lexmark.ums.igel.logon.errorLdapPasswordLockedOut";
                            break;
                        case PAenuUMLogonErrors.umLogonErrorLdapNotAuthenticated:
                            errorMessage = "com.lexmark.ums.igel.logon.errorLdapNotAuthenticated";
                            break;
                        case PAenuUMLogonErrors.umLogonErrorLdapNotAuthorized:
                            errorMessage = "com.lexmark.ums.igel.logon.errorLdapNotAuthorized";
                            break;
                        case PAenuUMLogonErrors.umLogonErrorLdapCallbackFailed:
                            errorMessage = "com.lexmark.ums.igel.logon.errorLdapCallbackFailed";
                            break;
                        case PAenuUMLogonErrors.UM_LOGON_ERROR_LOGIN_NAME_NOT_FOUND:
                            errorMessage = "com.lexmark.ums.igel.logon.errorLoginNameNotFound";
                            break;
                        case PAenuUMLogonErrors.UM_LOGON_ERROR_LOGIN_NAME_EXISTS:
                            errorMessage = "com.lexmark.ums.igel.logon.errorLoginNameExists";
                            break;
                        case PAenuUMLogonErrors.UM_LOGON_ERROR_LAFILE_UPLOAD_ACCESS_DENIED:
                            errorMessage = "com.lexmark.ums.igel.logon.errorLaFileUploadAccessDenied";
                            break;
                        case PAenuUMLogonErrors.UM_LOGON_ERROR_NO_WEB_ACCESS_FOR_GROUP:
                            errorMessage = "com.lexmark.ums.igel.logon.errorNoWebAccessForGroup";
                            break;
                        case PAenuUMLogonErrors.UM_LOGON_ERROR_CHANGE_PASSWORD_REQUIRED:
                            errorMessage = "com.lexmark.ums.igel.logon.errorChangePasswordRequired";
                            break;
                        case PAenuUMLogonErrors.UM_LOGON_DEFAULT_ADMIN_DELETE_RSP:
                            errorMessage = "com.lexmark.ums.igel.logon.errorDefaultAdminDelete";
                            break;
                        case PAenuUMLogonErrors.UM_LOGON_ERROR_INCORRECT_USER_ID_PASSWORD:
                            errorMessage = "com.lexmark.ums.igel.logon.errorIncorrectUserIdAndPassword";
                            break;
                        case PAenuUMLogonErrors.UM_LOGON_ERROR_LDAP_INTERNAL_ERROR:
                            errorMessage = "com.lexmark.ums.igel.logon.errorLdapInternalError";
                            break;
                        case PAenuUMLogonErrors.UM_LOGON_ERROR_LDAP_INVALID_CREDENTIALS:
                            errorMessage = "com.lexmark.ums.igel.logon.errorLdapInvalidCredentails";
                            break;
                        case PAenuUMLogonErrors.UM_LOGON_ERROR_LDAP_USER_OBJECT_CLASS_NOT_SPECIFIED:
                            errorMessage = "com.lexmark.ums.igel.logon.errorLdapUserObjectClassNotSpecified";
                            break;
                        case PAenuUMLogonErrors.UM_LOGON_ERROR_LDAP_GROUP_OBJECT_CLASS_NOT_SPECIFIED:
                            errorMessage = "com.lexmark.ums.igel.logon.errorLdapGroupObjectClassNotSpecified";
                            break;
                        case PAenuUMLogonErrors.UM_LOGON_ERROR_LDAP_CANNOT_CONNECT_TO_HOST:
                            errorMessage = "com.lexmark.ums.igel.logon.errorLdapCannotConnectToHost";
                            break;
                        case PAenuUMLogonErrors.UM_LOGON_ERROR_LOCKED_OUT:
                            errorMessage = "com.lexmark.ums.igel.logon.errorLoceckdOut";
                            break;
                        case PAenuUMLogonErrors.UM_LOGON_ERROR_MANAGEMENT_USER_PRIVILEGES:
                            errorMessage = "com.lexmark.ums.igel.logon.errorManagementUserPrivileges";
                            break;
                        case PAenuUMLogonErrors.UM_LOGON_ERROR_OPERATOR_PRIVILEGES:
                            errorMessage = "com.lexmark.ums.igel.logon.errorOperatorPrivileges";
                            break;
                        case PAenuUMLogonErrors.UM_LOGON_ERROR_USER_MGT_OR_OPERATOR_PRIVILEGES:
                            errorMessage = "com.lexmark.ums.igel.logon.errorUserMgtAndOperatorProvileges";
                            break;
                        // Reached for any integer that matches none of the cases above, e.g. a
                        // code added on the device side that this enum does not list.
                        default:
                            errorMessage = "Unknown error Please restart Device";
                            break;
                    }
                    return APIResult<SessionCookie>.Failed(errorMessage);
                }
                
                // The cookie name is not hard-coded: it is read from the EnumMember attribute on
                // CookieKeys.JSESSIONID, so changing that attribute renames the cookie callers
                // send back.
                return APIResult<SessionCookie>.Success(new SessionCookie()
                {
                    Name = CookieKeys.JSESSIONID.GetAttributeOfType<EnumMemberAttribute>().Value,
                    Value = stringResult
                });
            }catch(Exception ex)
            {
                return APIResult<SessionCookie>.Failed(ex.Message);
            }
        }
        /// <summary>
        /// Reads lines from sr until it gets one that is non-empty after trimming, and returns it
        /// trimmed through line. Example: for the lines "", "   " and " abc ", line becomes "abc".
        /// At end of stream line is null, which readTabLine treats as "no more input".
        /// </summary>
        public void processLine(out string line, StreamReader sr)
        {
            line = "";

            // The loop condition depends on line starting as "": an uninitialized out value would
            // skip the read entirely.
            while (line.Length == 0)
            {
                line = sr.ReadLine();
                // ReadLine returns null at end of stream. The method must break before calling
                // Trim, or it would throw.
                if (line == null)
                {
                    break;
                }
                line = line.Trim();
            }
        }
        /// <summary>
        /// Joins a run of non-empty lines with tabs until a line containing '=' appears, then
        /// appends that line after a semicolon. Example: firstLine "a", then lines "b", "c", "x=1"
        /// gives "a\tb\tc;x=1". firstLine must not be null, because Contains is called on it
        /// directly.
        /// </summary>
        public string readTabLine(string firstLine, StreamReader sr)
        {
            string combinedString = "";
            string line = "";
            // A firstLine containing "RoleName" is dropped, and the next non-empty line from the
            // stream starts the list instead.
            if (firstLine.Contains("RoleName"))
            {
                processLine(out line, sr);
                combinedString += line + "\t";
            }
            else
            {
                combinedString += firstLine + "\t";
            }
            processLine(out line, sr);

            // Collection stops at end of stream (null) or at the first line containing '='. That
            // line is not tab-joined; it is kept for the ";" suffix below.
            while (!string.IsNullOrEmpty(line) && (line.IndexOf('=') == -1))
            {
                combinedString += line + "\t";
                processLine(out line, sr);
            }

            // Every item is followed by a tab, so this strips the trailing one. Example: "a\tb\t"
            // becomes "a\tb". If the stream was already at its end when RoleName was skipped, only
            // "\t" was added and the result is "".
            if (combinedString.Length > 0)
            {
                combinedString = combinedString.Substring(0, combinedString.Length - 1);
            }

            // When the loop ended at end of stream, line is null and no ";" part is added. The
            // result is then only the tab-joined items.
            if (!string.IsNullOrEmpty(line))
            {
                combinedString += ";" + line;
            }

            return combinedString;
        }
        /// <summary>
        /// Builds five key=value lines from the FLS information, log level and umUrl, then passes
        /// them through the Utils helpers to get an array list. The anchor string depends on the
        /// settings file kind: "Configuration=" for the common file, or the function list name in
        /// braces for the user settings file. Any other kind gives an empty list. Any exception
        /// gives null, so callers must handle both an empty list and null.
        /// </summary>
        public List<string[]> UpdateSettingUCF(SettingsFile settingsFile, FLSInformation fLSInformation, string umUrl, LexmarkLogLevel logLevel, char sepChar = ' ')
        {
            try
            {
                var appendString = "deviceLogPath=" + fLSInformation.DeviceLogPath;
                appendString += Environment.NewLine + "lastIndividualFunctionList=" + fLSInformation.FunctionListName;
                // The enum member name is lowercased. Example: a member named Debug is written as
                // "logLevel=debug".
                appendString += Environment.NewLine + "logLevel=" + logLevel.ToString().ToLower();
                appendString += Environment.NewLine + "umUrl=" + umUrl;
                appendString += Environment.NewLine + "deviceToken=" + fLSInformation.DeviceToken;

                List<string[]> returnValue;
                List<string[]> workList;

                // Only these two settings file kinds have an anchor. Every other kind returns
                // before the separator and conversion steps run.
                switch (settingsFile)
                {
                    case SettingsFile.UserCommonFile:
                        workList = PA7.LexmarkRegistration.HelpClasses.Utils.CAfterString( appendString, "Configuration=");
                        break;
                    case SettingsFile.UserSettingsFile:
                        workList = PA7.LexmarkRegistration.HelpClasses.Utils.CAfterString( appendString, "{" + fLSInformation.FunctionListName + "}");
                        break;
                    default:
                        returnValue = new List<string[]>();
                        return returnValue;
                }

                char sepCharUse = sepChar;
                // The separator is switched only when the caller kept the default space. Example:
                // with gwpsVersNum 3.1 the separator stays ' ', and with 3.2 or higher it becomes
                // '|'. A separator the caller passes explicitly is always kept.
                if (sepCharUse == ' ' && PA7.LexmarkRegistration.HelpClasses.PA7Globals.gwpsVersNum >= 3.2)
                {
                    sepCharUse = '|';
                }

                returnValue = PA7.LexmarkRegistration.HelpClasses.Utils.CGenArrayFromString(Encoding.UTF8, sepCharUse, workList);

                return returnValue;
            }catch(Exception e)
            {
                return null;
            }
        }       
        /// <summary>
        /// Builds the multipart form that starts every upload and install request, holding the
        /// logon user name and password. A domain part is added only when LogonParams.DOMAIN is
        /// non-empty. Callers then add the file part to this same content object, so each request
        /// needs a fresh call.
        /// </summary>
        private MultipartFormDataContent loginCredential()
        {
            try
            {
                MultipartFormDataContent loginDataContent = new MultipartFormDataContent();
                loginDataContent.Add(new StringContent(LogonParams.USERNAME), "userName");
                loginDataContent.Add(new StringContent(LogonParams.PASSWORD), "password");
                if (!string.IsNullOrEmpty(LogonParams.DOMAIN))
                {
                    loginDataContent.Add(new StringContent(LogonParams.DOMAIN), "domain");
                }

                return loginDataContent;
            }catch(Exception ee)
            {
                return null;
            }
        }
        /// <summary>
        /// Uploads one settings file from esfsettingsDir as a multipart POST with the logon fields,
        /// the file and the session cookie. A 200 reply is read as JSON: a code that is null, empty
        /// or "0" means success, and the result carries the file name. Any other code fails with
        /// that code and its message. A non-200 status fails with the status, and exceptions are
        /// logged and returned as failures.
        /// </summary>
        public async Task<APIResult> UpLoadSettings_classical(string esfsettingsDir, SessionCookie sessionCookie, SettingsFile settingsFile)
        {
            string fileName = BrareTra.RALNOTEC.LexmarkRegistration.HelpClasses.Utils.getFileName(settingsFile);
            // The security template does not use the name Utils.getFileName gives. The file read
            // from disk becomes "gs_security.fls" inside esfsettingsDir.
            if(settingsFile == SettingsFile.SecurityTemplate)
            {
                fileName = "security.fls";
            }
            try
            {
                MultipartFormDataContent formFileDataContent = loginCredential();
                // The stream must stay open until SendAsync has sent the body. That is why the
                // send and the reply handling both sit inside this using block.
                using (FileStream fileStream = File.OpenRead(esfsettingsDir + "\\gs_" + fileName))
                {
                    StreamContent streamContent = new StreamContent(fileStream);
                    streamContent.Headers.ContentType = new MediaTypeHeaderValue("multipart/form-data");
                    formFileDataContent.Add(streamContent, "file");
                    var request = new HttpRequestMessage(HttpMethod.Post, BrareTra.RALNOTEC.LexmarkRegistration.HelpClasses.Utils.getUploadSettingURL(CPCUrl, settingsFile));
                    // For the security template, the request built on the line above is replaced,
                    // so the POST goes to the fleet endpoint with type=fls instead of the URL from
                    // getUploadSettingURL.
                    if (settingsFile == SettingsFile.SecurityTemplate)
                    {
                        request = new HttpRequestMessage(HttpMethod.Post, "http://" + CPCUrl + "/cgi-bin/fleet/postFleet.cgi?type=fls");
                    }
                    request.Content = formFileDataContent;
                    request.Headers.Add("Host", CPCUrl);
                    request.Headers.Add("User-Agent", "PAEmbeded");
                    request.Headers.Add("Accept", "*/*");
                    request.Headers.Add("Accept-Charset", "UTF-8");
                    request.Headers.Add("Referer", BrareTra.RALNOTEC.LexmarkRegistration.HelpClasses.Utils.getRererNameCPC(CPCUrl));
                    // This sends only the cookie's value, under the fixed name JSESSIONID,
                    // whatever name AuthSession stored in the SessionCookie.
                    request.Headers.Add("Cookie", "JSESSIONID=" + sessionCookie.Value);
                    HttpResponseMessage responseMessage = await client.SendAsync(request);
                            
                    if (responseMessage.StatusCode == HttpStatusCode.OK )
                    {
                            FleetUploadResponse mresponse = new FleetUploadResponse();
                            string stringResult = await responseMessage.Content.ReadAsStringAsync();
                            mresponse = JsonHelper.Deserialize<FleetUploadResponse>(stringResult);
                            // Only a non-empty code other than "0" counts as a failure. A reply
                            // with no code field at all is treated as success.
                            if (mresponse.code != null && mresponse.code.Length > 0 && mresponse.code != "0")
                            {
                                return APIResult.Failed("Upload failed. ErrorCode:" + mresponse.code + "; Error:" + mresponse.message);
                            }
                            else
                            {
                                return APIResult.Success(fileName);
                            }
                    }
                    return APIResult.Failed(String.Format("Could not Upload {0}: {1}", "settings", responseMessage.StatusCode));
                }
            }
            catch (Exception e)
            {
                _logger.Error("UpLoadSettings: " + e.Message);
                return APIResult.Failed(e.Message);
            }
        }
        /// <summary>
        /// Uploads the app package named by Utils.AppNameUCF and, if the reply looks like a
        /// finished install, reads the device values out of the tab-separated reply into an
        /// FLSInformation. A reply containing "alreadyExists" starts removal of the installed app,
        /// then blocks for ten seconds and returns a failure. Every other reply fails with the HTTP
        /// status.
        /// </summary>
        public async Task<APIResult<FLSInformation>> InstallApp_Classical(string esfsettingsDir, SessionCookie sessionCookie)
        {
            try
            {
                string serial = "E510115036A";
                MultipartFormDataContent formFileDataContent = loginCredential();
                using (FileStream fileStream = File.OpenRead(esfsettingsDir + "\\" + BrareTra.RALNOTEC.LexmarkRegistration.HelpClasses.Utils.AppNameUCF))
                {
                    StreamContent streamContent = new StreamContent(fileStream);
                    streamContent.Headers.ContentType = new MediaTypeHeaderValue("multipart/form-data");
                    formFileDataContent.Add(streamContent, "file");
                    var request = new HttpRequestMessage(HttpMethod.Post, BrareTra.RALNOTEC.LexmarkRegistration.HelpClasses.Utils.getAppInstallURL(CPCUrl));
                    request.Content = formFileDataContent;
                    request.Headers.Add("Host", CPCUrl);
                    request.Headers.Add("User-Agent", "PAEmbeded");
                    request.Headers.Add("Accept", "*/*");
                    request.Headers.Add("Accept-Charset", "UTF-8");
                    request.Headers.Add("Referer", BrareTra.RALNOTEC.LexmarkRegistration.HelpClasses.Utils.getRererNameCPC(CPCUrl));
                    request.Headers.Add("Cookie", "JSESSIONID=" + sessionCookie.Value);
                    HttpResponseMessage response = await client.SendAsync(request);
                    var stringResult = await response.Content.ReadAsStringAsync();
                    // A 200 status alone is not enough. The body must also name pa7helper.jar, the
                    // app name in l_appName, and a function list in either capitalization before
                    // any values are parsed.
                    if (response.StatusCode == HttpStatusCode.OK &&
                        (stringResult.Contains("pa7helper.jar") &&
                        stringResult.Contains(l_appName) &&
                        (stringResult.Contains("functionList") ||
                        stringResult.Contains("functionlist")))
                        )
                    {
                        serial = stringResult.Substring(stringResult.IndexOf("serial") + 6);
                        serial = serial.Substring(0, serial.IndexOf('\t')).Trim();
                        // Each value is the text from the end of its key up to the next tab.
                        // Example: "serial=ABC\t" gives Serial "ABC". The keys deviceLogPath,
                        // deviceToken and "functionList\t" are skipped by their exact lengths (13,
                        // 11, 13), so any character right after those keys is kept in the value.
                        // If no tab follows a key, the length is negative, Substring throws, and
                        // the catch returns a failure.
                        return APIResult<FLSInformation>.Success(new FLSInformation()
                        {
                            DeviceLogPath = stringResult.Substring(stringResult.IndexOf("deviceLogPath") + 13, stringResult.IndexOf("\t", stringResult.IndexOf("deviceLogPath") + 13) - (stringResult.IndexOf("deviceLogPath") + 13)),
                            DeviceToken = stringResult.Substring(stringResult.IndexOf("deviceToken") + 11, stringResult.IndexOf("\t", stringResult.IndexOf("deviceToken") + 11) - (stringResult.IndexOf("deviceToken") + 11)),
                            FunctionListName = stringResult.Substring(stringResult.IndexOf("functionList\t") + 13, stringResult.IndexOf("\t", stringResult.IndexOf("functionList\t") + 13) - (stringResult.IndexOf("functionList\t") + 13)),
                            Serial = stringResult.Substring(stringResult.IndexOf("serial=") + 7, stringResult.IndexOf("\t", stringResult.IndexOf("serial=") + 7) - (stringResult.IndexOf("serial=") + 7)),
                        });
                    }
                    else if(stringResult.Contains("alreadyExists"))
                    {
                        // After this call the thread sleeps 10,000 ms, and the method still
                        // returns a failure with the HTTP status. No result is returned that says
                        // the app was removed.
                        RemoveApp_Classical(sessionCookie);
                        Thread.Sleep(10000);
                        return APIResult<FLSInformation>.Failed(String.Format("Could not Upload {0}: {1}", BrareTra.RALNOTEC.LexmarkRegistration.HelpClasses.Utils.AppNameUCF, response.StatusCode));
                    }
                    else
                    {
                        return APIResult<FLSInformation>.Failed(String.Format("Could not Upload {0}: {1}", BrareTra.RALNOTEC.LexmarkRegistration.HelpClasses.Utils.AppNameUCF, response.StatusCode));
                    }
                }
            }
            catch (Exception e)
            {
                _logger.Error("Install App: " + e.Message);
                return APIResult<FLSInformation>.Failed(e.Message);
            }
        }

        /// <summary>
        /// Sends the form-encoded command deleteApp for the app named in l_appName with the session
        /// cookie. On a 200 reply, the body is split on tabs and token 4 must map to AppDeleted.
        /// The result then carries tokens 0 and 1 as app id and version, and the cookie value as
        /// Device. The outer APIResult is a success whenever no exception occurs, so callers must
        /// check the inner ResultCode.
        /// </summary>
        public async Task<APIResult<RegistrationResults>> RemoveApp_Classical(SessionCookie sessionCookie)
        {
            try
            {
                RegistrationResults stringResult1 = new RegistrationResults();
                var request = new HttpRequestMessage(HttpMethod.Post, BrareTra.RALNOTEC.LexmarkRegistration.HelpClasses.Utils.getAppDeleteURL(CPCUrl));
                // The device reads this as a one-command batch: StringParam0 holds the app name,
                // and ArrVariables names StringParam0 as that command's argument.
                var postValues = new List<KeyValuePair<string, string>>()
                {
                    new KeyValuePair<string, string>("command", "deleteApp"),
                    new KeyValuePair<string, string>("StringParam0", l_appName),
                    new KeyValuePair<string, string>("ArrVariables", "StringParam0"),
                    new KeyValuePair<string, string>("commandCount", "1")
                };
                request.Content = new FormUrlEncodedContent(postValues);
                request.Headers.Add("Host", CPCUrl);
                request.Headers.Add("User-Agent", "PAEmbeded");
                request.Headers.Add("Accept", "application/json, text/javascript, */*");
                request.Headers.Add("Accept-Charset", "UTF-8");
                request.Headers.Add("Referer", BrareTra.RALNOTEC.LexmarkRegistration.HelpClasses.Utils.getReferAppDeleteURL(CPCUrl));
                request.Headers.Add("Cookie", "JSESSIONID=" + sessionCookie.Value);
                HttpResponseMessage respnseMessage = await client.SendAsync(request);
                
                if (respnseMessage.StatusCode == HttpStatusCode.OK)
                {

                    String replyString = await respnseMessage.Content.ReadAsStringAsync();

                    string[] replytokens = replyString.Split('\t');
                    // A reply such as "id\tver\ta\tb\tcode" has the five fields needed. With fewer
                    // fields, or a token 4 other than AppDeleted, only a trace line is written,
                    // and execution reaches the Success wrapping the empty RegistrationResults
                    // created above.
                    if (replytokens.Length < 5)
                    {
                        BrareTra.RALNOTEC.LexmarkRegistration.HelpClasses.PA7Globals.TraceOut(BrareTra.RALNOTEC.LexmarkRegistration.HelpClasses.ConstantsAll.LOGLEVEL_EXTERNAL, "Badly formatted delete pa7 response. Return code.");
                    }
                    else if (GetRegistrationResultCode(replytokens[4]) != RegistrationResultCode.AppDeleted)
                    {
                        BrareTra.RALNOTEC.LexmarkRegistration.HelpClasses.PA7Globals.TraceOut(BrareTra.RALNOTEC.LexmarkRegistration.HelpClasses.ConstantsAll.LOGLEVEL_EXTERNAL, "Error response to delete pa7. Return: " + replytokens[4]);
                    }
                    else
                    {
                        replyString = await respnseMessage.Content.ReadAsStringAsync();
                        return APIResult<RegistrationResults>.Success(new RegistrationResults()
                        {
                            AppID = replytokens[0],
                            AppVersion = replytokens[1],
                            Device = sessionCookie.Value,
                            ResultCode = RegistrationResultCode.AppDeleted
                        });
                    }
                }
                else
                {
                    // The status code's enum name, e.g. "Forbidden", is passed to
                    // GetRegistrationResultCode, and the failure is tagged as a refused device
                    // login.
                    stringResult1 = RegistrationResults.Failed(GetRegistrationResultCode(respnseMessage.StatusCode.ToString()), InternalError.LoginDeviceRefused);
                }
                return APIResult<RegistrationResults>.Success(stringResult1);
            }
       
            catch (Exception e)
            {
                return APIResult<RegistrationResults>.Failed(e.Message);
            }
        }
        /// <summary>
        /// Builds the lines of a brace-nested block from fLSInformation. The block places the
        /// function list under DefaultProfiles, MFP and Functions, turns on pa7authsubmit with the
        /// menu enabled, links the group and role names, and gives the Administrator and User
        /// services their LDAP groups. It then marks that list as the active one. The lines are
        /// passed through AppendActiveDomain, so a failure there, or any exception here, returns
        /// null.
        /// </summary>
        public List<string> UpdateAuthUCF(SettingsFile settingsFile, FLSInformation fLSInformation, char sepChar = ' ')
        {
            try
            {
                List<string> ucf = new List<string>();
                ucf.Add(@"DefaultProfiles{");
                ucf.Add(@"	MFP{");
                ucf.Add(@"		Functions{");
                ucf.Add(fLSInformation.FunctionListName + "{");
                ucf.Add(@"			AuthenticationAccess{");
                ucf.Add(@"				states{");
                ucf.Add(@"					pa7authsubmit=1");
                ucf.Add(@"					menu.disabled=0");
                ucf.Add(@"				}");
                ucf.Add(@"				relations{");
                ucf.Add(@"					groups{");
                ucf.Add(@"						group{");
                ucf.Add(@"							name=" + fLSInformation.GroupName);
                ucf.Add(@"							roles{");
                ucf.Add(@"								role{");
                ucf.Add(@"									name=" + fLSInformation.RoleName);
                ucf.Add(@"								}");
                ucf.Add(@"							}");
                ucf.Add(@"						}");
                ucf.Add(@"					}");
                ucf.Add(@"				}");
                ucf.Add(@"				services{");
                ucf.Add(@"					Administrator{");
                ucf.Add(@"						name=Administrator");
                ucf.Add(@"						states{");
                ucf.Add(@"							pa7authsubmit=1");
                ucf.Add(@"							menu.disabled=0");
                ucf.Add(@"						}");
                ucf.Add(@"						relations{");
                ucf.Add(@"							groups{");
                ucf.Add(@"								group{");
                ucf.Add(@"									name=" + fLSInformation.GroupLDAPAdmin);
                ucf.Add(@"								}");
                ucf.Add(@"							}");
                ucf.Add(@"						}");
                ucf.Add(@"					}");
                ucf.Add(@"					User{");
                ucf.Add(@"						name=User");
                ucf.Add(@"						states{");
                ucf.Add(@"							pa7authsubmit=1");
                ucf.Add(@"							menu.disabled=0");
                ucf.Add(@"						}");
                ucf.Add(@"						relations{");
                ucf.Add(@"							groups{");
                ucf.Add(@"								group{");
                // The User service's group carries this fixed id, and only its name comes from
                // GroupLDAPUser. The Administrator group above has a name but no id.
                ucf.Add(@"									id=sys_FunctionAccessGroupEntry_2147483634");
                ucf.Add(@"									name=" + fLSInformation.GroupLDAPUser);
                ucf.Add(@"								}");
                ucf.Add(@"							}");
                ucf.Add(@"						}");
                ucf.Add(@"					}");
                ucf.Add(@"				}");
                ucf.Add(@"			}");
                ucf.Add(@"		}");
                ucf.Add(@"		ActiveFunctionList=" + fLSInformation.FunctionListName);
                ucf.Add(@"	}");
                ucf.Add(@"}");


                return AppendActiveDomain(ucf);
            }
            catch(Exception ex)
            {
                return null;
            }
        }
        private void AddLine(List<string> lines,string text ) {
            lines.Add(text);
            return;
        }
        private string ResolveUrl(string url) {
            return null;
        }
        /// <summary>
        /// Appends an activeDomain block to lines only when the text of the file at URDUMItemPath
        /// passes Utils.csAfter with "{activeDomain". Otherwise lines comes back unchanged. The
        /// same list object is changed in place and returned. A failed file read, or any other
        /// exception, returns null instead.
        /// </summary>
        private List<string> AppendActiveDomain( List<string> lines)
        {
            try
            {
                var appendString = File.ReadAllText(URDUMItemPath);
                if (PA7.LexmarkRegistration.HelpClasses.Utils.csAfter(appendString, "{activeDomain",out List<string[]> sarr1))
                {
                    AddLine(lines, "{activeDomain");
                    AddLine(lines, "	sys_FunctionAccessPolicyEntry{");
                    // The block assigns group Everyone with id 0 to pa7auth. It then lists the
                    // User and Administrator services with id 100 and an empty group id, which are
                    // named by the GroupLDAPUser and GroupLDAPAdmin values of fLSInformation.
                    AddLine(lines, @"	domainName=Lexmark_Solution_Domain");
                    AddLine(lines, @"	authenticationAccess");
                    AddLine(lines, @"	{");
                    AddLine(lines, @"		states");
                    AddLine(lines, @"		{");
    AddLine(lines, @"			pa7auth=1");
                    AddLine(lines, @"			menu.disabled=0");
                    AddLine(lines, @"		}");
                    AddLine(lines, @"		relations");
                    AddLine(lines, @"		{");
                    AddLine(lines, @"			groups");
                     AddLine(lines, @"			{");
                    AddLine(lines, @"				group");
                    AddLine(lines, @"				{");
                    AddLine(lines, @"					id=0");
                    AddLine(lines, @"					domainName=Default");
                    AddLine(lines, @"					methodName=Admin_Cloud");
                    AddLine(lines, @"					name=Everyone");
                    AddLine(lines, @"					roles");
                     AddLine(lines, @"					{");
                    AddLine(lines, @"						role");
                    AddLine(lines, @"						{");
                    AddLine(lines, @"							id=0");
                    AddLine(lines, @"							methodName=Admin_Cloud");
                     AddLine(lines, @"							name=Everyone");
                     AddLine(lines, @"						}");
                    AddLine(lines, @"					}");
                    AddLine(lines, @"				}");
                    AddLine(lines, @"			}");
                    AddLine(lines, @"		}");
                    AddLine(lines, @"		services");
                    AddLine(lines, @"		{");
                    AddLine(lines, @"			sys_FunctionAccessSpecification{");
                    AddLine(lines, @"				id=100");
                    AddLine(lines, @"				name=User");
                    AddLine(lines, @"				authenticationAccess{");
                    AddLine(lines, @"					states{");
                    AddLine(lines, @"						pa7auth=1");
                    AddLine(lines, @"						menu.disabled=0");
                    AddLine(lines, @"					}");
                    AddLine(lines, @"					relations{");
                    AddLine(lines, @"						groups{");
                    AddLine(lines, @"							group{");
                    AddLine(lines, @"								id=");
                    AddLine(lines, @"								name=" + fLSInformation.GroupLDAPUser);
                    AddLine(lines, @"							}");
                    AddLine(lines, @"						}");
                    AddLine(lines, @"					}");
                    AddLine(lines, @"				}");
                    AddLine(lines, @"			}");
                    AddLine(lines, @"			sys_FunctionAccessSpecification{");
                    AddLine(lines, @"				id=100");
                    AddLine(lines, @"				name=Administrator");
                    AddLine(lines, @"				authenticationAccess{");
                    AddLine(lines, @"					states{");
                    AddLine(lines, @"						pa7auth=1");
                    AddLine(lines, @"						menu.disabled=0");
                    AddLine(lines, @"					}");
                    AddLine(lines, @"					relations{");
                    AddLine(lines, @"						groups{");
                    AddLine(lines, @"							group{");
                    AddLine(lines, @"								id=");
                    AddLine(lines, @"								name=" + fLSInformation.GroupLDAPAdmin);
                    AddLine(lines, @"							}");
                    AddLine(lines, @"						}");
                    AddLine(lines, @"					}");
                    AddLine(lines, @"				}");
                    AddLine(lines, @"			}");
                    AddLine(lines, @"		}");
                    AddLine(lines, @"	}");
                    AddLine(lines, @"}");
                }
                return lines;

            }
            catch(Exception ep)
            {
                return null;
            }
        }
        // UpLoadESFSettings
        public async Task<APIResult> UpLoadESFSettings(string esfsettingsDir, SessionCookie sessionCookie, FLSInformation fLSInformation, string fileName)
        {
            try
            {
                APIResult uploadResult = await UpLoadSettings_classical(esfsettingsDir, sessionCookie, SettingsFile.SecurityTemplate);
                return uploadResult;
            }
            catch (Exception e)
            {
                _logger.Error("UpLoadESFSettings: " + e.Message);
                return APIResult.Failed(e.Message);
            }
        }
    }
}
