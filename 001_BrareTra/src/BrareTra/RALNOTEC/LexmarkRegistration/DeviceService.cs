/*
 * Drives one multifunction printer through its embedded web and IPP interfaces: checking the
 * platform level, logging on, flashing or removing an application bundle, reading a bundle's
 * version and port from its files, and pushing a settings file built from the device's own
 * configuration. Every method works from the single DeviceInformation created in the constructor,
 * which carries the ports, working folder and session cookie that later calls read. Initialize or
 * AuthSession must succeed first so that a session exists, and DownloadESFsettings refuses to run
 * without a cookie. Settings are fetched, overwritten with fixed values, written to a local .jpage
 * file, posted back through UpLoadESFSettings, and then the local file is deleted. Dispose logs
 * off in the background.
 */
using NLog;
using BrareTra.RALNOTEC.Embedded;
using BrareTra.RALNOTEC.LexmarkRegistration.Enums;
using BrareTra.RALNOTEC.LexmarkRegistration.Models;
using BrareTra.RALNOTEC.LexmarkRegistration.Services;
using BrareTra.RALNOTEC.Models;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;

namespace BrareTra.RALNOTEC.LexmarkRegistration
{
    /// <summary>
    /// Each operation creates the short-lived service objects it needs, such as version, logon and
    /// web glue services, and disposes the WebGlueService instances it creates once the call
    /// completes.
    /// </summary>
    public class DeviceService : IDisposable
    {
        private static readonly ILogger logger = LogManager.GetCurrentClassLogger();
        private DeviceContext deviceContext;
        private DeployPackageService deployPackageService;
        private DownloadService downloadService;
        private WebGlueService webGlueService;
        private DynamicService dynamicService;

        public DeviceService(string mfpIpOrHost, string adminUsername, string adminPassword)
        {
            // Only the DeviceInformation of the new context is kept; every later call reads and
            // updates that one object.
            DeviceInformation = new DeviceContext(mfpIpOrHost, adminUsername, adminPassword).DeviceInformation;
        }

        /// <summary>
        /// Set once in the constructor and never replaced, so the session cookie and platform level
        /// written during logon are seen by every later method on this instance.
        /// </summary>
        public DeviceInformation DeviceInformation { get; }

        private bool IsDisposed { get; set; }

        /// <summary>
        /// Order matters: the version query yields the development platform, that gives the
        /// platform level LogonService needs, and the resulting session is handed to
        /// DeviceContextService. Any failed step returns a Failure carrying that step's error text,
        /// and no later step runs.
        /// </summary>
        public async Task<APIResult> Initialize()
        {
            var versionInformation = await new VersionService(DeviceInformation).GetVersion();

            if (versionInformation.Success != true)
                return APIResult.Failure($"Unable to verify platform version due to error {versionInformation.ErrorMessage}");

            var platformLevel = LexmarkPlatformLevel.GetPlatformLevelFromDevelopmentPlatform(versionInformation.Value.DevelopmentPlatform);

            // Anything other than Platform40 stops here, before any logon attempt is made against
            // the device.
            if (platformLevel != PlatformLevel.Platform40)
                return APIResult.Failure($"Platform version {platformLevel} is not supported. Supported versions = {PlatformLevel.Platform40}"); ;

            var logonResult = await new LogonService(DeviceInformation, platformLevel).Logon();

            if (logonResult.Success != true)
                return APIResult.Failure($"Unable to establish a session due to error {logonResult.ErrorMessage}");

            // The outcome of the context update is returned unchanged, so a caller sees success
            // only if logon and context update both succeeded.
            return await new DeviceContextService(DeviceInformation, logonResult.Value, platformLevel).UpdateContext();
        }

        /// <summary>
        /// Logoff is scheduled on a task and Dispose returns at once without waiting; the logoff
        /// result is discarded, so a failed logoff is not reported to the caller.
        /// </summary>
        public void Dispose()
        {
            _ = Task.Factory.StartNew(async () =>
            {
                // With no session cookie there is nothing to end, so no request is sent.
                if (DeviceInformation.SessionCookie != null)
                {
                    _ = await new LogonService(DeviceInformation, DeviceInformation.PlatformLevel).Logoff();
                }
            },
                    CancellationToken.None,
                    TaskCreationOptions.None,
                    TaskScheduler.Current);
        }

        /// <summary>
        /// Asks the web glue interface for the device's configuration typed as FLSInformation,
        /// using an anonymous object with an esfVersion member as the query shape.
        /// </summary>
        public async Task<APIResult<string>> GetESFVersion()
        {
            var config = new { esfVersion = "" };
            FLSInformation flsConfig;

            using (var webGlueService = new WebGlueService(DeviceInformation))
            {
                // When the device returns null, a default record is used instead, so the method
                // still succeeds and the returned value is an empty string.
                flsConfig = await webGlueService.GetConfigurationByType<FLSInformation>(config) ?? new FLSInformation
                {
                    bundleVersion = string.Empty,
                    platformLevel = PlatformLevel.Platform40,
                    bundlePath = "$SPOOL/DLE/UPD/FLS.fls",
                    forceReload = false,
                };
            }

            flsConfig.platformVersion = LexmarkPlatformLevel.GetPlatformVersionString(flsConfig.platformLevel);

            // Only bundleVersion reaches the caller; a Failure is never produced here, so errors
            // surface only as exceptions.
            return APIResult<string>.Success(flsConfig.bundleVersion);
        }

        /// <summary>
        /// Same sequence as Initialize, except that the platform comes from the caller's version
        /// data instead of a device query and logon uses the supplied credentials. On success it
        /// returns the cookie held on DeviceInformation after the context update.
        /// </summary>
        public async Task<APIResult<SessionCookie>> AuthSession(AuthSession authSession, PlatformVersion platformVersion)
        {
            var platformLevel = LexmarkPlatformLevel.GetPlatformLevelFromDevelopmentPlatform(platformVersion.DevelopmentPlatform);

            if (platformLevel != PlatformLevel.Platform40)
                return APIResult<SessionCookie>.Failure($"Platform version {platformLevel} is not supported. Supported versions = {PlatformLevel.Platform40}");

            var logonResult = await new LogonService(DeviceInformation, platformLevel).Logon(authSession);

            if (logonResult.Success != true)
                return APIResult<SessionCookie>.Failure($"Unable to establish a session due to error {logonResult.ErrorMessage}");

            var context = await new DeviceContextService(DeviceInformation, logonResult.Value, platformLevel).UpdateContext();

            return context.Success ? APIResult<SessionCookie>.Success(DeviceInformation.SessionCookie) : APIResult<SessionCookie>.Failure(context.ErrorMessage);
        }

        /// <summary>
        /// Delegates entirely to FLSRegistrationService over a web glue connection that is disposed
        /// when the method returns.
        /// </summary>
        public async Task<APIResult<FLSInformation>> FlashBundle(string redistributablePath)
        {
            using var webGlueService = new WebGlueService(DeviceInformation);
            var registrationService = new FLSRegistrationService(webGlueService);
            return await registrationService.FlashBundle(redistributablePath);
        }

        /// <summary>
        /// Starts from a record holding only the bundle path; ExtractBundleInfo then fills in
        /// platform level, version and port from the unpacked files.
        /// </summary>
        public FLSInformation GetModuleInformation(string redistributablePath)
        {
            var flsInformation = new FLSInformation
            {
                bundlePath = redistributablePath,
            };

            return ExtractBundleInfo(flsInformation);
        }

        /// <summary>
        /// Removal is delegated to FLSRegistrationService; the web glue connection is disposed
        /// afterwards.
        /// </summary>
        public async Task<APIResult<RegistrationResults>> RemoveBundle()
        {
            using var webGlueService = new WebGlueService(DeviceInformation);
            var registrationService = new FLSRegistrationService(webGlueService);
            return await registrationService.RemoveEApplication();
        }

        /// <summary>
        /// Fails early with a message when the local file is missing, so no request is sent for a
        /// path that does not exist.
        /// </summary>
        public async Task<APIResult> UpLoadESFSettings(string fileName, FLSInformation fLSInformation)
        {
            if (!File.Exists(fileName))
            {
                return APIResult.Failure($"File is not found, {fileName}!");
            }

            // The target is the application folder plus the file's bare name; for a local path
            // ending in AppX1.jpage the request goes to appFlaURIAbs/AppX1.jpage.
            var requestUri = $"{fLSInformation.appFlaURIAbs}/{Path.GetFileName(fileName)}";
            // The whole file text becomes a form-urlencoded POST body on the HTTP port, sent with
            // authentication and without TLS.
            var clientRequest = DeviceInformation.SendIPPMessage(
                DeviceInformation.HTTPPort,
                requestUri,
                "Config",
                "/cgi-bin/apps/fla/Config?pagetoget=config/webglue/setting_adminsetup.jsp,config/appglue/setting_appsadvancedadmin.jsp",
                2048,
                "POST",
                "application/x-www-form-urlencoded",
                File.ReadAllText(fileName),
                keepAlive: false,
                authenticate: true,
                isTLSSession: false,
                proxy: false,
                acceptCompression: null);

            // The response is awaited by polling, and any error is folded into the Failure
            // message.
            var response = await SystemCallExtensions.CallFunction(clientRequest.GetResponseViaPollingAsync);

            return response.Success ? APIResult.Success() : APIResult.Failure($"Failed to upload settings! {response.ErrorMessage}");
        }

        /// <summary>
        /// Fetches the device's current configuration for its serial number, overwrites a fixed set
        /// of fields, writes every property as one line to a local .jpage file, uploads it and
        /// deletes it. On success the serial number is returned so the caller can locate the
        /// configuration later.
        /// </summary>
        public async Task<APIResult<string>> UpdateESFSettingFiles(FLSInformation fLSInformation, string clientServiceUrl, LexmarkLogLevel logLevel)
        {
            // The serial number names both the remote configuration path and the local file, so
            // nothing else can proceed if it cannot be read.
            var getSerialResult = await GetSerialNumber(null);

            if (!getSerialResult.Success)
            {
                return APIResult<string>.Failure(getSerialResult.ErrorMessage); 
            }
            var serialNumber = getSerialResult.Value;
            var configPath = $"{fLSInformation.appFlaURIAbs}/{serialNumber}";

            // The existing configuration is read over the IPP port, so any property not
            // overwritten below keeps the value the device reported.
            var ckApolloConfigRsp = await SystemCallExtensions.CallFunction(() => DeviceInformation.SendIPPMessage(DeviceInformation.IPPPort, configPath, 2048, expectsIPPAttributes: true).GetResponse());
            if (!ckApolloConfigRsp.Success)
            {
                return APIResult<string>.Failure(ckApolloConfigRsp.ErrorMessage);
            }

            var lexmarkEmbeddedConfiguration = ckApolloConfigRsp.Value;

            // These assignments apply the same fixed policy as DownloadESFsettings; only the
            // client service URL, log level, log folder and the user credentials vary with the
            // arguments.
            lexmarkEmbeddedConfiguration.FeatureEnabled = "false";
            lexmarkEmbeddedConfiguration.AuthenticationMethod = "all-pins";
            lexmarkEmbeddedConfiguration.AutostartServer = "true";
            lexmarkEmbeddedConfiguration.ClientServiceURL = clientServiceUrl;
            lexmarkEmbeddedConfiguration.ColorAccounting = "false";
            lexmarkEmbeddedConfiguration.CreateUserFile = "true";
            lexmarkEmbeddedConfiguration.CustomValueTwo = "NOTCONFIGED";
            lexmarkEmbeddedConfiguration.CustomValueOne = "NOTCONFIGED";
            lexmarkEmbeddedConfiguration.EncryptionEnabled = "true";
            lexmarkEmbeddedConfiguration.HardWarechangeEnabled = "true";
            lexmarkEmbeddedConfiguration.HoldForReleaseEnabled = "false";
            lexmarkEmbeddedConfiguration.IDidEnabled = "true";
            lexmarkEmbeddedConfiguration.KeepSessionAlive = "false";
            // The log folder is built from the application URI and bundle zip name; with
            // appFlaURIAbs /apps/fla and zipName App it becomes $NONVOL/apps/fla/logs/App.
            lexmarkEmbeddedConfiguration.LogDirectory = $"$NONVOL{fLSInformation.appFlaURIAbs}/logs/{fLSInformation.zipName}";
            lexmarkEmbeddedConfiguration.LogLevel = logLevel.ToString();
            lexmarkEmbeddedConfiguration.LogMaxFiles = "10";
            lexmarkEmbeddedConfiguration.LogMaxSize = "512";
            lexmarkEmbeddedConfiguration.LogWrapAround = "true";
            lexmarkEmbeddedConfiguration.LPDCommand = "";
            lexmarkEmbeddedConfiguration.LPRCommand = "";
            lexmarkEmbeddedConfiguration.OfflinePrint = "false";
            lexmarkEmbeddedConfiguration.OfflineRelease = "false";
            lexmarkEmbeddedConfiguration.PullPrintEnabled = "false";
            lexmarkEmbeddedConfiguration.SecureLPRPort = "515";
            lexmarkEmbeddedConfiguration.SecurePrint = "false";
            lexmarkEmbeddedConfiguration.StartTLSEnable = "false";
            lexmarkEmbeddedConfiguration.UseSemaphoreFile = "false";
            lexmarkEmbeddedConfiguration.UseValidatedSlotFile = "true";
            lexmarkEmbeddedConfiguration.UserName = fLSInformation.uProperty.userName;
            lexmarkEmbeddedConfiguration.Password = fLSInformation.uProperty.userPassword;

            var ckApolloConfigBuilder = new System.Text.StringBuilder();

            // Every public property of the configuration is written in reflection order as
            // name="value" followed by a newline, for example LogMaxFiles="10".
            Type type = lexmarkEmbeddedConfiguration.GetType();
            var properties = type.GetProperties();
            foreach (var property in properties)
            {
                ckApolloConfigBuilder.Append($"{property.Name}=\"{property.GetValue(lexmarkEmbeddedConfiguration)}\"\n");
            }

            // The file name joins the bundle name without extension and the serial number; a
            // bundlePath of dir/App.fls and serial S1 give App S1 joined as AppS1.jpage under
            // dataLocation/apps/fla.
            string ckApolloFile = Path.Combine(fLSInformation.dataLocation, "apps/fla", $"{Path.GetFileNameWithoutExtension(fLSInformation.bundlePath)}{serialNumber}.jpage");
            using var fileName = new TextFile(ckApolloFile)
            {
                contents = ckApolloConfigBuilder.ToString()
            };

            // UpLoadESFSettings reads the file back from this path, so the upload must come before
            // the delete that follows.
            var updateESFResult = await UpLoadESFSettings(ckApolloFile, fLSInformation);
            // The local copy is removed whether or not the upload succeeded, as long as no
            // exception was thrown.
            File.Delete(ckApolloFile);

            return updateESFResult.Success ? APIResult<string>.Success(serialNumber) : APIResult<string>.Failure(updateESFResult.ErrorMessage);
        }

        /// <summary>
        /// Same flow as UpdateESFSettingFiles, but it requires an existing session and fetches the
        /// configuration over the HTTP classic configuration interface with the session's admin
        /// cookie.
        /// </summary>
        public async Task<APIResult<string>> DownloadESFsettings(FLSInformation fLSInformation, string clientServiceUrl, LexmarkLogLevel logLevel)
        {
            var sessionCookie = GetSessionCookie();
            if (sessionCookie == null)
            {
                return APIResult<string>.Failure("Device is not login status!");
            }

            var getSerialResult = await GetSerialNumber(sessionCookie);
            if (!getSerialResult.Success)
            {
                return APIResult<string>.Failure(getSerialResult.ErrorMessage);
            }
            
            var serialNumber = getSerialResult.Value;
            var requestUri = $"{fLSInformation.appFlaURIAbs}/{serialNumber}";
            // When SessionCookieNAMEVSSession is empty the request authenticates without TLS; any
            // other value, null included, turns the TLS flag on and the authenticate flag off.
            var lexmarkEmbeddedConfiguration = DeviceInformation.SendClassicConfigurationMessage(
                DeviceInformation.HTTPPort,
                requestUri,
                2048,
                true,
                authenticate: sessionCookie.SessionCookieNAMEVSSession == "",
                isTLSSession: sessionCookie.SessionCookieNAMEVSSession != "",
                additionalHeaderInformation: sessionCookie.AdminCookie,
                acceptCompression: "identity",
                useBasicAuthentication: false);

            if (!lexmarkEmbeddedConfiguration.Success)
            {
                return APIResult<string>.Failure($"Failed to get /{serialNumber} by {lexmarkEmbeddedConfiguration.ErrorMessage}");
            }
            
            lexmarkEmbeddedConfiguration.Value.FeatureEnabled = "false";
            lexmarkEmbeddedConfiguration.Value.AuthenticationMethod = "all-pins";
            lexmarkEmbeddedConfiguration.Value.AutostartServer = "true";
            lexmarkEmbeddedConfiguration.Value.ClientServiceURL = clientServiceUrl;
            lexmarkEmbeddedConfiguration.Value.ColorAccounting = "false";
            lexmarkEmbeddedConfiguration.Value.CreateUserFile = "true";
            lexmarkEmbeddedConfiguration.Value.CustomValueTwo = "NOTCONFIGED";
            lexmarkEmbeddedConfiguration.Value.CustomValueOne = "NOTCONFIGED";
            lexmarkEmbeddedConfiguration.Value.EncryptionEnabled = "true";
            lexmarkEmbeddedConfiguration.Value.HardWarechangeEnabled = "true";
            lexmarkEmbeddedConfiguration.Value.HoldForReleaseEnabled = "false";
            lexmarkEmbeddedConfiguration.Value.IDidEnabled = "true";
            lexmarkEmbeddedConfiguration.Value.KeepSessionAlive = "false";
            lexmarkEmbeddedConfiguration.Value.LogDirectory = $"$NONVOL{fLSInformation.appFlaURIAbs}/logs/{fLSInformation.zipName}";
            lexmarkEmbeddedConfiguration.Value.LogLevel = logLevel.ToString();
            lexmarkEmbeddedConfiguration.Value.LogMaxFiles = "10";
            lexmarkEmbeddedConfiguration.Value.LogMaxSize = "512";
            lexmarkEmbeddedConfiguration.Value.LogWrapAround = "true";
            lexmarkEmbeddedConfiguration.Value.LPDCommand = "";
            lexmarkEmbeddedConfiguration.Value.LPRCommand = "";
            lexmarkEmbeddedConfiguration.Value.OfflinePrint = "false";
            lexmarkEmbeddedConfiguration.Value.OfflineRelease = "false";
            lexmarkEmbeddedConfiguration.Value.PullPrintEnabled = "false";
            lexmarkEmbeddedConfiguration.Value.SecureLPRPort = "515";
            lexmarkEmbeddedConfiguration.Value.SecurePrint = "false";
            lexmarkEmbeddedConfiguration.Value.StartTLSEnable = "false";
            lexmarkEmbeddedConfiguration.Value.UseSemaphoreFile = "false";
            lexmarkEmbeddedConfiguration.Value.UseValidatedSlotFile = "true";
            lexmarkEmbeddedConfiguration.Value.UserName = fLSInformation.uProperty.userName;
            lexmarkEmbeddedConfiguration.Value.Password = fLSInformation.uProperty.userPassword;
            
            var ckApolloConfigBuilder = new System.Text.StringBuilder();
            Type type = lexmarkEmbeddedConfiguration.Value.GetType();
            var properties = type.GetProperties();
            foreach (var property in properties)
            {
                // Unlike UpdateESFSettingFiles, values are written without quotes, for example
                // LogMaxFiles=10.
                ckApolloConfigBuilder.Append($"{property.Name}={property.GetValue(lexmarkEmbeddedConfiguration.Value)}\n");
            }

            string ckApolloFile = Path.Combine(fLSInformation.dataLocation, "apps/fla", $"{Path.GetFileNameWithoutExtension(fLSInformation.bundlePath)}{serialNumber}.jpage");
            using var fileName = new TextFile(ckApolloFile)
            {
                contents = ckApolloConfigBuilder.ToString()
            };

            var updateESFResult = await UpLoadESFSettings(ckApolloFile, fLSInformation);
            File.Delete(ckApolloFile);

            return updateESFResult.Success ? APIResult<string>.Success(serialNumber) : APIResult<string>.Failure(updateESFResult.ErrorMessage);
        }

        /// <summary>
        /// Reads the device's IPP attributes from a fixed path on the IPP port and returns the
        /// SerialNumber attribute; the session cookie argument is not used in building the request.
        /// </summary>
        public async Task<APIResult<string>> GetSerialNumber(SessionCookie sessionCookie)
        {
            var clientRequest = DeviceInformation.SendIPPMessage(
                DeviceInformation.IPPPort,
                "/WebForm/VDI/VDI.Print.IPP.Main/VDI.Prt.Frm.Main.IPP",
                2048,
                expectsIPPAttributes: true,
                useBasicAuthentication: false);

            var ipPAttribute = await SystemCallExtensions.CallFunction(clientRequest.GetResponse);

            return ipPAttribute.Success ? APIResult<string>.Success(ipPAttribute.Value.SerialNumber) : APIResult<string>.Failure(ipPAttribute.ErrorMessage);
        }

        /// <summary>
        /// DownloadESFsettings treats a null result as not being logged on.
        /// </summary>
        public SessionCookie GetSessionCookie()
        {
            return DeviceInformation.SessionCookie;
        }

        /// <summary>
        /// Unpacks the bundle into the working folder and then fills the passed record in place
        /// from the files found: platform level from apploader.std, version from module XML files,
        /// and the application port from the runtime XML named after zipName.
        /// </summary>
        private FLSInformation ExtractBundleInfo(FLSInformation bundleInformation)
        {
            // The extraction folder is named after the bundle file, so dir/App.fls unpacks into
            // WorkingFolder/App.
            var extractPath = Path.Combine(DeviceInformation.WorkingFolder.FullName, Path.GetFileNameWithoutExtension(bundleInformation.bundlePath));

            try
            {
                System.IO.Compression.ZipFile.ExtractToDirectory(bundleInformation.bundlePath, extractPath);
            }
            catch (System.IO.IOException)
            {
                // Silently allow to fail as this may be a result of the directory already existing. Which is of no relevance to this use case.
                // Other exceptions are thrown to appropriately manage other failures.
            }

            // Only the top level of the working folder is searched, not the extraction subfolder.
            var list = DeviceInformation.WorkingFolder.GetFiles("*.std").ToList();
            
            if (list.Any(delegate (System.IO.FileInfo s)
            {
                return string.Equals("apploader.std", s.Name, StringComparison.InvariantCultureIgnoreCase);
            }))
            {
                bundleInformation.platformLevel = PlatformLevel.Platform40;
            }

            // Computed after the apploader check so the version string reflects a level that check
            // may have just set.
            bundleInformation.platformVersion = LexmarkPlatformLevel.GetPlatformVersionString(bundleInformation.platformLevel);

            // Each module XML file is examined in turn; a later file with a valid version
            // overwrites the value from an earlier one.
            foreach (var moduleFile in DeviceInformation.WorkingFolder.GetFiles("module*.xml"))
            {
                try
                {
                    using var streamReader = moduleFile.OpenText();
                    var text = streamReader.ReadToEnd().Trim();
                    if (text != string.Empty)
                    {
                        // Escaped angle brackets are turned back into tags so the pattern below
                        // also matches XML that was stored as escaped text.
                        text = text.Replace("&lt;", "<").Replace("&gt;", ">");
                        if (text.Contains("<string>version</string>") == true)
                        {
                            // Captures the string element that follows a version key on the next
                            // line, allowing one or two line-break characters between them.
                            var matchCollection = new Regex("<string>version</string>[\\r\\n]{1,2}<string>(.*)</string>", RegexOptions.Multiline).Matches(text);
                            if (matchCollection.Count > 0)
                            {
                                // When several version keys exist in one file, the last one wins.
                                string version = matchCollection.Cast<Match>().Last().Result("$1");
                                // The value is kept only if it contains a dotted version with a
                                // build suffix such as 1.2.3-45; otherwise the record's version is
                                // left unchanged.
                                var matches = Regex.Matches(version, "((\\d+)\\.(\\d+)\\.(\\d+)-(\\d+))");

                                if (matches.Count > 0)
                                {
                                    bundleInformation.bundleVersion = version;
                                    bundleInformation.converageRatio = 1.0;
                                }
                            }
                        }
                    }
                }
                catch (Exception)
                {
                    // An unreadable or malformed module file is skipped so the remaining files are
                    // still examined.
                    continue;
                }
            }

            // The runtime XML is copied into the extraction folder, replacing any earlier copy,
            // and then read for its version and port.
            foreach (var runTimeFile in DeviceInformation.WorkingFolder.GetFiles(bundleInformation.zipName + ".xml"))
            {
                try
                {
                    runTimeFile.CopyTo(Path.Combine(extractPath, bundleInformation.zipName + ".xml"), overwrite: true);
                    using var streamReader = runTimeFile.OpenText();
                    var text = streamReader.ReadToEnd().Trim();

                    if (text == string.Empty)
                    {
                        // An empty runtime file ends this loop, leaving the port unset.
                        break;
                    }

                    if (PlatformLevel.Platform40 == bundleInformation.platformLevel)
                    {
                        // For Platform40 bundles this replaces any version found in the module
                        // files.
                        bundleInformation.bundleVersion = bundleInformation.zipName + " 4.0";
                    }

                    // The first pattern accepts ports 1 to 99 written without a leading zero; the
                    // second also allows one leading zero, so %PORT07% matches only the second.
                    var matchCollection = Regex.Match(text, "%PORT([1-9][0-9]?)%");

                    if (!matchCollection.Success)
                    {
                        matchCollection = Regex.Match(text, "%PORT0?([1-9][0-9]?)%");
                    }

                    if (matchCollection.Success)
                    {
                        // The digits sit between the five-character %PORT prefix and the closing
                        // %: %PORT07% has length 8, so Substring(5, 2) gives 07 and the parsed
                        // port is 7.
                        int.TryParse(matchCollection.Value.Substring(5, matchCollection.Value.Length - 6), out var result);

                        bundleInformation.appPort = result;
                    }
                }
                catch (Exception)
                {
                    continue;
                }
            }

            // The same instance that was passed in is returned, with the fields set above.
            return bundleInformation;
        }
    }

}
