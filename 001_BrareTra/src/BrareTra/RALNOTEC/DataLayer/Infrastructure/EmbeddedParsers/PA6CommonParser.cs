/*
 * Moves an embedded device's configuration into a migration repository. Parse decodes the raw
 * config bytes into an EmbeddedConfiguration object held in _config. It then passes users,
 * workstations, cost codes, billing codes, accounting options and custom settings to the
 * repository, and can also run the MFP database migration. It saves once at the end. The
 * repository, copier and parsed config are shared through protected fields, so ParseConfig must
 * run before any other Parse step, because each of them reads _config.
 */
using System;
using System.Linq;
using System.Data.Entity;
using BrareTra.RALNOTEC.Embedded;
using BrareTra.RALNOTEC.Models;
using System.Xml.Linq;
using EntityEF6Coolections;
using System.Data.Entity.Infrastructure.Design;
using System.ComponentModel;
using BrareTra.RALNOTEC.DataLayer.Infrastructure.Migrations.Migration6To16;
using BlueLogic.AccountCharging.Core;
using BrareTra.RALNOTEC.Embedded.Base;

namespace BrareTra.RALNOTEC.DataLayer.Infrastructure.EmbeddedParsers
{
    /// <summary>
    /// Its state is filled in by Parse and not passed around, so the private Parse steps only work
    /// when called from Parse, in its order.
    /// </summary>
    class PA6CommonParser
    {
        /// <summary>
        /// XML parsed from the embedded config bytes; ParseConfig sets it and maps it into _config.
        /// </summary>
        protected XDocument _configDoc;
        /// <summary>
        /// Supplies the ParsedConfigOnly switch, the progress handler for the MFP migration, the
        /// version shown in error messages, and the argument passed to AddDestinations.
        /// </summary>
        protected EmbeddedCopier _copier;
        /// <summary>
        /// Mapped configuration object that every Add call reads from; it is null until ParseConfig
        /// has run.
        /// </summary>
        protected EmbeddedConfiguration _config;
        /// <summary>
        /// Target of every write; changes are only saved by the SaveChanges call at the end of
        /// Parse.
        /// </summary>
        protected IMigrateRepository _migrateRepository;

        /// <summary>
        /// Entry point. It stores the repository and copier first, because every later step reads
        /// them from fields and not from parameters.
        /// </summary>
        public void Parse(IMigrateRepository migrateRepository, byte[] configData, EmbeddedCopier copier)
        {
            _migrateRepository = migrateRepository;
            _copier = copier;

            // Must come first: it sets _config, and it throws for versions below 9.1 before
            // anything is added to the repository.
            ParseConfig(configData, false);
            ParseUsers();
            ParseWorkgstations();
            ParseCostCodes();
            ParseSecureBilling();
            ParseAccSettings();
            ParseCustom();
            // When the copier only wants the parsed configuration, the MFP database migration is
            // skipped and only the configuration data reaches the repository.
            if (!_copier.ParsedConfigOnly)
                ParseMfp();

            // Nothing from the steps above is saved before this line, so an exception in any
            // earlier step leaves SaveChanges uncalled.
            _migrateRepository?.SaveChanges();
        }

        private void ParseMfp()
        {
            // Returns without doing anything when the repository has no embedded MFP device, so a
            // config with no MFP device still completes.
            EmbeddedMfp mfp = _migrateRepository.GetEmbeddedMfpDevice();
            if (mfp == null)
                return;

            // The profile named "Default" supplies the last argument, its Id, to the migration.
            BrareTra.RALNOTEC.Models.DeviceProfile newProfile =  _migrateRepository.GetDeviceProfileByName("Default");
            MFPDatabaseMigration migration = new MFPDatabaseMigration(_copier.ProgressHandler);
            // Passes the MFP's connection details, the embedded device id, the server and
            // uninstalled-device values, and the repository's old-to-new id maps for failover and
            // pins. The migration reports progress through the copier's handler.
            migration.MigrateDatabase(
                mfp.User,
                mfp.Password,
                mfp.Catalog,

                _migrateRepository.EmbeddedDevice6Id,

                mfp.MyPAServer,
                mfp.UninstalledDevice,

                _migrateRepository.GetOldToNewMap_Failover(),
                _migrateRepository.GetOldToNewMap_Pins(),

                newProfile.Id
                );
        }

        /// <summary>
        /// Groups the custom entries by Category and handles three category names, compared
        /// case-insensitively; other categories and unknown settings are ignored. GroupBy keeps the
        /// order in which categories first appear. Both the web application and mobile plugin
        /// groups write some of the same properties, such as ShowDepartmentButtonAccountSelector,
        /// so whichever group is processed later sets the final value.
        /// </summary>
        protected virtual void ParseCustom()
        {
            foreach (var customGroup in _config.Custom.GroupBy(e => e.Category))
            {
                if (customGroup.Key.Equals("BrareTra Web Application", StringComparison.OrdinalIgnoreCase))
                {
                    // Each entry sets at most one property. PinLifetimeInMinutes here uses
                    // int.Parse, so a non-numeric value throws a FormatException and stops the
                    // whole Parse. The mobile plugin group instead skips such a value.
                    foreach (Base.EmbeddedCustom custom in customGroup)
                        if (custom.Setting.Equals("ShowDepartmentButton", StringComparison.OrdinalIgnoreCase))
                        {
                            // A value that is not "true" or "false" leaves the property unchanged.
                            if (bool.TryParse(custom.Value, out bool show))
                                _migrateRepository.ShowDepartmentButtonAccountSelector = show;
                        }
                        else if (custom.Setting.Equals("UserCanCreateAccounts", StringComparison.OrdinalIgnoreCase))
                        {
                            // Only a value that parses to true gives role 0. "false", an empty
                            // string or any unparsable text all give role 1, so a bad value still
                            // sets the role.
                            if (bool.TryParse(custom.Value, out bool canCreate) && canCreate)
                                _migrateRepository.EmbeddedAllowedRole = 0;
                            else
                                _migrateRepository.EmbeddedAllowedRole = 1;
                        }
                        else if (custom.Setting.Equals("RequireCostCodeOnValidate", StringComparison.OrdinalIgnoreCase))
                        {
                            // An unparsable value falls to the else branch and sets Optional. It
                            // does not leave the earlier value in place.
                            if (bool.TryParse(custom.Value, out bool req) && req)
                                _migrateRepository.ReuireCostCodeOnValidate = RequiredState.Always;
                            else
                                _migrateRepository.ReuireCostCodeOnValidate = RequiredState.Optional;
                        }
                        else if (custom.Setting.Equals("CostCodeRequiredOnPrint", StringComparison.OrdinalIgnoreCase))
                        {
                            // Unlike the neighbouring settings, false maps to Never and not
                            // Optional, and an unparsable value changes nothing. For example, "no"
                            // leaves CostCodeRequiredOnPrint as it was.
                            if (bool.TryParse(custom.Value, out bool req))
                                if (req)
                                    _migrateRepository.CostCodeRequiredOnPrint = RequiredState.Always;
                                else
                                    _migrateRepository.CostCodeRequiredOnPrint = RequiredState.Never;
                        }
                        else if (custom.Setting.Equals("CommentRequiredOnValidate", StringComparison.OrdinalIgnoreCase))
                        {
                            // Same rule as RequireCostCodeOnValidate: only a value that parses to
                            // true gives Always, and anything else gives Optional.
                            if (bool.TryParse(custom.Value, out bool req) && req)
                                _migrateRepository.CommentRequiredOnValidate = RequiredState.Always;
                            else
                                _migrateRepository.CommentRequiredOnValidate = RequiredState.Optional;
                        }
                        else if (custom.Setting.Equals("PinLifetimeInMinutes", StringComparison.OrdinalIgnoreCase))
                            _migrateRepository.PinLifetimeInMinutes = int.Parse(custom.Value);
                        else if (custom.Setting.Equals("StatsFields", StringComparison.OrdinalIgnoreCase))
                            _migrateRepository.EmbeddedShowExtraFieldNames = custom.Value;
                        else if (custom.Setting.Equals("IsLdapSearchableRequired", StringComparison.OrdinalIgnoreCase))
                            _migrateRepository.IsLdapSearchableRequired = custom.Value.Equals("true", StringComparison.OrdinalIgnoreCase);
                        else if (custom.Setting.Equals("NetworkUsername", StringComparison.OrdinalIgnoreCase))
                            _migrateRepository.NetworkUsername = custom.Value;
                        else if (custom.Setting.Equals("NetworkPassword", StringComparison.OrdinalIgnoreCase))
                            _migrateRepository.NetworkPassword = custom.Value;
                        else if (custom.Setting.Equals("NetworkDomain", StringComparison.OrdinalIgnoreCase))
                            _migrateRepository.NetworkDomain = custom.Value;
                        else if (custom.Setting.Equals("ChargeToDepartmentAccountOnly", StringComparison.OrdinalIgnoreCase))
                            _migrateRepository.ChargeToDepartmentAccountOnly = custom.Value.Equals("true", StringComparison.OrdinalIgnoreCase);

                }
                else if (customGroup.Key.Equals("BrareTra Mobile Print", StringComparison.OrdinalIgnoreCase))
                {

                    // Mobile print settings. Strings are copied as they are, while the two numeric
                    // settings are only set when int.TryParse succeeds. For example, "48" sets
                    // AppDocumentDeleteHours to 48, and "two days" sets nothing.
                    foreach (Base.EmbeddedCustom custom in customGroup)
                        if (custom.Setting.Equals("RedactFile", StringComparison.OrdinalIgnoreCase))
                        {
                            // Non-boolean text leaves AppRedactFileEnabled unchanged.
                            if (bool.TryParse(custom.Value, out bool show))
                                _migrateRepository.AppRedactFileEnabled = show;
                        }
                        else if (custom.Setting.Equals("ShowAuthenticationError", StringComparison.OrdinalIgnoreCase))
                            _migrateRepository.AppAuthFailMessage = custom.Value;
                        else if (custom.Setting.Equals("TrackerSite", StringComparison.OrdinalIgnoreCase))
                            _migrateRepository.AppMobileSubmissionUrl = custom.Value;
                        else if (custom.Setting.Equals("DeletePrintsAfterXHours", StringComparison.OrdinalIgnoreCase) && int.TryParse(custom.Value, out int deleteHours))
                            _migrateRepository.AppDocumentDeleteHours = deleteHours;
                        else if (custom.Setting.Equals("DefaultPageCount", StringComparison.OrdinalIgnoreCase) && int.TryParse(custom.Value, out int pageCount))
                            _migrateRepository.AppDefaultPageCount = pageCount;
                }
                else if (customGroup.Key.Equals("BrareTra MobilePlugin", StringComparison.OrdinalIgnoreCase))
                {

                    // Mobile plugin settings cover much the same ground as the web application
                    // group, but use TryParse throughout. An unparsable boolean or number leaves
                    // the property as it was. It does not reset it or throw.
                    foreach (Base.EmbeddedCustom custom in customGroup)
                        if (custom.Setting.Equals("RequireCostCodeOnValidate", StringComparison.OrdinalIgnoreCase))
                        {
                            // Unlike the web application branch, an unparsable value here does not
                            // fall back to Optional. "true" gives Always, "false" gives Optional,
                            // and other text changes nothing.
                            if (bool.TryParse(custom.Value, out bool status))
                                _migrateRepository.ReuireCostCodeOnValidate = status ? RequiredState.Always : RequiredState.Optional;
                        }
                        else if (custom.Setting.Equals("ShowDepartmentButton", StringComparison.OrdinalIgnoreCase))
                        {
                            // Same handling as the web application group: only a parsable boolean
                            // is applied.
                            if (bool.TryParse(custom.Value, out bool show))
                                _migrateRepository.ShowDepartmentButtonAccountSelector = show;
                        }
                        else if (custom.Setting.Equals("CommentRequiredOnValidate", StringComparison.OrdinalIgnoreCase))
                        {
                            // "true" gives Always and "false" gives Optional; any other text keeps
                            // the current value.
                            if (bool.TryParse(custom.Value, out bool status))
                                _migrateRepository.CommentRequiredOnValidate = status ? RequiredState.Always : RequiredState.Optional;
                        }
                        else if (custom.Setting.Equals("PinLifetimeInMinutes", StringComparison.OrdinalIgnoreCase) && int.TryParse(custom.Value, out int pinLife))
                            _migrateRepository.PinLifetimeInMinutes = pinLife;
                        else if (custom.Setting.Equals("StatsFields", StringComparison.OrdinalIgnoreCase))
                            _migrateRepository.EmbeddedShowExtraFieldNames = custom.Value;
                        else if (custom.Setting.Equals("IsLdapSearchableRequired", StringComparison.OrdinalIgnoreCase))
                            _migrateRepository.IsLdapSearchableRequired = custom.Value.Equals("true", StringComparison.OrdinalIgnoreCase);
                        else if (custom.Setting.Equals("NetworkUsername", StringComparison.OrdinalIgnoreCase))
                            _migrateRepository.NetworkUsername = custom.Value;
                        else if (custom.Setting.Equals("NetworkPassword", StringComparison.OrdinalIgnoreCase))
                            _migrateRepository.NetworkPassword = custom.Value;
                        else if (custom.Setting.Equals("NetworkDomain", StringComparison.OrdinalIgnoreCase))
                            _migrateRepository.NetworkDomain = custom.Value;
                        else if (custom.Setting.Equals("ShowConfirmPageToAdmins", StringComparison.OrdinalIgnoreCase))
                            _migrateRepository.EmbeddedShowConfirmPageToAdmins = custom.Value.Equals("true", StringComparison.OrdinalIgnoreCase);
                        else if (custom.Setting.Equals("ShowTrackingNumber", StringComparison.OrdinalIgnoreCase))
                            _migrateRepository.EmbeddedShowTrackingNumber = custom.Value.Equals("true", StringComparison.OrdinalIgnoreCase);
                        else if (custom.Setting.Equals("EmbeddedDeletePrintFilesAfter", StringComparison.OrdinalIgnoreCase) && int.TryParse(custom.Value, out int deletePrintFile))
                            _migrateRepository.EmbeddedDeletePrintFilesAfter = deletePrintFile;
                        else if (custom.Setting.Equals("ProxyServer", StringComparison.OrdinalIgnoreCase))
                            _migrateRepository.ProxyServer = custom.Value;
                        else if (custom.Setting.Equals("ChargeToDepartmentAccountOnly", StringComparison.OrdinalIgnoreCase))
                            _migrateRepository.ChargeToDepartmentAccountOnly = custom.Value.Equals("true", StringComparison.OrdinalIgnoreCase);
                }
            }

            var settings = _migrateRepository.GetGlobalSettings();
        }

        /// <summary>
        /// Hands the users, groups, accounts and activity types from _config to the repository, in
        /// that order.
        /// </summary>
        private void ParseUsers()
        {
            _migrateRepository.AddUsers(_config.Users);
            _migrateRepository.AddGroups(_config.Groups);
            _migrateRepository.AddAccounts(_config.Accounts);
            _migrateRepository.AddActivityTypes(_config.ActivityTypes);
        }

        /// <summary>
        /// Adds workstations before destinations. The copier is passed along with the destinations.
        /// </summary>
        private void ParseWorkgstations()
        {
            _migrateRepository.AddWorkstations(_config.Workstations);
            _migrateRepository.AddDestinations(_config.Destinations, _copier);
        }

        /// <summary>
        /// Passes the cost code list from _config to the repository as it is.
        /// </summary>
        private void ParseCostCodes()
        {
            _migrateRepository.AddCostCodes(_config.CostCodes);
        }

        /// <summary>
        /// Passes the billing codes from _config to the repository as they are.
        /// </summary>
        private void ParseSecureBilling()
        {
            _migrateRepository.AddBillingCodes(_config.BillingCodes);
        }

        /// <summary>
        /// Copies each of the listed AccountingOptions values one by one into a new
        /// AccountingSettings object and adds that object to the repository. An option that has no
        /// assignment here does not reach the repository.
        /// </summary>
        private void ParseAccSettings()
        {
            var settings = new AccountingSettings();
            settings.ePrintTransBase = _config.AccountingOptions.ePrintTransBase;
            settings.sAppSpecifier = _config.AccountingOptions.sAppSpecifier;
            settings.sAssemblyVersion = _config.AccountingOptions.sAssemblyVersion;
            settings.sBillingCodes = _config.AccountingOptions.sBillingCodes;
            settings.sCostCodes = _config.AccountingOptions.sCostCodes;
            settings.sDeviceName = _config.AccountingOptions.sDeviceName;
            settings.sDisplayAccountName = _config.AccountingOptions.sDisplayAccountName;
            settings.sEnableBillingCodes = _config.AccountingOptions.sEnableBillingCodes;
            settings.sEnableCostCodes = _config.AccountingOptions.sEnableCostCodes;
            settings.sEncryptUserInfo = _config.AccountingOptions.sEncryptUserInfo;
            settings.sFCPlusVersion = _config.AccountingOptions.sFCPlusVersion;
            settings.sIsNoPaperUpdated = _config.AccountingOptions.sIsNoPaperUpdated;
            settings.sJobTrackIdentifier = _config.AccountingOptions.sJobTrackIdentifier;
            settings.sLDAPAccountSearchBase = _config.AccountingOptions.sLDAPAccountSearchBase;
            settings.sLDAPAccountSearchUser = _config.AccountingOptions.sLDAPAccountSearchUser;
            settings.sLDAPReturnField1 = _config.AccountingOptions.sLDAPReturnField1;
            settings.sLDAPReturnField2 = _config.AccountingOptions.sLDAPReturnField2;
            settings.sLDAPReturnField3 = _config.AccountingOptions.sLDAPReturnField3;
            settings.sLDAPReturnField4 = _config.AccountingOptions.sLDAPReturnField4;
            settings.sLDAPReturnField5 = _config.AccountingOptions.sLDAPReturnField5;
            settings.sLDAPWildcardCharacter = _config.AccountingOptions.sLDAPWildcardCharacter;
            settings.sLogAllJobsTrackIdentifier = _config.AccountingOptions.sLogAllJobsTrackIdentifier;
            settings.sLoggingLevel = _config.AccountingOptions.sLoggingLevel;
            settings.sLogInfoFormat = _config.AccountingOptions.sLogInfoFormat;
            settings.sLogPath = _config.AccountingOptions.sLogPath;
            settings.sOmniLDAPDomain = _config.AccountingOptions.sOmniLDAPDomain;
            settings.sOmniLDAPPassword = _config.AccountingOptions.sOmniLDAPPassword;
            settings.sOmniLDAPUser = _config.AccountingOptions.sOmniLDAPUser;
            settings.sOmniLDAPUseSSL = _config.AccountingOptions.sOmniLDAPUseSSL;
            settings.sOmniNetLibServer = _config.AccountingOptions.sOmniNetLibServer;
            settings.sPrinterName = _config.AccountingOptions.sPrinterName;
            settings.sSyncUserSceptre = _config.AccountingOptions.sSyncUserSceptre;
            _migrateRepository.AddAccountingSettings(settings);
        }

        /// <summary>
        /// Decodes the raw bytes, rejects versions below 9.1, parses the contents as XML and maps
        /// the root node onto EmbeddedConfiguration. Parse always calls it with includeCheckSum
        /// false.
        /// </summary>
        private void ParseConfig(byte[] configData, bool includeCheckSum = false)
        {
            EmbeddedConfig embedded = new EmbeddedConfig(configData);
            // The decimal comparison means 9.0 throws and 9.1 or higher continues. The message
            // shows the copier's EmbeddedVersion, while the check uses the version read from the
            // config bytes.
            if (embedded.Version < 9.1m)
                throw new AccountTransferUnsupportedWorkstationVersionException("Upsupported Account Transfer", "Embedded version too low for account transfer.  Embedded version is " + _copier.EmbeddedVersion.ToString() + ".  Minimum required to transfer version is 9.1", null);
            // The contents must be well-formed XML; otherwise XDocument.Parse throws and nothing
            // is added to the repository.
            _configDoc = XDocument.Parse(embedded.GetContentsAsString(includeCheckSum));

            ObjectForXmlMapper objectMapper = new ObjectForXmlMapper();
            // Builds a mapper from the EmbeddedConfiguration type itself, so the XML layout it
            // expects follows that type's shape.
            var mapper = objectMapper.ConfigObjectToXml(typeof(EmbeddedConfiguration));
            // Imports from the document's first node. If that node is not an element, the "as"
            // cast passes null to Import.
            var config = mapper.Import(_configDoc.FirstNode as XElement);
            // The "as" cast yields null when Import returns some other type. The later Parse steps
            // then read from a null _config.
            _config = config as EmbeddedConfiguration;
        }
    }
}
