using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using System.Xml.XPath;
using System.Threading.Tasks;
using System.Security.Cryptography.X509Certificates;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.NetworkInformation;
using NLog;
using BrareTra.Common.DataLayer;
using BrareTra.RALNOTEC.Util;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.ClientServices;
using BrareTra.RALNOTEC.Notifications;

namespace BrareTra.RALNOTEC.Licensing
{
    internal sealed class LicensingService : BaseService, ILicensingService
    {
        private static ILogger _logger = LogManager.GetCurrentClassLogger();

        private string LicenseStorageFolder;
        private INotificationService _notificationService = null;
        private ISettingsRetrieveService _settingsService = null;
        private IApiServerService _serverService = null;
        private IWebApiServiceFactory _webApiFactory = null;

        public LicensingService()
        {
        }

        public LicensingService(IUnitOfWorkFactory unitOfWorkFactory, IRepositoryFactory repositoryFactory,
            INotificationService notificationService,
            ISettingsRetrieveService settingsService, IApiServerService serverService, IWebApiServiceFactory webApiFactory)
        {
            _notificationService = notificationService;
            _settingsService = settingsService;
            _serverService = serverService;
            _webApiFactory = webApiFactory;
        }

        public bool HaveLicense()
        {
            return true;
        }

        public List<CopierCount> GetActiveConnectors()
        {
           return null;       
        }

        public void GetHostInfo(out string hostName, out string macAddress)
        {
            hostName = null;
            macAddress = null;
        }

        public async Task<LicenseInfo> GetAndValidateLicenseAsync(bool validateHost = false)
        {
            return null;
        }

        public async Task<LicenseInfo> ActivateLicenseViaWebAsync(string activationKey, string company, string customer = null)
        {
            return null;
        }

        public async Task<LicenseInfo> ActivateTrialLicenseViaWebAsync(string company)
        {
            return null;
        }

        public async Task<LicenseInfo> ActivateLicenseFromStreamAsync(string activationKey, string company, Stream licenseStream)
        {
            return null;
        }

        public async Task RefreshServerLicensesAsync()
        {
        }

        public License GetLicense()
        {
            return null;
        }

        public ValidateResult HaveLicenseForEmbedded(PACopierType copierType)
        {
            return null;
        }

        private async Task<LicenseInfo> _activateLicense(String activationKey, String company, String customer = null)
        {
            return null;
        }

        private LicenseInfo _loadLicense(String license, String activationKey, Byte[] filedata)
        {
            return null;
        }

        private async Task<LicenseInfo> _getAndValidateLicenseAsync(License license)
        {
            return null;
        }

        private async Task<APIResult> _downloadLicenseFromServer(ApiServer server)
        {
            APIResult ret = null;
            return ret;
        }

        private void _addTrustedLicenseServers(BrareTra.RALNOTEC.Models.License license, bool refreshList)
        {
        }

        private async Task<LicenseDownloadResult> _downloadLicenseFileFromUrlAsync(XDocument soapDoc, string method)
        {
            return null;
        }

        private bool _haveLicenseFileSaved(XDocument soapDoc, String uri, out byte[] filedata)
        {
            filedata = null;
            return true;
        }

        private bool _haveLicenseStringSaved(XDocument soapDoc, String method, out String licenseString)
        {
            licenseString = null;

            return true;
        }

        private string PrepareCryptographicLicenseServer()
        {
            return null;
        }

        private bool ValidateServerCertificate(
         object sender,
         X509Certificate cert,
         X509Chain chain,
         System.Net.Security.SslPolicyErrors sslPolicyErrors)
        {
            return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
        }

        private bool IsValidAddress(String host)
        {
            return true;
        }

        private bool IsValidHost(string host)
        {
            return true;
        }

        private string IsValidHostCritieria()
        {
            return null;
        }

        private XDocument LoadXDocument(string url, out XElement method)
        {
            method = null;
            return null;
        }
    }
}
