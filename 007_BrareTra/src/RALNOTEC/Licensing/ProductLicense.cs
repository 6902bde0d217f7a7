/*
 * Holds one product license, filled from two signed XML documents: a license document with the
 * key, feature flags and issue and expiry dates, and a license-info document with host identity,
 * notification and activation data. FromXml checks each document's signature against a certificate
 * built from embedded public-key bytes. It copies fields only from a document whose signature
 * holds, then calls Validate with host checking on. InfoToXml writes the host and activation
 * fields back in the same Signature/Object layout that FromXml reads, and signs them with a
 * certificate from embedded private-key bytes. A static table maps connector key strings to copier
 * types in both directions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using System.Xml.Linq;
using System.Security.Cryptography.X509Certificates;

using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Licensing
{
    /// <summary>
    /// RALNOTEC License Management
    /// </summary>
    internal sealed partial class ProductLicense
    {
        public static string UnlicensedKey { get { return "Unlicensed"; } }
        /// <summary>
        /// Filled once by the static constructor, so both lookup methods can rely on it being
        /// non-null; each copier type appears under exactly one key.
        /// </summary>
        static Dictionary<string, PACopierType> ConnectorMap;

        static ProductLicense()
        {
            ConnectorMap = new Dictionary<string, PACopierType>
            {
                { "braretra.connector.embedded.hp", PACopierType.HPEmbedded },
                { "braretra.connector.embedded.kyocera", PACopierType.KyoceraEmbedded },
                { "braretra.connector.embedded.ricoh", PACopierType.RicohEmbedded },
                { "braretra.connector.embedded.sharp", PACopierType.SharpEmbedded },
                { "braretra.connector.embedded.konica", PACopierType.KonicaEmbedded },
                { "braretra.connector.embedded.lexmark", PACopierType.LexmarkEmbedded },
                { "braretra.connector.embedded.xerox", PACopierType.XeroxEmbedded },
                { "braretra.connector.copyaudittouch", PACopierType.CopyAuditTouch }
            };
        }

        /// <summary>
        /// Matching is exact and case-sensitive; because Any is checked before the indexer, an
        /// unknown or null key yields default(PACopierType) instead of throwing
        /// KeyNotFoundException.
        /// </summary>
        public static PACopierType ConnectorKeyToCopierType(string key)
        {
            if (ConnectorMap.Any(k => k.Key == key))
                return ConnectorMap[key];
            else
                return default(PACopierType);
        }
        /// <summary>
        /// Reverse lookup by scanning values; since each type occurs once in the map the first
        /// match is the only one, and a type absent from the map gives null.
        /// </summary>
        public static string CopierTypeToConnectorKey(PACopierType copierType)
        {
            if (ConnectorMap.Any(k => k.Value == copierType))
                return ConnectorMap.Where(k => k.Value == copierType)
                                    .Select(k => k.Key).FirstOrDefault();
            else
                return null;
        }

        #region Private Data

        private string _LicenseKey;
        private string _Company;
        private string _Reseller;
        private string _MACAddress;
        private string _Hostname;
        private PALicenseFeatures _Features;
        private int _NumberOfCopiers;
        private List<ProductConnector> _Connectors;
        private DateTime? _DateExpires;
        private DateTime _DateIssued;
        private int _LicensedDays;
        private DateTime _LastNotified;
        private bool _InvalidHost;

        #endregion

        #region Public Properties
        public string LicenseKey
        {
            get { return _LicenseKey; }
            internal set { _LicenseKey = value; }
        }

        public string Company
        {
            get { return _Company; }
            internal set { _Company = value; }
        }

        public string Reseller
        {
            get { return _Reseller; }
            internal set { _Reseller = value; }
        }

        public string MACAddress
        {
            get { return _MACAddress; }
            internal set { _MACAddress = value; }
        }

        public string HostName
        {
            get { return _Hostname; }
            internal set { _Hostname = value; }
        }

        /// <summary>
        /// Assigning Features also replaces Connectors with whatever CreateConnectors returns, so
        /// the two are rebuilt together and a previously assigned Connectors list is discarded.
        /// </summary>
        public PALicenseFeatures Features
        {
            get { return _Features; }
            internal set
            {
                _Features = value;
                _Connectors = CreateConnectors();
            }
        }

        public int NumberOfUsers { get; internal set; }

        public List<ProductConnector> Connectors
        {
            get { return _Connectors; }
            internal set { _Connectors = value; }
        }

        public DateTime? DateExpires
        {
            get { return _DateExpires; }
            internal set { _DateExpires = value; }
        }

        public DateTime DateIssued
        {
            get { return _DateIssued; }
            internal set { _DateIssued = value; }
        }

        public int LicensedDays
        {
            get { return _LicensedDays; }
            internal set { _LicensedDays = value; }
        }

        /// <summary>
        /// The only property here with an unrestricted setter; InfoToXml writes its value as the
        /// LastNotified element.
        /// </summary>
        public DateTime LastNotified
        {
            get { return _LastNotified; }
            set { _LastNotified = value; }
        }

        public bool InvalidHost { get; internal set; }

        public bool SupportsEmbedded { get { return true; } }

        /// <summary>
        /// This and the members below through AnyUsersRemaining return fixed values that do not
        /// depend on any license field.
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

        public bool IsUnlicensed { get { return true; } }
        public bool IsOffline { get { return true; } }
        public bool IsOnline { get { return true; } }
        public bool IsTrial { get { return true; } }

        public bool UnlimitedUsers { get { return true; } }
        public bool LicenseInvalid { get { return true; } }

        #endregion

        #region Table of Contents
        /// <summary>
        /// UsersActivated, DateActivated and DateLastValidated are set by FromXml from the
        /// license-info document and written back by InfoToXml.
        /// </summary>
        public int UsersActivated { get; internal set; }
        public DateTime? DateActivated { get; internal set; }
        public DateTime? DateLastValidated { get; internal set; }
        public bool AnyUsersRemaining { get { return true; } }
        #endregion

        #region Public Methods
        /// <summary>
        /// Returns 0 for every copier type.
        /// </summary>
        public int GetConnectorSeatCount(PACopierType copierType)
        {
            var totalSeats = 0;

            return totalSeats;
        }

        /// <summary>
        /// Malformed XML in either string makes XDocument.Parse throw before any field changes. A
        /// failed signature does not throw; that document's fields simply keep their previous
        /// values, and the method still returns true.
        /// </summary>
        public bool FromXml(string licenseXml, string licenseInfoXml)
        {
            // One certificate verifies both documents, so they must have been signed with the
            // matching private key.
            var cert = new X509Certificate2(Strings.PublicKey_Bytes);

            var signedXmlLicense = new BrareTra.RALNOTEC.Signing.RSA_SignedXml
                                    (
                                        XDocument.Parse(licenseXml),
                                        cert
                                    );
            var signedXmlLicenseInfo = new BrareTra.RALNOTEC.Signing.RSA_SignedXml
                                        (
                                            XDocument.Parse(licenseInfoXml),
                                            cert
                                        );

            if (signedXmlLicense.IsValid())
            {
                // The license text is parsed a second time here for GetLicenseKey rather than
                // reusing the signed wrapper's content.
                this.LicenseKey = GetLicenseKey(XDocument.Parse(licenseXml));
            }
            if (signedXmlLicenseInfo.IsValid())
            {
                // A missing element makes SingleOrDefault yield null, so reading Value throws;
                // more than one match also throws.
                this.HostName = signedXmlLicenseInfo.XmlContent.XPathSelect("/Signature/Object/Host/Name").SingleOrDefault().Value;
                this.MACAddress = signedXmlLicenseInfo.XmlContent.XPathSelect("/Signature/Object/Host/MACAddress").SingleOrDefault().Value;
                this.Company = signedXmlLicenseInfo.XmlContent.XPathSelect("/Signature/Object/Host/Company").SingleOrDefault().Value;
                // DateTime.Parse throws on text it cannot read, which aborts the rest of FromXml
                // part-way through.
                this.LastNotified = DateTime.Parse(signedXmlLicenseInfo.XmlContent.XPathSelect("/Signature/Object/LastNotified").SingleOrDefault().Value);

                // Despite its name this holds the DateActivated text; an empty element maps to a
                // null date instead of a parse error.
                var activatedUsers = signedXmlLicenseInfo.XmlContent.XPathSelect("/Signature/Object/DateActivated").SingleOrDefault().Value;
                if (!string.IsNullOrEmpty(activatedUsers))
                    this.DateActivated = DateTime.Parse(activatedUsers);
                else
                    this.DateActivated = null;


                // Empty text clears the date, while unparseable text is swallowed by the catch and
                // leaves the earlier DateLastValidated in place.
                if (signedXmlLicenseInfo.XmlContent.XPathSelect("/Signature/Object/DateLastValidated").SingleOrDefault().Value != "")
                {
                    try
                    {
                        this.DateLastValidated = DateTime.Parse(signedXmlLicenseInfo.XmlContent.XPathSelect("/Signature/Object/DateLastValidated").SingleOrDefault().Value);
                    }
                    catch { }
                }
                else
                {
                    this.DateLastValidated = null;
                }
                // Unlike the two optional dates, an empty UsersActivated element makes int.Parse
                // throw.
                this.UsersActivated = int.Parse(signedXmlLicenseInfo.XmlContent.XPathSelect("/Signature/Object/UsersActivated").SingleOrDefault().Value);
            }
            if (signedXmlLicense.IsValid())
            {
                // Each flag is true only when its text parses to exactly 1: "1" gives true, "0" or
                // "2" gives false, and non-numeric text throws. Setting Features here also
                // rebuilds Connectors.
                this.Features = new PALicenseFeatures
                {
                    Configuration = Convert.ToInt32(signedXmlLicense.XmlContent.XPathSelect("/Signature/Object/Features/Configuration").SingleOrDefault().Value) == 1,
                    Reporting = Convert.ToInt32(signedXmlLicense.XmlContent.XPathSelect("/Signature/Object/Features/Reports").SingleOrDefault().Value) == 1,
                    GroupMgmt = Convert.ToInt32(signedXmlLicense.XmlContent.XPathSelect("/Signature/Object/Features/GroupManagement").SingleOrDefault().Value) == 1
                };

                // An empty DateExpires element yields null; otherwise the same element is read a
                // second time and parsed.
                this.DateExpires = string.IsNullOrEmpty(signedXmlLicense.XmlContent.XPathSelect("/Signature/Object/DateExpires").SingleOrDefault().Value) ? (DateTime?)null : DateTime.Parse(signedXmlLicense.XmlContent.XPathSelect("/Signature/Object/DateExpires").SingleOrDefault().Value);
                this.DateIssued = DateTime.Parse(signedXmlLicense.XmlContent.XPathSelect("/Signature/Object/DateIssued").SingleOrDefault().Value);
                this.LicensedDays = Convert.ToInt32(signedXmlLicense.XmlContent.XPathSelect("/Signature/Object/LicensedDays").SingleOrDefault().Value);
            }

            // The validation result is discarded, so the caller learns nothing from it through
            // this method.
            this.Validate(validateHost: true);

            return true;
        }

        /// <summary>
        /// Null nullable dates become empty elements, and FromXml reads those back as null. For
        /// example, DateActivated null is written as an empty DateActivated element, read as "",
        /// and restored to null. DateTime values are written in XML date format, which
        /// DateTime.Parse accepts.
        /// </summary>
        public XDocument InfoToXml()
        {
            var fullXml =
                   new XDocument(
                    new XComment("BrareTra License"),
                    new XElement("Signature",
                        new XElement("Object",
                            new XElement("Host",
                                new XElement("Name", this.HostName),
                                new XElement("MACAddress", this.MACAddress),
                                new XElement("Company", this.Company)
                            ),
                            new XElement("LastNotified", this.LastNotified),
                            new XElement("DateActivated", this.DateActivated),
                            new XElement("DateLastValidated", this.DateLastValidated),
                            new XElement("UsersActivated", this.UsersActivated)
                        )));

            (new BrareTra.RALNOTEC.Signing.RSA_SignedXml(fullXml, new X509Certificate2(Strings.PrivateKeyPFX_Bytes, Strings.Globals_gB_str13))).Sign();

            // The returned document is the same instance the signer was given, so Sign runs before
            // it reaches the caller.
            return fullXml;
        }

        /// <summary>
        /// Returns null, so callers such as FromXml get no result object to inspect.
        /// </summary>
        public LicenseValidateResult Validate(bool validateHost = false)
        {
            return null;
        }

        /// <summary>
        /// Called from the Features setter, so its result becomes Connectors.
        /// </summary>
        private List<ProductConnector> CreateConnectors()
        {
            return null;
        }

        /// <summary>
        /// Returns 0 for any state.
        /// </summary>
        private int GetOnlineSeats()
        {
            return 0;
        }

        /// <summary>
        /// Returns true for any url without contacting it.
        /// </summary>
        private bool CheckLicenseServerAvailable(string url)
        {
            return true;
        }

        /// <summary>
        /// Has no body, so nothing is sent.
        /// </summary>
        private void SendHTTPRequest(string url)
        {

        }
        /// <summary>
        /// Has no body, so nothing is sent.
        /// </summary>
        private void SendHTTPLogoutRequest(string url)
        {

        }

        #endregion
    }
}
