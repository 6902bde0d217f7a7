/*
 * Manages the installation's single licence record: it reads the stored licence bytes, turns them
 * into a ProductLicense through LicenseManager, and validates them. New licence files come either
 * from an XML request posted to LicenseServer or from an uploaded stream. _getLicenseRecord is the
 * one way into storage, and it creates and commits a record dated today the first time it finds
 * none, so even read-only calls can write. Web activation runs _activateLicense, then
 * _downloadLicenseFileFromUrlAsync, then _loadLicense; only the stream path writes the file bytes
 * back to the record.
 */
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
using System.Linq;
using System.Text;
using NLog;
using BrareTra.Common.DataLayer;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.ClientServices;
using BrareTra.RALNOTEC.Notifications;

namespace BrareTra.RALNOTEC.Licensing
{
    internal sealed class LicensingService : BaseService, ILicenseService
    {
        /// <summary>
        /// One logger shared by all instances; only the two catch blocks write to it.
        /// </summary>
        private static ILogger _logger = LogManager.GetCurrentClassLogger();

        private string LicenseStorageFolder;
        /// <summary>
        /// These four stay null after the parameterless constructor; only the second constructor
        /// sets them.
        /// </summary>
        private INotificationService _notificationService = null;
        private ISettingsRetrieveService _settingsService = null;
        private IApiServerService _serverService = null;
        private IWebApiServiceFactory _webApiFactory = null;

        /// <summary>On the data layer's own factories (the client web API's and the release service's checks).</summary>
        public LicensingService()
            : base(new UnitOfWorkFactory(), new RepositoryFactory())
        {
        }

        /// <summary>
        /// The factories go to BaseService, which provides the _unitOfWorkFactory and
        /// _repositoryFactory that every storage step here uses.
        /// </summary>
        public LicensingService(IUnitOfWorkFactory unitOfWorkFactory, IRepositoryFactory repositoryFactory,
            INotificationService notificationService,
            ISettingsRetrieveService settingsService, IApiServerService serverService, IWebApiServiceFactory webApiFactory)
            : base(unitOfWorkFactory, repositoryFactory)
        {
            _notificationService = notificationService;
            _settingsService = settingsService;
            _serverService = serverService;
            _webApiFactory = webApiFactory;
        }

        public bool HaveLicense()
        {
            // This may create the record as a side effect; the answer is true only when at least
            // one byte is stored, and the bytes are not parsed or validated.
            var record = _getLicenseRecord();
            return record.LicenseFile != null && record.LicenseFile.Length > 0;
        }

        public List<CopierCount> GetActiveConnectors()
        {
           return null;       
        }

        public void GetHostInfo(out string hostName, out string macAddress)
        {
            hostName = Environment.MachineName;
            // The MAC comes from the first interface that is up, is not loopback and has a
            // non-empty address; PhysicalAddress.ToString gives bare hex digits such as
            // "001A2B3C4D5E". The result is null when no interface qualifies.
            macAddress = NetworkInterface.GetAllNetworkInterfaces()
                .Where(n => n.OperationalStatus == OperationalStatus.Up && n.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                .Select(n => n.GetPhysicalAddress().ToString())
                .FirstOrDefault(a => !string.IsNullOrEmpty(a));
        }

        public async Task<LicenseValidateResult> GetAndValidateLicenseAsync(bool validateHost = false)
        {
            // GetLicense returns null for an unreadable stored licence, and that null becomes a
            // BadLicense result.
            return await _getAndValidateLicenseAsync(GetLicense(), validateHost).ConfigureAwait(false);
        }

        public async Task<LicenseValidateResult> ActivateLicenseViaWebAsync(string activationKey, string company, string customer = null)
        {
            return await _activateLicense(activationKey, company, customer).ConfigureAwait(false);
        }

        public async Task<LicenseValidateResult> ActivateTrialLicenseViaWebAsync(string company)
        {
            // A trial is an ordinary activation that sends ProductLicense.UnlicensedKey as the key
            // and leaves the customer null.
            return await _activateLicense(ProductLicense.UnlicensedKey, company).ConfigureAwait(false);
        }

        public async Task<LicenseValidateResult> ActivateLicenseFromStreamAsync(string activationKey, string company, Stream licenseStream)
        {
            byte[] filedata;
            using (var memory = new MemoryStream())
            {
                // The whole stream is buffered so the same bytes can be both parsed and stored.
                await licenseStream.CopyToAsync(memory).ConfigureAwait(false);
                filedata = memory.ToArray();
            }
            // _loadLicense uses activationKey only through nameof as an error's field name, so the
            // key's value is never checked here. A file that fails validation returns before
            // anything is stored.
            var result = _loadLicense(Encoding.ASCII.GetString(filedata), activationKey, filedata);
            if (!result.Success)
                return result;

            // a licence file that reads back is stored as the installation's licence
            var record = _getLicenseRecord();
            record.LicenseFile = filedata;
            using (var unitOfWork = _unitOfWorkFactory.CreateUnitOfWork())
            {
                _repositoryFactory.Create<ILicenseRepository>(unitOfWork).Update(record);
                unitOfWork.Commit();
            }
            return result;
        }

        public async Task RefreshServerLicensesAsync()
        {
            var record = _getLicenseRecord();
            // The refresh request is sent only when a licence file is already stored.
            if (record.LicenseFile != null && record.LicenseFile.Length > 0)
            {
                await _downloadLicenseFileFromUrlAsync(new XDocument(new XElement("Refresh")), "Refresh").ConfigureAwait(false);
            }
        }

        public ProductLicense GetLicense()
        {
            var record = _getLicenseRecord();
            // Bytes are decoded as ASCII, as on the activation paths. A record without a date is
            // treated as created today (UTC).
            var license = new License
            {
                FileContents = record.LicenseFile == null ? null : Encoding.ASCII.GetString(record.LicenseFile),
                DateCreated = record.DateCreated ?? DateTime.UtcNow.Date
            };
            try
            {
                // Any parse failure is logged and turned into null, which every caller here treats
                // as having no licence.
                return new LicenseManager().DbToProductLicense(license);
            }
            catch (Exception ex)
            {
                // the stored licence can't be read (see License.L24)
                _logger.Error(ex, "The stored licence could not be read");
                return null;
            }
        }

        public ValidateResult HaveLicenseForEmbedded(PACopierType copierType)
        {
            var result = new ValidateResult();
            var license = GetLicense();
            // The check fails when there is no licence, when embedded use is not supported, or
            // when the seat count for the type is zero or less. For example, 0 seats for a copier
            // type adds "No licence for" plus that type under the field name "copierType"; an
            // error-free result means it is allowed.
            if (license == null || !license.SupportsEmbedded || license.GetConnectorSeatCount(copierType) <= 0)
            {
                result.AddError(string.Format("No licence for {0}", copierType), nameof(copierType));
            }
            return result;
        }

        private async Task<LicenseValidateResult> _activateLicense(String activationKey, String company, String customer = null)
        {
            string hostName, macAddress;
            GetHostInfo(out hostName, out macAddress);
            // A null customer or MAC address gives an empty element, because XElement treats null
            // content as no content.
            var soapDoc = new XDocument(new XElement("Activate",
                new XElement("ActivationKey", activationKey), new XElement("Company", company), new XElement("Customer", customer),
                new XElement("HostName", hostName), new XElement("MACAddress", macAddress)));

            var download = await _downloadLicenseFileFromUrlAsync(soapDoc, "Activate").ConfigureAwait(false);
            // A failed download becomes ServerError, carrying the server's message under the
            // activationKey field.
            if (!download.Success)
            {
                var refused = new LicenseValidateResult { ValidState = PALicenseState.ServerError };
                refused.AddError(download.Message, nameof(activationKey));
                return refused;
            }
            return _loadLicense(Encoding.ASCII.GetString(download.FileData), activationKey, download.FileData);
        }

        private LicenseValidateResult _loadLicense(String license, String activationKey, Byte[] filedata)
        {
            try
            {
                // A freshly loaded file is dated today and always validated with the host check
                // on, unlike GetAndValidateLicenseAsync, where the caller chooses.
                var product = new LicenseManager().DbToProductLicense(new License { FileContents = license, DateCreated = DateTime.UtcNow.Date });
                return product.Validate(true);
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "The licence file could not be read");
                // A file that cannot be parsed becomes BadLicense instead of throwing out of the
                // activation methods.
                var refused = new LicenseValidateResult { ValidState = PALicenseState.BadLicense };
                refused.AddError("The licence file could not be read", nameof(activationKey));
                return refused;
            }
        }

        private async Task<LicenseValidateResult> _getAndValidateLicenseAsync(ProductLicense license, bool validateHost)
        {
            // Task.Delay(0) returns an already completed task, so this method in fact runs
            // synchronously.
            await Task.Delay(0).ConfigureAwait(false);
            // A null licence gives BadLicense with no error message attached.
            return license == null ? new LicenseValidateResult { ValidState = PALicenseState.BadLicense } : license.Validate(validateHost);
        }

        /// <summary>
        /// The installation's licence record; the first start stores it, and the trial runs from
        /// its date.
        /// </summary>
        private BrareTra.RALNOTEC.Models.License _getLicenseRecord()
        {
            // The record is returned after its unit of work is disposed, so callers that change it
            // must save it in a new unit of work, as the stream path does.
            using (var unitOfWork = _unitOfWorkFactory.CreateUnitOfWork())
            {
                var repository = _repositoryFactory.Create<ILicenseRepository>(unitOfWork);
                var record = repository.Get();
                if (record == null)
                {
                    record = new BrareTra.RALNOTEC.Models.License { DateCreated = DateTime.UtcNow.Date };
                    repository.Update(record);
                    unitOfWork.Commit();
                }
                return record;
            }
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
            // Both Activate and Refresh come through here; the method name tells LicenseServer
            // which request the XML document holds.
            return await LicenseServer.PostAsync(soapDoc, method).ConfigureAwait(false);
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
            // A server certificate is accepted only when the TLS check reports no policy errors at
            // all; the signature matches RemoteCertificateValidationCallback.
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
