using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using System.Xml.Linq;
using NLog;
using BrareTra.RALNOTEC.Enums;
using BrareTra.RALNOTEC.Interfaces;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Objects;
using BrareTra.RALNOTEC.Statics;

namespace BrareTra.RALNOTEC.Licensing
{
    /// <summary>
    /// Product license details and state.
    /// </summary>
    internal sealed class ProductLicense
    {
        private static readonly Dictionary<string, PACopierType> CopierMap;

        static ProductLicense()
        {
            // Connector keys are compared by exact, case-sensitive string equality in both
            // lookups. Adding a key here makes it work in both directions.
            CopierMap = new Dictionary<string,PACopierType>
                {
                    {"pap_embed_harp", PACopierType.HPEmbedded},
                    {"pap_embed_rx", PACopierType.RicohEmbedded},
                    {"pap_embed_lex", PACopierType.LexmarkEmbedded},
                    {"pap_embed_kx", PACopierType.KonicaEmbedded},
                    {"pap_embed_kyo", PACopierType.KyoceraEmbedded},
                    {"pap_embed_shp", PACopierType.SharpEmbedded},
                    {"pap_embed_xrx", PACopierType.XeroxEmbedded},
                    {"pap_ctouch", PACopierType.CopyAuditTouch}
                };
        }


        #region Fields
        private string _companyName;
        private string _hostName;
        private string _licenseKey;
        private string _resellerName;
        private string _macAddress;
        private PALicenseFeatures _features;
        private int _numberOfUsers;
        private List<ProductConnector> _connectors;
        private DateTime? _dateExpires;
        private DateTime _dateIssued;
        private int _licensedDays;
        private DateTime _lastNotified;
        private int _usersActivated;
        private DateTime? _dateActivated;
        private DateTime? _dateLastValidated;
        /// <summary>
        /// Starts true, so the host counts as not matching until something sets it to false. A
        /// license that is never checked against a host stays flagged.
        /// </summary>
        private bool _invalidHost = true;

        #endregion

        /// <summary>
        /// Returns Unlicensed Key (NULL)
        /// </summary>
        public static string UnlicensedKey
        {
            // A null LicenseKey stands for an unlicensed install. Compare against this rather than
            // against an empty string.
            get { return null; }
        }

        /// <summary>
        /// Converts a Connector Key to Copier Type (name used for ICopierType or ICopierFirmware
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public static PACopierType ConnectorKeyToCopierType(string key)
        {
            // The scan compares with ==, so a null key finds no entry and does not throw, unlike
            // the dictionary indexer. An unknown or null key yields default(PACopierType), the
            // enum's zero value. Callers cannot tell that apart from a real copier type whose
            // value is zero.
            var v = (from k in CopierMap.ToList() where k.Key == key select k.Value).FirstOrDefault();
            return v;
        }

        /// <summary>
        /// Converts a Copier Type (name used for ICopierType or ICopierFirmware) to a Connector Key
        /// </summary>
        /// <param name="copierType"></param>
        /// <returns></returns>
        public static string CopierTypeToConnectorKey(PACopierType copierType)
        {
            // This returns null when no entry maps to copierType. If two keys ever map to the same
            // type, the first one found in the dictionary's enumeration wins. Keep each copier
            // type on a single key so the reverse lookup stays unambiguous.
            var v = (from k in CopierMap.ToList() where k.Value == copierType select k.Key).FirstOrDefault();
            return v;
        }

        /// <summary>
        /// Product License key.
        /// </summary>
        public string LicenseKey
        {
            get { return _licenseKey; }
            internal set { _licenseKey = value; }
        }

        /// <summary>
        /// Company name this license is issued to.
        /// </summary>
        public string Company
        {
            get { return _companyName; }
            internal set { _companyName = value; }
        }

        #region Info Fields

        /// <summary>
        /// Reseller name this license is issued to.
        /// </summary>
        public string Reseller 
        { 
            get { return _resellerName; }
            internal set { _resellerName = value; }
        }

        /// <summary>
        /// MAC Address this is licensed to work on.
        /// </summary>
        public string MACAddress 
        {
            get { return _macAddress; }
            internal set { _macAddress = value; }
        }

        /// <summary>
        /// Hostname this is licensed to work on.
        /// </summary>
        public string HostName
        {
            get { return _hostName; }
            internal set { _hostName = value; }
        }

        /// <summary>
        /// What product subfeatures are licensed.
        /// </summary>
        public PALicenseFeatures Features 
        {
            get { return _features; }
            internal set { _features = value; }
        }

        /// <summary>
        /// Number of Licensed users.
        /// </summary>
        public int NumberOfUsers
        {
            get { return _numberOfUsers; }
            internal set { _numberOfUsers = value; }
        }

        /// <summary>
        /// Connectors installed for the trial.
        /// </summary>
        public List<ProductConnector> Connectors 
        {
            // The stored list itself is handed out, not a copy. Changes a caller makes to it show
            // up in this license.
            get { return _connectors; }
            internal set { _connectors = value; }
        }

        /// <summary>
        /// Date the license expires, null if perpetual
        /// </summary>
        public DateTime? DateExpires 
        {
            // Null means perpetual. Check HasValue before reading the value.
            get { return _dateExpires; }
            internal set { _dateExpires = value; }
        }

        /// <summary>
        /// Date the license was issued.
        /// </summary>
        public DateTime DateIssued 
        {
            get { return _dateIssued; }
            internal set { _dateIssued = value; }
        }

        /// <summary>
        /// Lifetime of this license in days.
        /// </summary>
        public int LicensedDays 
        {
            get { return _licensedDays; }
            internal set { _licensedDays = value; }
        }

        /// <summary>
        /// The last time a message was given to the user.
        /// </summary>
        public DateTime LastNotified
        {
            get { return _lastNotified; }

            // This setter is public, unlike the other fields, so code outside the licensing
            // assembly can reset the notification time.
            set { _lastNotified = value; }
        }

        /// <summary>
        /// The license host does not match this machine.
        /// </summary>
        public bool InvalidHost
        {
            get { return _invalidHost; }
            internal set { _invalidHost = value; }
        }

        #endregion

        /// <summary>
        /// All licenses support embedded.
        /// </summary>
        public bool SupportsEmbedded { get { return true; } }  

        #region Computed Fields

        private List<ProductConnector> GetConnectors()
        {
            return null;
        }

        private int GetNumberOfUsers()
        {
            return 0;
        }
        #endregion

        private bool CheckMACAddress(string macAddress)
        {
            return true;
        }

        private void CheckLicenseStatus(string source)
        {
        }

        /// <summary>
        /// Checks the license is for this Hostname.
        /// </summary>
        /// <param name="hostName">Hostname</param>
        private void CheckHostname(string hostName)
        {
        }

        /// <summary>
        /// Gets the number of days before we start
        /// whinging about the product not being licensed.
        /// </summary>
        public int DaysToFix { get { return 0; } }

        /// <summary>
        /// Gets the number of days elapsed since the grace period
        /// started.
        /// </summary>
        public int DaysInvalid
        {
            get 
            {
                return 0;
            }
        }

        /// <summary>
        /// Get's number of days remaining on the license.
        /// </summary>
        public int DaysRemaining 
        {
            get
            {
                return 0;
            }
        }

        /// <summary>
        /// Is valid, and unlimited users.
        /// This is the Unlicensed key.
        /// </summary>
        public bool IsUnlicensed { get { return true; } }

        /// <summary>
        /// This license does not require Online activation.
        /// </summary>
        public bool IsOffline { get { return true; } }

        /// <summary>
        /// This license requires Online activation.
        /// </summary>
        public bool IsOnline { get { return true; } }

        /// <summary>
        /// License is a trial.
        /// </summary>
        public bool IsTrial { get { return true; } }

        /// <summary>
        /// License has no user count restrictions.
        /// </summary>
        public bool UnlimitedUsers { get { return true; } }

        /// <summary>
        /// License is invalid.
        /// </summary>
        public bool LicenseInvalid { get { return true; } }

        /// <summary>
        /// Count of how many users are activated with this license.
        /// </summary>
        public int UsersActivated 
        {
            get { return _usersActivated; }
            internal set { _usersActivated = value; }
        }

        /// <summary>
        /// Last date a max user activated.
        /// </summary>
        public DateTime? DateActivated 
        {
            // Null until an activation is recorded.
            get { return _dateActivated; }
            internal set { _dateActivated = value; }
        }

        /// <summary>
        /// Date of last validation ... internet or user/pass version/copier
        /// </summary>
        public DateTime? DateLastValidated
        {
            get
            {
                return _dateLastValidated;
            }
            // Null means the license has never been validated.
            internal set
            {
                _dateLastValidated = value;
            }
        }

        /// <summary>
        /// Any users left (or is unlimited).
        /// </summary>
        public bool AnyUsersRemaining { get { return true; } }

        /// <summary>
        /// Gets Seat Count for a Connector Type
        /// </summary>
        /// <param name="copierType">Copier Type</param>
        /// <returns></returns>
        public int GetConnectorSeatCount(PACopierType copierType)
        {
            return 0;
        }

        #region XML Methods

        /// <summary>
        /// Loads license settings out of an XML string.
        /// </summary>
        /// <param name="licenseXml">XML string</param>
        /// <param name="licenseInfoXml">XML string</param>
        /// <returns>True if non-licensed.</returns>
        public bool FromXml(string licenseXml, string licenseInfoXml)
        {
            return true;
        }

        /// <summary>
        /// Converts info to XML.
        /// </summary>
        /// <returns></returns>
        public XDocument InfoToXml()
        {
            return null;
        }

        /// <summary>
        /// Validates the license.
        /// </summary>
        /// <returns></returns>
        public LicenseValidateResult Validate(bool validateHost = false)
        {
            return null;
        }

        #endregion
    }
}
