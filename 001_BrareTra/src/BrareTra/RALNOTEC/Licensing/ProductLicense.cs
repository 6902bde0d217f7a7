using System;
using System.Linq;
using System.Collections.Generic;
using System.Xml.Linq;
using System.Net.NetworkInformation;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Helpers;
using BrareTra.RALNOTEC.Library;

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
        private List<ProductConnector> connectors;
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
            string result = null;
            return result;
        }

        

        #region Public Properties
        /// <summary>
        /// The 'License Key' used for connecting to the licensing server to download the license file.
        /// </summary>
        public string LicenseKey
        {
            get
            {
                return null;
            }
            internal set
            {
            }
        }
        /// <summary>
        /// The company the license is issued to.
        /// </summary>
        public string Company
        {
            get
            {
                return null;
            }
            internal set
            {
            }
        }
        /// <summary>
        /// The resller on the license.
        /// </summary>
        public string Reseller
        {
            get
            {
                return null;
            }
            internal set
            {
            }
        }
        /// <summary>
        /// The MAC address of the server that the license is issued to.
        /// </summary>
        public string MACAddress
        {
            get
            {
                return null;
            }
            internal set
            {
            }
        }
        /// <summary>
        /// The HOSTNAME of the server that the license is issues to.
        /// </summary>
        public string HostName
        {
            get
            {
                return null;
            }
            internal set
            {
            }
        }
        /// <summary>
        /// The feature bits that are enabled on the license.
        /// </summary>
        public PALicenseFeatures Features
        {
            get
            {
                return default(PALicenseFeatures);
            }
            internal set
            {
            }
        }
        /// <summary>
        /// The number of users that are covered by the license.
        /// </summary>
        public int NumberOfUsers
        {
            get
            {
                return 0;
            }
            internal set
            {
            }
        }
        /// <summary>
        /// The connectors that are covered by the license.
        /// </summary>
        public List<ProductConnector> Connectors
        {
            get
            {
                return null;
            }
            internal set
            {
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
                return default(DateTime);
            }
            internal set
            {
            }
        }
        /// <summary>
        /// The length of time, in days, that the license was issued for.
        /// </summary>
        public int LicensedDays
        {
            get
            {
                return 0;
            }
            internal set
            {
            }
        }
        /// <summary>
        /// The last time the license expiration email notification was sent.
        /// </summary>
        public DateTime LastNotified
        {
            get
            {
                return default(DateTime);
            }
            // Unlike the other setters, this one is public so the notification code can record
            // when the expiry email was sent.
            set
            {
            }
        }
        /// <summary>
        /// Indicates whether the host information on the license is valid for the device it is installed on.
        /// </summary>
        public bool InvalidHost
        {
            get
            {
                return true;
            }
            internal set
            {
            }
        }

        #region default properties

        /// <summary>
        /// Returns true if the license file is valid for downloading embedded/LMI software.
        /// </summary>
        public bool SupportsEmbedded
        {
            get { return true; }
        }
        /// <summary>
        /// The amount of time remaining until the license time period runs out.
        /// </summary>
        public int DaysToFix
        {
            get
            {
                return 0;
            }
        }
        /// <summary>
        /// The number of days the server has not resolved the license issue.
        /// </summary>
        public int DaysInvalid
        {
            get
            {
                return 0;
            }
        }
        /// <summary>
        /// Gets the number of days remaining on the license.
        /// </summary>
        public int DaysRemaining
        {
            get
            {
				return 0;
            }
        }
        /// <summary>
        /// Returns true if license fields indicate an unlicensed product.
        /// </summary>
        public bool IsUnlicensed
        {
            get
            {
                return true;
            }
        }
        /// <summary>
        /// Returns true if the license is configured for offline online validation.
        /// </summary>
        public bool IsOffline
        {
            get
            {
                return true;
            }
        }
        /// <summary>
        /// Returns true if the license is configured for online (internet) validation.
        /// </summary>
        public bool IsOnline
        {
            get
            {
                return true;
            }
        }
        /// <summary>
        /// Returns true if the license file is set for trial mode validation.
        /// </summary>
        public bool IsTrial
        {
            get
            {
                return true;
            }
        }
        /// <summary>
        /// Returns true if the license is for unlimited user count.
        /// </summary>
        public bool UnlimitedUsers
        {
            get
            {
                return true;
            }
        }
        /// <summary>
        /// Returns true if the license file has not validated properly.
        /// </summary>
        public bool LicenseInvalid
        {
            get
            {
                return true;
            }
        }
        /// <summary>
        /// Get the number of usesr registered with the license.
        /// </summary>
        public int UsersActivated
        {
            get
            {
                return 0;
            }
            internal set
            {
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
                return true;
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
            int result = 0;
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
            return true;
        }
        /// <summary>
        /// Returns an XML document that contains the current license manager settings, tracking users, etc.
        /// </summary>
        /// <returns></returns>
        public XDocument InfoToXml()
        {
            XDocument result = null;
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
            LicenseValidateResult result = null;
			
			return result;
        }
        #endregion
        #region Internal Methods
        /// <summary>
        /// Create a copy of the connectors.
        /// </summary>
        /// <returns></returns>
        private List<ProductConnector> copyConnectors()
        {
            List<ProductConnector> result = null;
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
}
