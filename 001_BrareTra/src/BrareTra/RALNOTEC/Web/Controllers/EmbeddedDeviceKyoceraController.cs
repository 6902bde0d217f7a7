using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Mvc;
#if KYOCERA_PRINT_SERVER
using System.Xml.Linq;
using NLog;
#endif
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.Web.Infrastructure;
using BrareTra.RALNOTEC.Web.ViewModels.EmbeddedDeviceKyocera;
#if KYOCERA_PRINT_SERVER
using BrareTra.RALNOTEC.Common;
#endif
using BrareTra.RALNOTEC.EmbeddedCommunication;
using BrareTra.RALNOTEC.Embedded;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Web.Controllers
{
    [AuthorizeQUASATOSecurity(RequirePolicy = PAPolicies.CanManagePrinters, RequireFeature = PALicenseFeatures.Suite)]
    public partial class EmbeddedDeviceKyoceraController : BaseController
    {
        private readonly IEmbeddedService _embeddedService;
        private readonly IKyoceraService _kyoceraService;
        private readonly IApiServerService _serverService;

        public EmbeddedDeviceKyoceraController(IEmbeddedService embeddedService, IKyoceraService kyoceraService, IApiServerService serverService)
        {
            _embeddedService = embeddedService;
            _kyoceraService = kyoceraService;
            _serverService = serverService;
        }

        //-------------------------------------------
        //【Create】
        //-------------------------------------------
        [HttpPost, ValidateAntiForgeryToken]
        public async Task<ActionResult> CreateAsync(CreateViewModel viewModel)
        {
            if (viewModel == null)
                return Json(new { success = false, message = Loc.Dictionary.EmbeddedDeviceKyoceraController_Null_ViewModel }, JsonRequestBehavior.AllowGet);

#if KYOCERA_PRINT_SERVER
            KyoceraEmbeddedCopier cop = new KyoceraEmbeddedCopier();
            var result = cop.ValidateCreateViewModel(viewModel);
            if (!result.Valid) return Json(new { success = false, message = result.ErrorMessage }, JsonRequestBehavior.AllowGet);

            //verify url
            foreach (char t in viewModel.Url)
            {
                if (!KyoceraValidation.ValidateUrlChar(t))
                {
                    return Json(new
                    {
                        success = false,
                        message = Loc.Dictionary.EmbeddedDeviceKyoceraController_Create_URL_cannot_contain_the_character + t
                    }, JsonRequestBehavior.AllowGet);
                }
            }

            //check for duplicates

            var request = new RALNOTEC.Models.APIRequest()
            {
                Controller = "Embedded",
                ApiToken = _serverService.GetById(viewModel.PrintServerId).APIToken,
                Action = "IsEmbeddedDeviceUnique",
                Values = new Dictionary<string, string>()
                {
                    { "Name", viewModel.DeviceName }
                }
            };
            // GetById above is used without a null check, so an unknown PrintServerId throws
            // before the request is sent.
            var apiResult = await WebUtility.CallApi(request, viewModel.PrintServerId);
            // HasResult is a nullable-style comparison, so both false and null mean the server
            // could not be reached.
            if (apiResult.HasResult != true)
                return Json(new { success = false, message = Loc.Dictionary.Generic_Uno + ", " + Loc.Dictionary.Error_Communication_Server}, JsonRequestBehavior.AllowGet);

            // The print server sends the answer as text; "False" means the name is taken. Text
            // that is not "True" or "False" throws FormatException.
            if (Boolean.Parse(apiResult.Message) == false)
                return Json(new
                {
                    success = false,
                    message = Loc.Dictionary.EmbeddedDeviceKyoceraController_Create_Name_already_exists
                }, JsonRequestBehavior.AllowGet);

            //create config object
            KyoceraEmbeddedConfiguration configObj = new KyoceraEmbeddedConfiguration
            {
                LogLevel = viewModel.LogLevel,
                Port = viewModel.Port.ToString(),
                ShowExceptions = false,
                ThrowExceptions = false,
                RetryCount = 0,
                RetryInterval = 0,
                Timeout = 180,
                PrintServerURL = BuildPrintServerUrl(viewModel.PrintServerUrl, viewModel.IsHttps),
                Url = viewModel.Url,
                DeviceTimeZoneOffset = viewModel.DeviceTimeZoneOffset,
                Language = KyoceraLanguage.GetLanguageFromLCID(viewModel.LanguageLCID, ""),
                LanguageLcid = viewModel.LanguageLCID                
            };

            // Stays null when serializing or encrypting throws. The check below then turns a
            // logged exception into the same failure reply as an empty result.
            string eText = null;
            try
            {
                var xml = ConfigurationUtil.SerializeToString(configObj, encodeBase64: true, serializeCData: true);
                // The password given in the form is the encryption key. CreateOptions fills it in
                // with "admin" by default.
                eText = new KyoceraEncryptedStorage().Encrypt(viewModel.Password, xml);
            }
            catch (Exception ex) 
            { 
                LogManager.GetCurrentClassLogger().ErrorException("Error occurred serializing and encrypting", ex); 
            }

            if (String.IsNullOrEmpty(eText))
            {
                return Json(new
                {
                    success = false,
                    message = Loc.Dictionary.Error_unexpected + ": " + Loc.Dictionary.EmbeddedDeviceKyoceraController_Create_Failed_to_generate_installer
                }, JsonRequestBehavior.AllowGet);
            }

            //generate installer
            string installer = GenerateInstaller(configObj, viewModel.DeviceName, viewModel.IsHttps);
            if(String.IsNullOrEmpty(installer))
                return Json(new
                {
                    success = false,
                    message = Loc.Dictionary.Error_unexpected + ": " + Loc.Dictionary.EmbeddedDeviceKyoceraController_Create_Failed_to_generate_installer
                }, JsonRequestBehavior.AllowGet);

            //create service entry
            var entity = new EmbeddedService()
            {
                DeviceName = viewModel.DeviceName,
                ApiServerId = viewModel.PrintServerId,
                IsHttps = viewModel.IsHttps,
                Configuration = eText,
                DeviceType = GetDeviceType(),
                DeviceUrl = viewModel.Url,
                Installer = installer
            };
            // Saved only after the name check, encryption and installer all succeed, so a failed
            // create leaves no row behind.
            _embeddedService.Save(entity);
#else
            // the form's rules, then the copier's
            var cop = new KyoceraEmbeddedCopier { Type = PACopierType.KyoceraEmbedded, Name = viewModel.Name, SerialNumber = viewModel.SerialNumber, Host = viewModel.MFPIPOrHost, ProfileId = viewModel.ProfileId };
            var result = cop.Validate();
            if (!ModelState.IsValid)
                return Json(new { success = false, message = string.Join(" ", ModelState.Values.SelectMany(v => v.Errors).Select(e => e.ErrorMessage)) }, JsonRequestBehavior.AllowGet);
            if (!result.Success) return Json(new { success = false, message = result.ToString() }, JsonRequestBehavior.AllowGet);

            //check for duplicates (a copier is known by its type and serial number)
            if (!string.IsNullOrWhiteSpace(cop.SerialNumber) && _embeddedService.GetEmbedded(cop.Type, cop.SerialNumber) != null)
                return Json(new { success = false, message = Embedded.Resources.Embedded.DuplicateCopier }, JsonRequestBehavior.AllowGet);

            //point the device at the client services
            var apiResult = await _kyoceraService.ConfigureAsync(viewModel.MFPIPOrHost, viewModel.ClientServicesUrl);
            if (!apiResult.Success)
                return Json(new { success = false, message = Loc.Dictionary.Generic_Uno + ", " + Loc.Dictionary.Error_Communication_Server + ": " + apiResult.Message }, JsonRequestBehavior.AllowGet);

            // saved only once the device has taken the configuration, so a failed create leaves no row behind
            result = _embeddedService.CreateEmbedded(cop);
            if (!result.Success) return Json(new { success = false, message = result.ToString() }, JsonRequestBehavior.AllowGet);
#endif

            return Json(new
            {
                success = true,
                message = Loc.Dictionary.EmbeddedDeviceKyoceraController_Create_Success
            }, JsonRequestBehavior.AllowGet);
        }
        //-------------------------------------------
        //【Create Options】
        //-------------------------------------------
        [AjaxOrChildActionOnly, HttpGet]
        public ActionResult CreateOptions()
        {
#if KYOCERA_PRINT_SERVER
            // Only servers with a non-empty API token that checked in within the last 24 hours can
            // be chosen; an older LastCheckIn hides the server.
            var servers = _serverService.GetAll().Where(s => s.APIToken != null && s.APIToken != "" && s.LastCheckIn > DateTime.Now.AddHours(-24)).ToList();
            // ToList never returns null, so an empty list is the only case that gives this error.
            if (servers == null || servers.Count == 0)
            {
                return Json(new { error = Loc.Dictionary.EmbeddedDeviceKyoceraController_CreateOptions_no_online_servers_found }, JsonRequestBehavior.AllowGet);
            }
            return PartialView("_Create", new CreateViewModel
            {
                IsHttps = false,
                Port = KyoceraEmbeddedConfiguration.Default.Port,
                Url = KyoceraEmbeddedConfiguration.Default.Url,
                ApiServers = servers,
                Password = "admin",
                DeviceTimeZoneOffset = KyoceraDateTimeOffset.DefaultDateTimeOffset,
                LanguageLCID = KyoceraConstants.CultureInfoEnglish.LCID

            });
#else
            return PartialView("_Create", new CreateViewModel { Type = PACopierType.KyoceraEmbedded });
#endif
        }
#if KYOCERA_PRINT_SERVER
        //-------------------------------------------
        // Kyocera
        //-------------------------------------------
        [AjaxOrChildActionOnly, HttpGet]
        public ActionResult CustomConfiguration(int id)
        {
            //get embedded service
            var service = _embeddedService.GetById(id);
            if (service == null) return Json(new { error = Loc.Dictionary.Generic_Service_not_found }, JsonRequestBehavior.AllowGet);
            //deserialize configuration
            if (service.DeviceType != GetDeviceType()) return Json(new { error = Loc.Dictionary.Generic_Service_not_found }, JsonRequestBehavior.AllowGet);

            string configXml;
            try
            {
                configXml = new KyoceraEncryptedStorage(service.DeviceName).Decrypt(service.Configuration);
                if (String.IsNullOrEmpty(configXml)) return Json(new { error = Loc.Dictionary.EmbeddedDeviceKyoceraController_CustomConfiguration_Deserialization_error }, JsonRequestBehavior.AllowGet);
            }
            catch (Exception)
            {
                return Json(new { error = Loc.Dictionary.EmbeddedDeviceKyoceraController_CustomConfiguration_Deserialization_error }, JsonRequestBehavior.AllowGet);
            }
            // Parsing is outside the try, so decrypted text that is not valid XML throws here
            // instead of returning the deserialization error.
            XDocument doc = XDocument.Parse(configXml);

            //get whitelist
            string whiteList;
            // The order matters: T1 is tried before T2 and T3, so a configuration containing more
            // than one marker takes the first match. W0 is used when none match.
            if (configXml.Contains(KyoceraEmbeddedCopier.T1))
            {
                whiteList = KyoceraEmbeddedCopier.W1;
            }
            else if (configXml.Contains(KyoceraEmbeddedCopier.T2))
            {
                whiteList = KyoceraEmbeddedCopier.W2;
            }
            else if (configXml.Contains(KyoceraEmbeddedCopier.T3))
            {
                whiteList = KyoceraEmbeddedCopier.W3;
            }
            else
            {
                whiteList = KyoceraEmbeddedCopier.W0;
            }
            //parse whitelist
            XDocument cConfig;
            try
            {
                cConfig = XDocument.Parse(whiteList);
            }
            catch (Exception)
            {
                return Json(new { error = Loc.Dictionary.EmbeddedDeviceKyoceraController_CustomConfiguration_Deserialization_error }, JsonRequestBehavior.AllowGet);
            }

            // Copies each stored setting into the element of the same name in the whitelist
            // template. Settings the template lacks are dropped, and template entries with no
            // stored value keep their template text.
            var eConfig = doc.Descendants("Config").SelectMany(config => config.Elements());
            // SelectMany never returns null, so this check always passes; an empty document just
            // gives no elements.
            if (eConfig != null)
                foreach (var element in eConfig)
                {
                    // The root element name is skipped so its value is never written into the
                    // template.
                    if (element.Name.LocalName == "KyoceraEmbeddedConfiguration")
                        continue;
                    var n = cConfig.Descendants(element.Name.LocalName).FirstOrDefault();
                    if (n != null)
                        n.Value = element.Value;
                }

            string url = service.DeviceUrl;
            // First() throws when there is no Url element. Value is never null, so the default on
            // the next line is only used when DeviceUrl is null and an empty Url is stored.
            if (url == null) url = doc.Descendants("Url").First().Value;
            if (url == null) url = KyoceraEmbeddedConfiguration.Default.Url;

            var changeLogging = new ChangeLoggingViewModel()
            {
                DeviceId = id,
                Url = url,
                Configuration = cConfig.ToString()
            };
            return PartialView("_DisplayCustomConfiguration", changeLogging);
        }
#else
        //-------------------------------------------
        // Kyocera
        //-------------------------------------------
        [AjaxOrChildActionOnly, HttpGet]
        public ActionResult CustomConfiguration(int id)
        {
            var copier = _embeddedService.GetEmbedded(id);
            if (copier == null || copier.Type != PACopierType.KyoceraEmbedded) return Json(new { error = Loc.Dictionary.Generic_Service_not_found }, JsonRequestBehavior.AllowGet);

            // the device keeps its own settings; here its address, and its logging changed on the device
            return PartialView("_DisplayCustomConfiguration", new EditCustomViewModel { DeviceId = id, MFPHostOrIP = copier.Host });
        }
#endif

        [AjaxOrChildActionOnly, HttpGet]
        public ActionResult Configure(int id)
        {
#if KYOCERA_PRINT_SERVER
            var service = _embeddedService.GetById(id);
            if (service == null) return Json(new { error = Loc.Dictionary.Generic_Service_not_found }, JsonRequestBehavior.AllowGet);

            if (service.DeviceType != GetDeviceType()) return Json(new { error = Loc.Dictionary.Generic_Service_not_found }, JsonRequestBehavior.AllowGet);

            string configXml;
            try
            {
                configXml = new KyoceraEncryptedStorage(service.DeviceName).Decrypt(service.Configuration);
                if (String.IsNullOrEmpty(configXml)) return Json(new { error = Loc.Dictionary.EmbeddedDeviceKyoceraController_CustomConfiguration_Deserialization_error }, JsonRequestBehavior.AllowGet);
            }
            catch (Exception)
            {
                return Json(new { error = Loc.Dictionary.EmbeddedDeviceKyoceraController_CustomConfiguration_Deserialization_error }, JsonRequestBehavior.AllowGet);
            }
            XDocument doc = XDocument.Parse(configXml);
            // Configure reads these elements with First() and Parse, so any missing or malformed
            // value throws instead of giving an error reply.
            XElement configEl = doc.Descendants("Config").First();

            var viewModel = new ConfigureViewModel()
            {
                ServiceId = id,
                LogLevel = (KyoceraLogLevel)Int32.Parse(configEl.Descendants("LogLevel").First().Value),
                Port = UInt16.Parse(configEl.Descendants("Port").First().Value),
                DeviceTimeZoneOffset = new KyoceraDateTimeOffset(TimeSpan.Parse(configEl.Descendants("DeviceTimeZoneOffset").First().Value)),
                LanguageLCID = Int32.Parse(configEl.Descendants("LanguageLcid").First().Value)
            };
#else
            var copier = _embeddedService.GetEmbedded(id);
            if (copier == null || copier.Type != PACopierType.KyoceraEmbedded) return Json(new { error = Loc.Dictionary.Generic_Service_not_found }, JsonRequestBehavior.AllowGet);

            var viewModel = new ConfigureViewModel { DeviceId = id, MFPIPOrHost = copier.Host };
#endif
            return PartialView("_Update", viewModel);
        }

        [AjaxOrChildActionOnly, HttpPost]
        public async Task<ActionResult> ConfigureAsync(ConfigureViewModel viewModel)
        {
            if (viewModel == null) return Json(new { success = false, message = Loc.Dictionary.EmbeddedDeviceKyoceraController_Null_ViewModel }, JsonRequestBehavior.AllowGet);

#if KYOCERA_PRINT_SERVER
            EmbeddedCopier cop = new KyoceraEmbeddedCopier();
            var result = cop.ValidateConfigureViewModel(viewModel);
            if (!result.Valid) return Json(new { success = false, message = result.ErrorMessage }, JsonRequestBehavior.AllowGet);

            // The JSON is built by hand. The timezone goes in as the offset's ToString text inside
            // quotes, and the other values are written unquoted as numbers.
            string data = ("{\"Devices\":[{\"Id\":" + viewModel.ServiceId + ",\"LogLevel\":" + (int)viewModel.LogLevel +
                           ",\"Port\":" + viewModel.Port + ",\"Timezone\":\"" + viewModel.DeviceTimeZoneOffset + "\"" +
                           ",\"Language\":" + viewModel.LanguageLCID + "}]}");
            var request = new RALNOTEC.Models.APIRequest()
            {
                Controller = "Embedded",
                ApiToken = viewModel.ApiToken,
                Action = "UpdateServices",
                Values = new Dictionary<string, string>()
                {
                    { "Data", data }
                }
            };
            var httpResult = await WebUtility.CallApi(request, viewModel.PrintServerId);
            if (httpResult.HasResult != true)
                return Json(new { success = false, message = Loc.Dictionary.Generic_Uno + ", " + Loc.Dictionary.Error_Communication_Server }, JsonRequestBehavior.AllowGet);

            // A null Value counts as success. Only an explicit "False" reports the server's
            // message; other text throws FormatException.
            if(httpResult.Value != null && !Boolean.Parse(httpResult.Value.ToString()))
                return Json(new { success = false, message = httpResult.Message }, JsonRequestBehavior.AllowGet);
#else
            var cop = _embeddedService.GetEmbedded(viewModel.DeviceId);
            if (cop == null || cop.Type != PACopierType.KyoceraEmbedded) return Json(new { success = false, message = Loc.Dictionary.Generic_Service_not_found }, JsonRequestBehavior.AllowGet);
            if (!ModelState.IsValid)
                return Json(new { success = false, message = string.Join(" ", ModelState.Values.SelectMany(v => v.Errors).Select(e => e.ErrorMessage)) }, JsonRequestBehavior.AllowGet);

            // the device is pointed at the client services URL, then its address stored
            var httpResult = await _kyoceraService.ConfigureAsync(viewModel.MFPIPOrHost, viewModel.ClientServicesUrl);
            if (!httpResult.Success)
                return Json(new { success = false, message = Loc.Dictionary.Generic_Uno + ", " + Loc.Dictionary.Error_Communication_Server + ": " + httpResult.Message }, JsonRequestBehavior.AllowGet);

            cop.Host = viewModel.MFPIPOrHost;
            var result = _embeddedService.UpdateEmbedded(cop);
            if (!result.Success) return Json(new { success = false, message = result.ToString() }, JsonRequestBehavior.AllowGet);
#endif

            return Json(new { success = true, message = Loc.Dictionary.EmbeddedDeviceKyoceraController_Configure_Embedded_device }, JsonRequestBehavior.AllowGet);
        }

#if KYOCERA_PRINT_SERVER

        [AjaxOrChildActionOnly, HttpGet]
        public ActionResult ChangeLogging(int id)
        {
            var se = _embeddedService.GetById(id);
            if (se == null)
                return Json(new
                {
                    error = Loc.Dictionary.Generic_Uno + ", " + Loc.Dictionary.Generic_Service_not_found.ToLower()
                }, JsonRequestBehavior.AllowGet);

            if (se.DeviceType != GetDeviceType()) return Json(new { error = Loc.Dictionary.Generic_Service_not_found }, JsonRequestBehavior.AllowGet);

            string configXml;
            try
            {
                configXml = new KyoceraEncryptedStorage(se.DeviceName).Decrypt(se.Configuration);
                if (String.IsNullOrEmpty(configXml)) return Json(new { error = Loc.Dictionary.EmbeddedDeviceKyoceraController_CustomConfiguration_Deserialization_error }, JsonRequestBehavior.AllowGet);
            }
            catch (Exception)
            {
                return Json(new { error = Loc.Dictionary.EmbeddedDeviceKyoceraController_CustomConfiguration_Deserialization_error }, JsonRequestBehavior.AllowGet);
            }
            XDocument doc = XDocument.Parse(configXml);
            XElement configEl = doc.Descendants("Config").First();

            string url = se.DeviceUrl;
            // Same rule as in CustomConfiguration: First() throws without a Url element, and an
            // empty Url text is kept as it is.
            if (url == null) url = doc.Descendants("Url").First().Value;
            if (url == null) url = KyoceraEmbeddedConfiguration.Default.Url;

            var viewModel = new ChangeLoggingViewModel()
            {
                Url = url,
                DeviceId = id,
                LogLevel = (KyoceraLogLevel)Int32.Parse(configEl.Descendants("LogLevel").First().Value)
            };

            return PartialView("_ChangeLogging", viewModel);
        }

        [HttpPost, AjaxOrChildActionOnly, ValidateAntiForgeryToken]
        public ActionResult ChangeLogging(ChangeLoggingViewModel viewModel)
        {
            if (viewModel == null) return Json(new { success = false, message = Loc.Dictionary.EmbeddedDeviceKyoceraController_Null_ViewModel }, JsonRequestBehavior.AllowGet);

            KyoceraEmbeddedCopier cop = new KyoceraEmbeddedCopier();
            var result = cop.ValidateChangeLoggingViewModel(viewModel);
            if (!result.Valid) return Json(new { success = false, message = result.ErrorMessage }, JsonRequestBehavior.AllowGet);

            var request = new RALNOTEC.Models.APIRequest()
            {
                Controller = "Embedded",
                ApiToken = viewModel.ApiToken,
                Action = "ChangeLogging",
                Values = new Dictionary<string, string>()
                {
                    { "Id", viewModel.DeviceId.ToString() },
                    { "LogLevel", ((int)viewModel.LogLevel).ToString() }
                }
            };
            // Blocks on the API call with .Result instead of awaiting it, unlike the other actions
            // in this controller.
            var httpResult = WebUtility.CallApi(request, viewModel.PrintServerId).Result;
            if (httpResult.HasResult != true)
                return Json(new { success = false, message = Loc.Dictionary.Generic_Uno + ", " + Loc.Dictionary.Error_Communication_Server }, JsonRequestBehavior.AllowGet);

            // Same rule as ConfigureAsync: a null Value counts as success, and the database is
            // only updated once the device has accepted the change.
            if (httpResult.Value != null && !Boolean.Parse(httpResult.Value.ToString()))
                return Json(new { success = false, message = httpResult.Message}, JsonRequestBehavior.AllowGet);


            // Stays null whenever decrypting, deserializing, encrypting or saving fails, and the
            // reply message below depends on that.
            string configuration = null;
            try
            {
                //get embedded service from database
                var service = _embeddedService.GetById(viewModel.DeviceId);
                //decrypt config
                string configXml = new KyoceraEncryptedStorage(service.DeviceName).Decrypt(service.Configuration);
                // Empty output is turned into an exception so it goes to the same log path as a
                // failed decrypt.
                if (String.IsNullOrEmpty(configXml)) throw new NullReferenceException();

                //parse config from xml
                var cConfig = (KyoceraEmbeddedConfiguration)ConfigurationUtil.DeserializeFromString(configXml, typeof(KyoceraEmbeddedConfiguration), true, true);
                if (cConfig == null) throw new NullReferenceException();

                //update config
                cConfig.LogLevel = (KyoceraLogLevel)viewModel.LogLevel;
                //parse to xml
                string temp = ConfigurationUtil.SerializeToString(cConfig, encodeBase64: true, serializeCData: true);
                //encrypt and serialize config
                configuration = new KyoceraEncryptedStorage(service.DeviceName).Encrypt(viewModel.Password, temp);
                //save config
                if (!String.IsNullOrEmpty(configuration))
                {
                    service.Configuration = configuration;
                    _embeddedService.Save(service);
                }
            }
            catch (Exception ex)
            {
                LogManager.GetCurrentClassLogger().ErrorException("Error occurred serializing and encrypting", ex);
            }

            var exp = KyoceraLogLevel.Exceptions;
            var log = KyoceraLogLevel.Logging;
            // Both EndPoint and Basic must be set for the end-points text to be added; either flag
            // alone adds nothing.
            var endb = KyoceraLogLevel.EndPoint | KyoceraLogLevel.Basic;

            string message = Loc.Dictionary.EmbeddedDeviceKyoceraController_ChangeLogging_Logging_level_changed_to__ + ": ";
            if ((viewModel.LogLevel & exp) == exp)
                message += Loc.Dictionary.EmbeddedDeviceKyoceraController_ChangeLogging_Exceptions;
            if ((viewModel.LogLevel & log) == log)
                message += " " + Loc.Dictionary.EmbeddedDeviceKyoceraController_ChangeLogging_Logging;
            if ((viewModel.LogLevel & endb) == endb)
                message += " " + Loc.Dictionary.EmbeddedDeviceKyoceraController_ChangeLogging_EndPoints;

            // The device itself was already changed by the print server, so this still reports
            // success and only says the database copy could not be saved.
            if (String.IsNullOrEmpty(configuration))
                return Json(new { success = true,
                    message = Loc.Dictionary.EmbeddedDeviceKyoceraController_ChangeLogging_Device_Successfully_updated + ", " + Loc.Dictionary.EmbeddedDeviceKyoceraController_ChangeLogging_Failed_to_save_to_database + ". " + message });

            return Json(new { success = true,
                message = Loc.Dictionary.EmbeddedDeviceKyoceraController_ChangeLogging_Device_Successfully_updated_.From(message) });
        }

        //-------------------------------------------
        //【Helpers】
        //-------------------------------------------
#else
        [AjaxOrChildActionOnly, HttpGet]
        public ActionResult ChangeLogging(int id)
        {
            var copier = _embeddedService.GetEmbedded(id);
            if (copier == null || copier.Type != PACopierType.KyoceraEmbedded) return Json(new { error = Loc.Dictionary.Generic_Service_not_found }, JsonRequestBehavior.AllowGet);

            return PartialView("_ChangeLogging", new ChangeLoggingViewModel { DeviceId = id });
        }

        [HttpPost, AjaxOrChildActionOnly, ValidateAntiForgeryToken]
        public async Task<ActionResult> ChangeLogging(ChangeLoggingViewModel viewModel)
        {
            if (viewModel == null) return Json(new { success = false, message = Loc.Dictionary.EmbeddedDeviceKyoceraController_Null_ViewModel }, JsonRequestBehavior.AllowGet);

            var copier = _embeddedService.GetEmbedded(viewModel.DeviceId);
            if (copier == null || copier.Type != PACopierType.KyoceraEmbedded) return Json(new { success = false, message = Loc.Dictionary.Generic_Service_not_found }, JsonRequestBehavior.AllowGet);
            if (!ModelState.IsValid)
                return Json(new { success = false, message = string.Join(" ", ModelState.Values.SelectMany(v => v.Errors).Select(e => e.ErrorMessage)) }, JsonRequestBehavior.AllowGet);

            var httpResult = await _kyoceraService.ChangeLoggingAsync(copier.Host, viewModel.LogLevel, viewModel.LogHostOrIP, viewModel.LogPort);
            if (!httpResult.Success)
                return Json(new { success = false, message = Loc.Dictionary.Generic_Uno + ", " + Loc.Dictionary.Error_Communication_Server + ": " + httpResult.Message }, JsonRequestBehavior.AllowGet);

            // the logging is the device's own; nothing of it is stored here
            return Json(new { success = true,
                message = Loc.Dictionary.EmbeddedDeviceKyoceraController_ChangeLogging_Device_Successfully_updated + ". " + Loc.Dictionary.EmbeddedDeviceKyoceraController_ChangeLogging_Logging_level_changed_to__ + ": " + viewModel.LogLevel }, JsonRequestBehavior.AllowGet);
        }
#endif
        private string GetDeviceType()
        {
            // Stored in DeviceType when a device is created and compared on every read, so
            // changing it hides all existing rows of this type.
            return "Kyocera";
        }
    }
}
