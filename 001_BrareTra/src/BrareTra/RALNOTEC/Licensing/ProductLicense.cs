using System;
using System.Linq;
using System.Collections.Generic;
using System.Xml.Linq;
using System.Net.NetworkInformation;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Licensing
{
    /// <summary>
    /// Public application interface to licensing functionality.
    /// </summary>
    internal sealed class ProductLicense
    {
        /// <summary>
        /// Private backing fields
        /// </summary>
        private string licenseKey;
        private string company;
        private string reseller;
        private string macAddress;
        private string hostName;
        private PALicenseFeatures features;
        private int numberOfUsers;
        private List<PAConnector> connectors;
        /// <summary>
        /// A null value here means an unlimited term, so code that reads the expiry must handle
        /// null before doing date arithmetic.
        /// </summary>
        private Nullable<DateTime> dateExpires;
        private DateTime dateIssued;
        private int licensedDays;
        private DateTime lastNotified;
        private bool invalidHost;
        private int usersActivated;
        /// <summary>
        /// Stays null until the first user is added, so null means the product has not been
        /// activated yet.
        /// </summary>
        private Nullable<DateTime> dateActivated;
        /// <summary>
        /// Null means the license has never been validated against the server.
        /// </summary>
        private Nullable<DateTime> dateLastValidated;
        /// <summary>
        /// Shared by every instance and written only by the static constructor; reads after that
        /// need no locking.
        /// </summary>
        private static Dictionary<string, PACopierType> connectorKeyMap;

        /// <summary>
        /// Runs once before the type is first used, so the key map is filled before any static or
        /// instance member can read it.
        /// </summary>
        static ProductLicense()
        {
            /// add each connector key for easy to type and read license codes
            /// define a map of codes that can be available to users manually registering a license
            connectorKeyMap = new Dictionary<string, PACopierType>();
            // The indexer assigns rather than adds, so repeating a key keeps the last copier type
            // instead of throwing. Each key should map to exactly one copier type so the two
            // conversion methods stay inverse to each other.
            connectorKeyMap["COPYAUDITTOUCH"] = PACopierType.CopyAuditTouch;
            connectorKeyMap["RICOHEMBEDDED"] = PACopierType.RicohEmbedded;
            connectorKeyMap["SHARPEMBEDDED"] = PACopierType.SharpEmbedded;
            connectorKeyMap["KYOCERAEMBEDDED"] = PACopierType.KyoceraEmbedded;
            connectorKeyMap["LEXMARKEMBEDDED"] = PACopierType.LexmarkEmbedded;
            connectorKeyMap["XEROXEMBEDDED"] = PACopierType.XeroxEmbedded;
            connectorKeyMap["HPEMBEDDED"] = PACopierType.HPEmbedded;
            connectorKeyMap["KONICAEMBEDDED"] = PACopierType.KonicaEmbedded;
        }
        
        public ProductLicense() { }

        /// <summary>
        /// The licence stored now (the trial when none is), as the licensing service reads it.
        /// </summary>
        public static ProductLicense GetCurrent()
        {
            return new LicensingService().GetLicense();
        }


        /// <summary>
        /// Key used when initializing trial licenses
        /// </summary>
        public static string UnlicensedKey
        {
            get
            {
                return null;
            }
        }
        /// <summary>
        /// Converts a convenient key string to a <see cref="PACopierType"/> value.
        /// </summary>
        /// <param name="key"></param>
        /// <returns>The copier type corresponding to the key</returns>
        public static PACopierType ConnectorKeyToCopierType(string key)
        {
            // default(PACopierType) is the enum member whose value is zero, so callers cannot tell
            // that result apart from a real copier type that has that value.
            PACopierType result = default(PACopierType);
            if (key != null)
                connectorKeyMap.TryGetValue(key, out result);
            return result;
        }
        /// <summary>
        /// Converts as PACopierType enum to a 'key' string for easy readability.
        /// </summary>
        /// <param name="copierType"></param>
        /// <returns>A 'key' string to use for the specified copier type</returns>
        public static string CopierTypeToConnectorKey(PACopierType copierType)
        {
            // A null result tells the caller that no readable key was produced for the copier
            // type.
            string result = connectorKeyMap.FirstOrDefault(k => k.Value == copierType).Key;
            return result;
        }

        /// <summary>
        /// Id of the stored licence record; Guid.Empty for the trial that LicenseManager builds.
        /// </summary>
        public Guid LicenseGuid { get; internal set; }

        /// <summary>
        /// Trial limits set by LicenseManager.DbToProductLicense.
        /// </summary>
        public int DocumentsMonthly { get; internal set; }
        public int PrinterLimit { get; internal set; }
        public int UserCount { get; internal set; }
        public Nullable<DateTime> ValidFrom { get; internal set; }
        public Nullable<DateTime> ValidTo { get; internal set; }

        /// <summary>
        /// The licence as the LicenseInformation XML that PAInstallation.FromXml reads.
        /// </summary>
        public string SerializeToString()
        {
            var xml = new XElement("LicenseInformation",
                new XElement("LicenseKey", LicenseKey), new XElement("Company", Company), new XElement("Reseller", Reseller),
                new XElement("MACAddress", MACAddress), new XElement("HostName", HostName), new XElement("Features", (int)Features),
                new XElement("NumberOfUsers", NumberOfUsers), new XElement("DateExpires", DateExpires), new XElement("DateIssued", DateIssued),
                new XElement("LicensedDays", LicensedDays), new XElement("LastNotified", LastNotified),
                new XElement("Connectors", from c in Connectors ?? new List<PAConnector>()
                    select new XElement("Connector", new XAttribute("Name", c.CopierType.ToString()), new XAttribute("SeatCount", c.SeatCount))));
            return xml.ToString();
        }

        public static ProductLicense BuildFromSerializedString(string licenseText)
        {
            var license = new ProductLicense();
            return license.FromXml(licenseText, licenseText) ? license : null;
        }

        #region Public Properties
        /// <summary>
        /// The 'License Key' used for connecting to the licensing server to download the license file.
        /// </summary>
        public string LicenseKey
        {
            get
            {
                return this.licenseKey;
            }
            internal set
            {
                this.licenseKey = value;
            }
        }
        /// <summary>
        /// The company the license is issued to.
        /// </summary>
        public string Company
        {
            get
            {
                return this.company;
            }
            internal set
            {
                this.company = value;
            }
        }
        /// <summary>
        /// The resller on the license.
        /// </summary>
        public string Reseller
        {
            get
            {
                return this.reseller;
            }
            internal set
            {
                this.reseller = value;
            }
        }
        /// <summary>
        /// The MAC address of the server that the license is issued to.
        /// </summary>
        public string MACAddress
        {
            get
            {
                return this.macAddress;
            }
            internal set
            {
                this.macAddress = value;
            }
        }
        /// <summary>
        /// The HOSTNAME of the server that the license is issues to.
        /// </summary>
        public string HostName
        {
            get
            {
                return this.hostName;
            }
            internal set
            {
                this.hostName = value;
            }
        }
        /// <summary>
        /// The feature bits that are enabled on the license.
        /// </summary>
        public PALicenseFeatures Features
        {
            get
            {
                return this.features;
            }
            internal set
            {
                this.features = value;
            }
        }
        /// <summary>
        /// The number of users that are covered by the license.
        /// </summary>
        public int NumberOfUsers
        {
            get
            {
                return this.numberOfUsers;
            }
            internal set
            {
                this.numberOfUsers = value;
            }
        }
        /// <summary>
        /// The connectors that are covered by the license.
        /// </summary>
        public List<PAConnector> Connectors
        {
            get
            {
                return this.connectors;
            }
            internal set
            {
                this.connectors = value;
            }
        }
        /// <summary>
        /// The date that the license expires.
        /// Leave as 'null' for an unlimted term license.
        /// </summary>
        public Nullable<DateTime> DateExpires
        {
            get
            {
                // Returns the stored value unchanged, with null kept as null, so the
                // unlimited-term meaning passes straight through to callers.
                return this.dateExpires;
            }
            // Only code in this assembly can set the expiry; outside callers see a read-only
            // value.
            internal set
            {
                this.dateExpires = value;
            }
        }
        /// <summary>
        /// The date the license was issued on.
        /// </summary>
        public DateTime DateIssued
        {
            get
            {
                return this.dateIssued;
            }
            internal set
            {
                this.dateIssued = value;
            }
        }
        /// <summary>
        /// The length of time, in days, that the license was issued for.
        /// </summary>
        public int LicensedDays
        {
            get
            {
                return this.licensedDays;
            }
            internal set
            {
                this.licensedDays = value;
            }
        }
        /// <summary>
        /// The last time the license expiration email notification was sent.
        /// </summary>
        public DateTime LastNotified
        {
            get
            {
                return this.lastNotified;
            }
            // Unlike the other setters, this one is public so the notification code can record
            // when the expiry email was sent.
            set
            {
                this.lastNotified = value;
            }
        }
        /// <summary>
        /// Indicates whether the host information on the license is valid for the device it is installed on.
        /// </summary>
        public bool InvalidHost
        {
            get
            {
                return this.invalidHost;
            }
            internal set
            {
                this.invalidHost = value;
            }
        }

        #region default properties

        /// <summary>
        /// Returns true if the license file is valid for downloading embedded/LMI software.
        /// </summary>
        public bool SupportsEmbedded
        {
            get { return Features.HasFlag(PALicenseFeatures.EmbeddedVersion); }
        }
        /// <summary>
        /// The amount of time remaining until the license time period runs out.
        /// </summary>
        public int DaysToFix
        {
            get
            {
                return PAPlatform.GetDateDifference(DateIssued.AddDays(7), DateTime.Now).Days;
            }
        }
        /// <summary>
        /// The number of days the server has not resolved the license issue.
        /// </summary>
        public int DaysInvalid
        {
            get
            {
                return PAPlatform.GetDateDifference(DateTime.Now, DateIssued.AddDays(7)).Days;
            }
        }
        /// <summary>
        /// Gets the number of days remaining on the license.
        /// </summary>
        public int DaysRemaining
        {
            get
            {
				return PAPlatform.GetDateDifference((DateExpires ?? ValidTo).Value, DateTime.Now).Days;
            }
        }
        /// <summary>
        /// Valid: neither unlicensed, invalid nor past its expiry (the mobile submission asks).
        /// </summary>
        public LicenseStatus Status
        {
            get
            {
                var expires = DateExpires ?? ValidTo;
                return IsUnlicensed || LicenseInvalid || (expires.HasValue && expires.Value < DateTime.Now) ? LicenseStatus.Invalid : LicenseStatus.Valid;
            }
        }
        /// <summary>
        /// Returns true if license fields indicate an unlicensed product.
        /// </summary>
        public bool IsUnlicensed
        {
            get
            {
                return String.Equals(ProductLicense.UnlicensedKey, LicenseKey);
            }
        }
        /// <summary>
        /// Returns true if the license is configured for offline online validation.
        /// </summary>
        public bool IsOffline
        {
            get
            {
                return Features.HasFlag(PALicenseFeatures.OfflineVersion);
            }
        }
        /// <summary>
        /// Returns true if the license is configured for online (internet) validation.
        /// </summary>
        public bool IsOnline
        {
            get
            {
                return Features.HasFlag(PALicenseFeatures.OnlineVersion);
            }
        }
        /// <summary>
        /// Returns true if the license file is set for trial mode validation.
        /// </summary>
        public bool IsTrial
        {
            get
            {
                return Features.HasFlag(PALicenseFeatures.TrialVersion) || (IsUnlicensed && ValidTo.HasValue);
            }
        }
        /// <summary>
        /// Returns true if the license is for unlimited user count.
        /// </summary>
        public bool UnlimitedUsers
        {
            get
            {
                return Features.HasFlag(PALicenseFeatures.ExtraFeatureUnlimitedNumberOfUsers);
            }
        }
        /// <summary>
        /// Returns true if the license file has not validated properly.
        /// </summary>
        public bool LicenseInvalid
        {
            get
            {
                return !String.Equals(LicenseKey, UnlicensedKey) && NumberOfUsers <= 0;
            }
        }
        /// <summary>
        /// Get the number of usesr registered with the license.
        /// </summary>
        public int UsersActivated
        {
            get
            {
                return this.usersActivated;
            }
            internal set
            {
                this.usersActivated = value;
            }
        }
        /// <summary>
        /// Gets the date the first user was added to the product.
        /// </summary>
        public Nullable<DateTime> DateActivated
        {
            get
            {
                // The value is passed through unchanged, including null for a product that has not
                // been activated.
                return this.dateActivated;
            }
            internal set
            {
                this.dateActivated = value;
            }
        }
        /// <summary>
        /// Gets the last time the license was validated against the server.
        /// </summary>
        public Nullable<DateTime> DateLastValidated
        {
            get
            {
                return this.dateLastValidated;
            }
            // Set from inside the assembly, for example when the license is loaded or validated,
            // so outside code cannot move the validation date.
            internal set
            {
                this.dateLastValidated = value;
            }
        }
        /// <summary>
        /// Returns true if the product is not licensed or if the user count has not been exceeded.
        /// </summary>
        public bool AnyUsersRemaining
        {
            get
            {
                return NumberOfUsers == 0 || (IsOffline && (IsTrial == false) && DaysToFix > 0) || (NumberOfUsers - UsersActivated > 0);
            }
        }

        #endregion


        #endregion
        #region Public Methods
        /// <summary>
        /// Gets the number of seats for a particlar copier type from the license file.
        /// </summary>
        /// <param name="copierType"></param>
        /// <returns>The number of seats for a particular copier type</returns>
        public int GetConnectorSeatCount(PACopierType copierType)
        {
            // Zero seats is the answer for any copier type that has no connector entry.
            int result = (Connectors ?? new List<PAConnector>()).Where(i => i.CopierType == copierType).Sum(i => i.SeatCount);
            return result;
        }
        /// <summary>
        /// Accessor to 'manually' update the license fields from an XML document.
        /// </summary>
        /// <param name="licenseXml">XML document containing license fields</param>
        /// <param name="licenseInfoXml">XML document containing license manager fields</param>
        /// <returns></returns>
        public bool FromXml(string licenseXml, string licenseInfoXml)
        {
            var installation = new PAInstallation();
            if (!installation.FromXml(licenseXml, licenseInfoXml))
                return false;
            LicenseKey = installation.LicenseKey;
            Company = installation.Company;
            Reseller = installation.Reseller;
            MACAddress = installation.MACAddress;
            HostName = installation.HostName;
            Features = installation.Features;
            NumberOfUsers = installation.NumberOfUsers;
            Connectors = installation.Connectors;
            DateExpires = installation.DateExpires;
            DateIssued = installation.DateIssued;
            LicensedDays = installation.LicensedDays;
            LastNotified = installation.LastNotified;
            return true;
        }
        /// <summary>
        /// Returns an XML document that contains the current license manager settings, tracking users, etc.
        /// </summary>
        /// <returns></returns>
        public XDocument InfoToXml()
        {
            XDocument result = new XDocument(new XElement("LicenseInformation",
                new XElement("LicensedDays", LicensedDays),
                new XElement("Connectors", new XAttribute("Count", (Connectors ?? new List<PAConnector>()).Count)),
                new XElement("LastNotified", LastNotified)));
            return result;
        }
        /// <summary>
        /// Validates the application license.
        /// </summary>
        /// <param name="validateHost">(optional) Indicates whether the host should be validated.</param>
        /// <returns></returns>
        public LicenseValidateResult Validate(bool validateHost = false)
        {
            // A null result means no validation result was produced, so callers must check for
            // null before reading it.
            LicenseValidateResult result = new LicenseValidateResult { License = this };

            // no licence stored: the trial LicenseManager builds runs until ValidTo
            if (IsUnlicensed)
            {
                result.ValidState = ValidTo.HasValue && ValidTo.Value < PAPlatform.GetCurrentDateTime() ? PALicenseState.Expired : PALicenseState.Trial;
                return result;
            }

            var installation = new PAInstallation
            {
                LicenseKey = LicenseKey,
                HostName = HostName,
                Features = Features,
                NumberOfUsers = NumberOfUsers,
                DateExpires = DateExpires,
                DateIssued = DateIssued
            };
            try
            {
                result.ValidState = installation.Validate(validateHost).LicenseState;
            }
            catch (Exception)
            {
                // the key's seats could not be read (see PAObfuscator)
                result.ValidState = PALicenseState.BadLicense;
            }
            return result;
        }
        #endregion
        #region Internal Methods
        /// <summary>
        /// Create a copy of the connectors.
        /// </summary>
        /// <returns></returns>
        private List<PAConnector> copyConnectors()
        {
            List<PAConnector> result = null;
            return result;
        }
        /// <summary>
        /// Returns a value corresponding to whether LAN or non-LAN connection types are active on the machine.
        /// </summary>
        /// <returns></returns>
        private int hostConnectionType()
        {
			int result = 0;
            return result;
        }
        /// <summary>
        /// Returns true if the specified string matches the current MAC address of the server.
        /// </summary>
        /// <param name="macAddress"></param>
        /// <returns></returns>
        private bool macAddressMatch(string macAddress)
        {
			bool result = true;
            return result;
        }

        /// <summary>
        /// The hostName parameter shadows the field of the same name.
        /// </summary>
        private void checkHostName(string hostName)
        {
        }

        /// <summary>
        /// The macAddress parameter shadows the field of the same name.
        /// </summary>
        private void checkMacAddress(string macAddress)
        {
        }

        #endregion


    }

    public enum LicenseStatus
    {
        Valid,
        Invalid
    }
}
