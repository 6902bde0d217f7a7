/*
 * Holds the details of a product license (key, company, reseller, host binding, features, seat
 * counts, connectors and issue, expiry and activation dates) and maps connector keys to copier
 * types through a fixed static table. The data properties are plain wrappers over private fields,
 * and every setter except LastNotified is internal, so only code in the same assembly can fill
 * them in. The status, day-count and seat properties return fixed values no matter what the fields
 * hold. The XML and validation methods return constants without reading their arguments or
 * changing any field.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Licensing
{
    /// <summary>
    /// Sealed and internal, so only this assembly creates or reads instances; nothing in the class
    /// sets a field except the property setters.
    /// </summary>
    internal sealed class PALicense
    {
        private string licenseKey;
        private string company;
        private string reseller;
        private string macAddress;
        private string hostName;
        private PALicenseFeatures features;
        private int numberOfUsers;
        private List<PAConnector> connectors;
        /// <summary>
        /// Null means no expiry date has been assigned; the field stays null until the internal
        /// setter runs.
        /// </summary>
        private DateTime? dateExpires = null;
        private DateTime dateIssued;
        private int licensedDays;
        private DateTime lastNotified;
        private bool invalidHost;
        private int usersActivated;
        /// <summary>
        /// This field and dateLastValidated below also start as null and stay null until assigned
        /// through their internal setters.
        /// </summary>
        private DateTime? dateActivated = null;
        private DateTime? dateLastValidated = null;

        /// <summary>
        /// Maps connector key to PAcopierType
        /// </summary>
        private static Dictionary<string, PACopierType> copierTypesByConnectorKey = new Dictionary<string, PACopierType>()
        {
            { "000", PACopierType.RicohEmbedded },
            { "010", PACopierType.XeroxEmbedded },
            { "020", PACopierType.SharpEmbedded },
            { "030", PACopierType.HPEmbedded },
            { "040", PACopierType.KyoceraEmbedded },
            { "060", PACopierType.LexmarkEmbedded },
            { "070", PACopierType.KonicaEmbedded },
            { "080", PACopierType.CopyAuditTouch },
        };

        /// <summary>
        /// If key maps to a PACopierType, returns the corresponding copier type. Else returns 0.
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public static PACopierType ConnectorKeyToCopierType(string key)
        {
            // Scans the table entries one by one and compares keys case-insensitively, so "010"
            // gives XeroxEmbedded. A key with no match, such as "050", falls through to
            // FirstOrDefault and yields default(PACopierType), the enum's zero value. A null key
            // never matches, because no stored key equals null.
            return PALicense.copierTypesByConnectorKey.Where(k => k.Key.Equals(key, StringComparison.OrdinalIgnoreCase))
                .Select(k => k.Value).FirstOrDefault();
        }

        /// <summary>
        /// If copierType is valid, returns its corresponding connector key. Else returns null.
        /// </summary>
        /// <param name="copierType"></param>
        /// <returns></returns>
        public static string CopierTypeToConnectorKey(PACopierType copierType)
        {
            // Reverse lookup by value. Each copier type occurs once in the table, so at most one
            // key matches; a type that has no entry gives null.
            return PALicense.copierTypesByConnectorKey.Where(k => k.Value == copierType).Select(k => k.Key).FirstOrDefault();
        }

        /// <summary>
        /// Always null, so it carries no key text for callers to compare against.
        /// </summary>
        public static string UnlicensedKey
        {
            get
            {
                return null;
            }
        }

        public string LicenseKey
        {
            get
            {
                return licenseKey;
            }
            internal set
            {
                licenseKey = value;
            }
        }

        public string Company
        {
            get
            {
                return company;
            }
            internal set
            {
                company = value;
            }
        }

        public string Reseller
        {
            get
            {
                return reseller;
            }
            internal set
            {
                reseller = value;
            }
        }

        public string MACAddress
        {
            get
            {
                return macAddress;
            }
            internal set
            {
                macAddress = value;
            }
        }

        public string HostName
        {
            get
            {
                return hostName;
            }
            internal set
            {
                hostName = value;
            }
        }

        public PALicenseFeatures Features
        {
            get
            {
                return features;
            }
            internal set
            {
                features = value;
            }
        }

        public int NumberOfUsers
        {
            get
            {
                return numberOfUsers;
            }
            internal set
            {
                numberOfUsers = value;
            }
        }

        public List<PAConnector> Connectors
        {
            get
            {
                return connectors;
            }
            internal set
            {
                connectors = value;
            }
        }

        public DateTime? DateExpires
        {
            get
            {
                return dateExpires;
            }
            internal set
            {
                dateExpires = value;
            }
        }

        public DateTime DateIssued
        {
            get
            {
                return dateIssued;
            }
            internal set
            {
                dateIssued = value;
            }
        }

        public int LicensedDays
        {
            get
            {
                return licensedDays;
            }
            internal set
            {
                licensedDays = value;
            }
        }

        /// <summary>
        /// Unlike the other data properties, this setter is public, so code outside the assembly
        /// can record when a notification was last made.
        /// </summary>
        public DateTime LastNotified
        {
            get
            {
                return lastNotified;
            }
            set
            {
                lastNotified = value;
            }
        }

        public bool InvalidHost
        {
            get
            {
                return invalidHost;
            }
            internal set
            {
                invalidHost = value;
            }
        }

        /// <summary>
        /// Returns true for every instance; no field is consulted.
        /// </summary>
        public bool SupportsEmbedded
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// This, DaysInvalid and DaysRemaining all return 0 and ignore dateExpires, dateIssued and
        /// licensedDays.
        /// </summary>
        public int DaysToFix
        {
            get
            {
                return 0;
            }
        }

        public int DaysInvalid
        {
            get
            {
                return 0;
            }
        }

        public int DaysRemaining
        {
            get
            {
                return 0;
            }
        }

        /// <summary>
        /// IsUnlicensed, IsOffline, IsOnline, IsTrial, UnlimitedUsers and LicenseInvalid all return
        /// true together. A caller that branches on one of them cannot use the others to rule it
        /// out.
        /// </summary>
        public bool IsUnlicensed
        {
            get
            {
                return true;
            }
        }

        public bool IsOffline
        {
            get
            {
                return true;
            }
        }

        public bool IsOnline
        {
            get
            {
                return true;
            }
        }

        public bool IsTrial
        {
            get
            {
                return true;
            }
        }

        public bool UnlimitedUsers
        {
            get
            {
                return true;
            }
        }

        public bool LicenseInvalid
        {
            get
            {
                return true;
            }
        }

        public int UsersActivated
        {
            get
            {
                return usersActivated;
            }
            internal set
            {
                usersActivated = value;
            }
        }

        public DateTime? DateActivated
        {
            get
            {
                return dateActivated;
            }
            internal set
            {
                dateActivated = value;
            }
        }

        public DateTime? DateLastValidated
        {
            get
            {
                return dateLastValidated;
            }
            internal set
            {
                dateLastValidated = value;
            }
        }

        /// <summary>
        /// Returns true whatever numberOfUsers and usersActivated hold.
        /// </summary>
        public bool AnyUsersRemaining
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Returns 0 for any copier type; the connectors list is not read.
        /// </summary>
        public int GetConnectorSeatCount(PACopierType copierType)
        {
            return 0;
        }

        /// <summary>
        /// Returns true without parsing either string, so after the call every field still holds
        /// whatever it held before.
        /// </summary>
        public bool FromXml(string licenseXml, string licenseInfoXml)
        {
            return true;
        }

        /// <summary>
        /// Always returns null; a caller that reads the returned document has to check for null
        /// first.
        /// </summary>
        public XDocument InfoToXml()
        {
            return null;
        }

        /// <summary>
        /// Returns null whether or not validateHost is set, so callers get no validation object to
        /// inspect.
        /// </summary>
        public PALicenseValidation Validate(bool validateHost = false)
        {
            return null;
        }

        /// <summary>
        /// Returns null and does not touch the connectors field.
        /// </summary>
        private List<PAConnector> ParseConnectors()
        {
            return null;
        }

        /// <summary>
        /// Returns 0 and does not touch usersActivated.
        /// </summary>
        private int CountActivatedUsers()
        {
            return 0;
        }

        /// <summary>
        /// Returns true without reading xml.
        /// </summary>
        private bool LoadLicenseInfo(string xml)
        {
            return true;
        }

        /// <summary>
        /// Empty body; calling it leaves every field unchanged.
        /// </summary>
        private void LoadLicense(string xml)
        {
        }

        /// <summary>
        /// Empty body, like LoadLicense; the license info fields stay as they were.
        /// </summary>
        private void ApplyLicenseInfo(string xml)
        {
        }
    }
}
