/*
 * Holds one installation's license data and works out from it whether the license is usable.
 * FromXml fills the fields from two XML strings: the license XML (key, company, features, user
 * count, dates) and the license-information XML (connectors, licensed days, last notification).
 * InfoToXml writes the second shape back out. Validate does not use the stored Connectors list; it
 * rebuilds connectors from the license key. It matches the key's prefix against the connector-key
 * table and gets the seat count through GetEncryptedSeats, DecodeConnectorKey, DecryptSeatCount,
 * DecryptFile and CalcMD5. The computed properties are derived from the Features flags, the user
 * counts and the issue and expiry dates.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Licensing
{
    /// <summary>
    /// PAInstallation contains all of the properties for your installation.  Use the FromXml method to populate the
    /// properties from your license XML.  The Validate method can then be used to validate the license.
    /// </summary>
    internal sealed class PAInstallation
    {
        private string _licenseKey;
        private string _company;
        private string _reseller;
        private string _macAddress;
        private string _hostName;
        private PALicenseFeatures _features;
        /// <summary>
        /// Licensed user count; AnyUsersRemaining and LicenseInvalid treat zero specially, and
        /// negative values also make LicenseInvalid true.
        /// </summary>
        private Int32 _numberOfUsers;
        /// <summary>
        /// Filled from the license-information XML in FromXml, not from the key; Validate rebuilds
        /// its own list from the key instead.
        /// </summary>
        private List<PAConnector> _connectors;
        /// <summary>
        /// Null means the license has no expiry; Validate then skips the term check, and
        /// DaysRemaining must not be read.
        /// </summary>
        private DateTime? _dateExpires;
        private DateTime _dateIssued;
        private Int32 _licensedDays;
        /// <summary>
        /// Round-trips through the LastNotified element of the license-information XML, and is set
        /// to DateTime.MinValue when that XML is empty.
        /// </summary>
        private DateTime _lastNotified;
        private Boolean _invalidHost;
        private Int32 _usersActivated;
        private DateTime? _dateLastActivated;
        private DateTime? _dateLastValidated;

        public static String UnlicensedKey
        {
            get { return String.Empty; }
        }


        /// <summary>
        /// Maps each ten-character connector prefix to a copier type and is used in both
        /// directions. A license key can start with at most one of these distinct ten-character
        /// prefixes, so ReadConnectors() yields at most one connector per key.
        /// </summary>
        private static Dictionary<string, PACopierType> ConnectorKeys = new Dictionary<string, PACopierType>
        {
            {"t9d2b5fc3e", PACopierType.AMS},
            {"542d7edd14", PACopierType.Canon},
            {"250e8da950", PACopierType.Fuji},
            {"0c75dc640c", PACopierType.GestetnerRicoh},
            {"b6ddaff241", PACopierType.HP},
            {"379e7ca4cf", PACopierType.KonicaMinoltaNew},
            {"e8fc3e1a19", PACopierType.KonicaMinolta},
            {"591317460d", PACopierType.KonicaMinoltaOld},
            {"2b8b2df98a", PACopierType.Lanier},
            {"8548ce7dba", PACopierType.Lexmark},
            {"9c36158a56", PACopierType.MinoltaBest},
            {"1166430706", PACopierType.Ricoh},
            {"3b2c3a19cf", PACopierType.SamsungSCX},
            {"fa9a517e97", PACopierType.SamsungXE},
            {"d61e004275", PACopierType.Sharp},
            {"f03acce2d2", PACopierType.Tec},
            {"ebaf0f7c00", PACopierType.Toshiba},
            {"9186ffba1c", PACopierType.Xerox}
        };

        public static PACopierType ConnectorKeyToCopierType(string key)
        {
            // For an unknown key FirstOrDefault returns a default pair, so the result is the
            // enum's zero value rather than an error.
            var cType = ConnectorKeys.FirstOrDefault(k => k.Key == key).Value;
            return cType;
        }

        public static string CopierTypeToConnectorKey(PACopierType copierType)
        {
            // For a copier type missing from the table this returns null, because the default
            // pair's Key is null.
            var cKey = ConnectorKeys.FirstOrDefault(k => k.Value == copierType).Key;
            return cKey;
        }


        public string LicenseKey
        {
            get
            {
                return _licenseKey;
            }
            internal set
            {
                _licenseKey = value;
            }
        }

        public String Company
        {
            get
            {
                return _company;
            }
            internal set
            {
                _company = value;
            }
        }

        public String Reseller
        {
            get
            {
                return _reseller;
            }
            internal set
            {
                _reseller = value;
            }
        }

        public String MACAddress
        {
            get
            {
                return _macAddress;
            }
            internal set
            {
                _macAddress = value;
            }
        }

        public String HostName
        {
            get
            {
                return _hostName;
            }
            internal set
            {
                _hostName = value;
            }
        }

        public PALicenseFeatures Features
        {
            get
            {
                return _features;
            }
            internal set
            {
                _features = value;
            }
        }

        public Int32 NumberOfUsers
        {
            get
            {
                return _numberOfUsers;
            }
            internal set
            {
                _numberOfUsers = value;
            }
        }

        public List<PAConnector> Connectors
        {
            get
            {
                return _connectors;
            }
            internal set
            {
                _connectors = value;
            }
        }

        public DateTime? DateExpires
        {
            get
            {
                return _dateExpires;
            }
            internal set
            {
                _dateExpires = value;
            }
        }

        public DateTime DateIssued
        {
            get
            {
                return _dateIssued;
            }
            internal set
            {
                _dateIssued = value;
            }
        }

        public Int32 LicensedDays
        {
            get
            {
                return _licensedDays;
            }
            internal set
            {
                _licensedDays = value;
            }
        }

        public DateTime LastNotified
        {
            get
            {
                return _lastNotified;
            }
            set
            {
                _lastNotified = value;
            }
        }

        /// <summary>
        /// If the license is licensed for one host ensure the host name provided in LicenseInformation is correct.
        /// </summary>
        public Boolean InvalidHost
        {
            get
            {
                return _invalidHost;
            }
            internal set
            {
                _invalidHost = value;
            }
        }

        public Boolean SupportsEmbedded
        {
            get
            {
                var supported = Features.HasFlag(PALicenseFeatures.EmbeddedVersion);
                return supported;
            }
        }

        public Int32 DaysToFix
        {
            get
            {
                // Grace window of seven days after DateIssued; DaysInvalid passes the same two
                // dates to GetDateDifference in the opposite order.
                var daysRemaining = PAPlatform.GetDateDifference(DateIssued.AddDays(7), DateTime.Now).Days;
                return daysRemaining;
            }
        }

        public Int32 DaysInvalid
        {
            get
            {
                var daysInvalid = PAPlatform.GetDateDifference(DateTime.Now, DateIssued.AddDays(7)).Days;
                return daysInvalid;
            }
        }

        public Int32 DaysRemaining
        {
            get
            {
                // DateExpires.Value throws InvalidOperationException when there is no expiry, so
                // check DateExpires.HasValue first.
                var daysRemaining = PAPlatform.GetDateDifference(DateExpires.Value, DateTime.Now).Days;
                return daysRemaining;
            }
        }

        public Boolean IsUnlicensed
        {
            get
            {
                return String.Equals(PAInstallation.UnlicensedKey, LicenseKey);
            }
        }

        public Boolean IsOffline
        {
            get
            {
                return Features.HasFlag(PALicenseFeatures.OfflineVersion);
            }
        }

        public Boolean IsOnline
        {
            get
            {
                return Features.HasFlag(PALicenseFeatures.OnlineVersion);
            }
        }

        public Boolean IsTrial
        {
            get
            {
                return Features.HasFlag(PALicenseFeatures.TrialVersion);
            }
        }

        public Boolean UnlimitedUsers
        {
            get
            {
                var hasUnlimitedUsers = Features.HasFlag(PALicenseFeatures.ExtraFeatureUnlimitedNumberOfUsers);
                return hasUnlimitedUsers;
            }
        }

        public Boolean LicenseInvalid
        {
            get
            {
                // A license with a real key but zero or negative users is invalid; the unlicensed
                // key itself is never reported as invalid here.
                var isInvalid = !String.Equals(LicenseKey, UnlicensedKey) && NumberOfUsers <= 0;
                return isInvalid;
            }
        }

        public Int32 UsersActivated
        {
            get
            {
                return _usersActivated;
            }
            internal set
            {
                _usersActivated = value;
            }
        }

        public DateTime? DateActivated
        {
            get
            {
                return _dateLastActivated;
            }
            internal set
            {
                _dateLastActivated = value;
            }
        }

        public DateTime? DateLastValidated
        {
            get
            {
                return _dateLastValidated;
            }
            internal set
            {
                _dateLastValidated = value;
            }
        }

        public bool AnyUsersRemaining
        {
            get
            {
                // Any one condition is enough. Zero users counts as unrestricted. An offline
                // non-trial license passes while DaysToFix is positive. Otherwise seats must
                // remain, for example 5 licensed with 4 activated gives 1 > 0 and returns true,
                // while 5 with 5 falls through to false.
                return NumberOfUsers == 0 || (IsOffline && (IsTrial == false) && DaysToFix > 0) || (NumberOfUsers - UsersActivated > 0);
            }
        }

        public Int32 GetConnectorSeatCount(PACopierType copierType)
        {
            var connectors = Connectors;

            // DefaultIfEmpty(0) makes a type with no connectors sum to 0; several entries of the
            // same type are added together. Connectors must be set, for example by FromXml, before
            // this is called.
            var count = connectors.Where(i => i.CopierType == copierType).Select(i => i.SeatCount).DefaultIfEmpty(0).Sum();

            return count;
        }

        public bool FromXml(string licenseXml, string licenseInfoXml)
        {
            try
            {
                // Each ReadXml call parses licenseXml again and reads a child of the
                // LicenseInformation root; a missing element throws NullReferenceException, which
                // propagates to the caller.
                LicenseKey = PAInstallation.ReadXmlString(licenseXml, "LicenseKey");
                Company = PAInstallation.ReadXmlString(licenseXml, "Company");
                Reseller = PAInstallation.ReadXmlString(licenseXml, "Reseller");
                MACAddress = PAInstallation.ReadXmlString(licenseXml, "MACAddress");
                HostName = PAInstallation.ReadXmlString(licenseXml, "HostName");
                Features = (PALicenseFeatures)PAInstallation.ReadXmlInt32(licenseXml, "Features");
                NumberOfUsers = PAInstallation.ReadXmlInt32(licenseXml, "NumberOfUsers");
                // An empty DateExpires element becomes null, meaning no expiry, whereas an
                // unparseable DateIssued silently becomes the current time.
                DateExpires = PAInstallation.ReadXmlDateNullable(licenseXml, "DateExpires");
                DateIssued = PAInstallation.ReadXmlDate(licenseXml, "DateIssued");

                // ReadConnectors calls StartsWith on licenseInfoXml before
                // UpdateWithLicenseInfoXml runs, so licenseInfoXml must not be null here.
                Connectors = ReadConnectors(licenseInfoXml);

                UpdateWithLicenseInfoXml(licenseInfoXml);

                return true;
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        public XDocument InfoToXml()
        {
            // Produces the same LicenseInformation shape that UpdateWithLicenseInfoXml and
            // ReadConnectors(string) read back: LicensedDays, a Connectors list of Name/SeatCount
            // attributes with a Count, and LastNotified.
            var licenseInfoXml = new XDocument(
            new XElement("LicenseInformation",
                new XElement("LicensedDays", LicensedDays),
                new XElement("Connectors", new XAttribute("Count", Connectors.Count), from c in Connectors select new XElement("Connector",
                    new XAttribute("Name", c.CopierType.ToString()),
                    new XAttribute("SeatCount", c.SeatCount))
                    ),
                new XElement("LastNotified", LastNotified)
                )
            );

            return licenseInfoXml;
        }

        /// <summary>
        /// Validates the license.
        /// </summary>
        public PALicenseValidation Validate(bool validateHost = false)
        {
            try
            {
                var validation = new PALicenseValidation();

                // Checked first, so a blank or unlicensed key returns Unlicensed without
                // decrypting anything.
                if (string.IsNullOrWhiteSpace(LicenseKey) || PAInstallation.UnlicensedKey == LicenseKey.ToLower())
                {
                    validation.LicenseState = PALicenseState.Unlicensed;
                    validation.ErrorType = PALicenseValidationError.Unlicensed;
                    return validation;
                }

                // Connectors come from decrypting the key, not from the Connectors property, so a
                // key whose prefix matches no table entry or whose seat count decrypts to zero is
                // Invalid/NoConnectors.
                var connectors = ReadConnectors();
                if (connectors == null || connectors.Count == 0)
                {
                    validation.LicenseState = PALicenseState.Invalid;
                    validation.ErrorType = PALicenseValidationError.NoConnectors;
                    return validation;
                }

                // The host check runs only on request and ignores case, so "SERVER1" matches
                // "server1".
                if (validateHost && string.Compare(Environment.MachineName, HostName, true) != 0)
                {
                    validation.LicenseState = PALicenseState.Invalid;
                    validation.ErrorType = PALicenseValidationError.InvalidHost;
                    return validation;
                }

                // Any license with an expiry date is reported as LimitedTerm, downgraded to
                // Expired once the expiry is in the past by the time PAPlatform.GetCurrentDateTime
                // returns.
                if (DateExpires.HasValue)
                {
                    validation.LicenseState = PALicenseState.LimitedTerm;
                    var daysRemaining = DateExpires.Value.Subtract(PAPlatform.GetCurrentDateTime());

                    if (daysRemaining.TotalDays < 0)
                    {
                        validation.LicenseState = PALicenseState.Expired;
                        validation.ErrorType = PALicenseValidationError.Expired;
                    }

                   return validation;
                }

                return validation;
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        #region Static Methods

        /// <summary>
        /// Gets the connectors licensed by the license key.
        /// </summary>
        private List<PAConnector> ReadConnectors()
        {
            // An empty list, never null, is returned for a null key, which Validate then reports
            // as NoConnectors.
            var connectors = new List<PAConnector>();

            if (null == LicenseKey)
            {
                return connectors;
            }

            var keys = ConnectorKeys.Keys.ToList();

            foreach (var copierKey in keys)
            {
                // Tries every table entry; ReadConnectorSeats returns 0 for all entries whose
                // prefix the key does not start with, so only the matching type can add a
                // connector.
                var seats = ReadConnectorSeats(LicenseKey, ConnectorKeys[copierKey]);

                if (seats > 0)
                {
                    var copierType = ConnectorKeys[copierKey];
                    var connector = new PAConnector(copierType, seats);
                    connectors.Add(connector);
                }
            }

            return connectors;
        }

        /// <summary>
        /// Reads the Xml from the License.
        /// </summary>
        private static string ReadXmlString(string xml, string element)
        {
            var document = XDocument.Parse(xml);
            var licenseElement = document.Element("LicenseInformation").Element(element);
            var value = licenseElement.Value;

            return value;
        }

        private static Int32 ReadXmlInt32(string xml, string element)
        {
            var val = ReadXmlString(xml, element);
            var value = Convert.ToInt32(val);

            return value;
        }

        private static DateTime ReadXmlDate(string xml, string element)
        {
            var v = ReadXmlString(xml, element);
            DateTime value;

            // An unparseable date falls back to the current local time instead of throwing.
            if (DateTime.TryParse(v, out value) == false)
            {
                value = DateTime.Now;
            }

            return value;
        }

        private static DateTime? ReadXmlDateNullable(string xml, string element)
        {
            var v = ReadXmlString(xml, element);

            if (string.IsNullOrEmpty(v))
            {
                return null;
            }

            // A non-empty value that is not a valid date throws FormatException here.
            var value = DateTime.Parse(v);

            return value;
        }

        private List<PAConnector> ReadConnectors(string xml)
        {
            try
            {
                XDocument licenseInfoDoc;
                // Text that begins with an XML declaration is parsed as content; anything else is
                // handed to XDocument.Load as a file path or URI.
                if (xml.StartsWith("<?xml version="))
                {
                    licenseInfoDoc = XDocument.Parse(xml);
                }
                else
                {
                    licenseInfoDoc = XDocument.Load(xml);
                }

                // Name must match a PACopierType member exactly or Enum.Parse throws; a missing
                // SeatCount attribute makes the int cast throw.
                var connectors = from c in licenseInfoDoc.Descendants("Connector") select new PAConnector { CopierType = (PACopierType)Enum.Parse(typeof(PACopierType), c.Attribute("Name").Value), SeatCount = (int)c.Attribute("SeatCount") };

                return connectors != null ? connectors.ToList() : null;
            }
            catch (Exception ex)
            {
                throw;
            }
        }
        #endregion

        private void UpdateWithLicenseInfoXml(String licenseInfoXml)
        {
            try
            {
                // An empty or null document resets LicensedDays to 0 and LastNotified to
                // DateTime.MinValue instead of failing.
                if (string.IsNullOrEmpty(licenseInfoXml))
                {
                    this.LastNotified = DateTime.MinValue;
                    this.LicensedDays = 0;
                }
                else
                {
                    var licenseInfoDoc = XDocument.Parse(licenseInfoXml);
                    this.LicensedDays = Convert.ToInt32(licenseInfoDoc.Element("LicenseInformation").Element("LicensedDays").Value);
                    // Convert.ToDateTime parses with the current culture, so the stored text must
                    // be readable in that culture.
                    this.LastNotified = Convert.ToDateTime(licenseInfoDoc.Element("LicenseInformation").Element("LastNotified").Value);
                }
            }
            catch (System.IO.IOException ex)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw;
            }

        }

        private Int32 ReadConnectorSeats(string key, PACopierType copierType)
        {
            if (String.IsNullOrEmpty(key))
            {
                return 0;
            }

            // Only proceeds when the key begins with this copier type's ten-character connector
            // prefix; any other position, or no match, yields 0 seats.
            if (key.IndexOf(PAInstallation.CopierTypeToConnectorKey(copierType)) == 0)
            {
                try
                {
                    // The encrypted part comes from the key together with the copier type, and the
                    // passphrase is derived from the connector prefix; either step can return an
                    // all-zero sentinel, which DecryptSeatCount turns into 0.
                    var seats = DecryptSeatCount(GetEncryptedSeats(key, copierType), DecodeConnectorKey(CopierTypeToConnectorKey(copierType)));

                    return seats;
                }
                catch (Exception ex)
                {
                    throw;
                }
            }

            return 0;
        }

        private static bool IsValidKey(string text)
        {
            // Only 16- or 24-character keys pass; any other length is rejected before the key is
            // split.
            if (text.Length != 16 && text.Length != 24)
            {
                return false;
            }

            var items = new List<string>();
            // Splits the key into four-character groups, for example six groups for a 24-character
            // key, then drops the first two.
            for (var i = 0; i < text.Length; i += 4)
            {
                var itm = text.Substring(i, 4);
                items.Add(itm);
            }
            items.RemoveRange(0, 2);

            var count = 0;
            foreach (var item in items)
            {
                if (item == "0000")
                {
                    count++;
                }
            }
            // Among the remaining groups, "0000" must occur either not at all or exactly twice.
            // For a 24-character key with four remaining groups, one "0000" group fails and two
            // pass.
            return count == 0 || count == 2;
        }

        private static String GetEncryptedSeats(String key, PACopierType copierType)
        {
            if (!IsValidKey(key))
            {
                // A key that fails the format check yields the all-zero string that
                // DecryptSeatCount treats as zero seats.
                return "0000000000000000";
            }

            string str;
            if (key.Length == 16)
            {
                // A 16-character key gives ten characters starting at index 2, followed by the
                // four-digit code for the copier type. A 24-character key gives the fourteen
                // characters starting at index 2 and ignores its last eight. Both paths therefore
                // produce fourteen characters.
                str = key.Substring(2, 10) + GetCopierTypeCode(copierType);
            }
            else
            {
                str = key.Substring(2, 14);
            }

            // str is passed by reference, so the value returned is whatever the call leaves in it.
            PAObfuscator.A(ref str);

            return str;
        }


        private static string GetCopierTypeCode(PACopierType copierType)
        {
            // Four-digit code appended to 16-character keys in GetEncryptedSeats; an unmapped type
            // gets "0000".
            string str;
            switch (copierType)
            {
                case PACopierType.AMS:
                    str = "6428";
                    break;
                case PACopierType.Canon:
                    str = "2907";
                    break;
                case PACopierType.Fuji:
                    str = "7328";
                    break;
                case PACopierType.GestetnerRicoh:
                    str = "4914";
                    break;
                case PACopierType.HP:
                    str = "1638";
                    break;
                case PACopierType.KonicaMinoltaNew:
                    str = "5032";
                    break;
                case PACopierType.KonicaMinolta:
                    str = "5424";
                    break;
                case PACopierType.KonicaMinoltaOld:
                    str = "4735";
                    break;
                case PACopierType.Lanier:
                    str = "8154";
                    break;
                case PACopierType.Lexmark:
                    str = "0815";
                    break;
                case PACopierType.MinoltaBest:
                    str = "1728";
                    break;
                case PACopierType.Ricoh:
                    str = "4421";
                    break;
                case PACopierType.SamsungSCX:
                    str = "5056";
                    break;
                case PACopierType.SamsungXE:
                    str = "6789";
                    break;
                case PACopierType.Sharp:
                    str = "2371";
                    break;
                case PACopierType.Tec:
                    str = "5236";
                    break;
                case PACopierType.Toshiba:
                    str = "3273";
                    break;
                case PACopierType.Xerox:
                    str = "9010";
                    break;
                default:
                    str = "0000";
                    break;
            }
            return str;
        }

        private static string DecodeConnectorKey(string connectorKey)
        {
            // The prefix must be ten characters whose last two parse to 0x34; otherwise the "0000"
            // sentinel makes DecryptSeatCount return 0.
            if (connectorKey.Length != 10 || Convert.ToInt32(connectorKey.Substring(8, 2)) != 0x34)
            {
                return "0000";
            }

            // The first five characters are the symbol and the two characters at index 6 are the
            // shift; the character at index 5 is not used.
            var symbol = connectorKey.Substring(0, 5);
            var number = Convert.ToInt32(connectorKey.Substring(6, 2));
            var str = string.Empty;
            for (var i = 0; i < 4; i++)
            {
                int digit;
                var ch = symbol[i];
                if (char.IsLower(ch))
                {
                    digit = Convert.ToInt32(string.Concat(ch));
                }
                else if (char.IsUpper(ch))
                {
                    // Upper-case letters map from 10 upward, so 'A' gives 10 and 'C' gives 12.
                    digit = (10 + ch) - 0x41;
                }
                else
                {
                    digit = Convert.ToInt32(ch.ToString());
                }
                // Each digit is shifted down by the number modulo 16 and written as one hex digit.
                // For example, digit 3 with number 5 gives (16 + 3 - 5) % 16 = 14, which is "E",
                // and digit 12 with number 2 gives "A".
                str = str + ((16 + (digit - number)) % 0x10).ToString("X");
            }
            // The fifth symbol character picks the leading digit: '1' gives '0' and anything else
            // gives '1', making a five-character passphrase.
            if (symbol[4] == '1')
            {
                return ('0' + str);
            }

            return ('1' + str);
        }

        private static Int32 DecryptSeatCount(string encrypted, string passphrase)
        {
            try
            {
                // All-zero sentinel from GetEncryptedSeats for a key in the wrong format.
                if (encrypted == "0000000000000000")
                {
                    return 0;
                }

                // Sentinel from DecodeConnectorKey for a malformed connector prefix.
                if (passphrase == "0000")
                {
                    return 0;
                }

                var length = encrypted.Length;

                var items = new List<byte>();
                var i = 0;
                // Reads two hex characters per byte, so "0A1F" gives bytes 10 and 31. An odd
                // length makes the final Substring throw.
                while (i < length)
                {
                    var itm = Convert.ToByte(encrypted.Substring(i, 2), 0x10);
                    items.Add(itm);
                    i += 2;
                }

                var rotated = new List<byte>();
                // Rotates the bytes left by 122 ('z') modulo their count. With 7 bytes the offset
                // is 3, giving the order 3,4,5,6,0,1,2; with 8 bytes the offset is 2.
                var offset = Convert.ToInt32('z') % items.Count;
                var index = 0;
                while (index < items.Count)
                {
                    rotated.Add(items[(offset + index) % items.Count]);

                    index++;
                }

                var encoding = Encoding.GetEncoding("iso-8859-1");
                // ISO-8859-1 maps each decrypted byte to one character, and the text must then
                // parse as a decimal integer or Convert.ToInt32 throws FormatException.
                var seatText = encoding.GetString(DecryptFile(rotated.ToArray(), Encoding.UTF8.GetBytes(passphrase)));

                return Convert.ToInt32(seatText);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        private static byte[] DecryptFile(byte[] encryptedData, byte[] password)
        {
            byte[] decrypted;

            // The MD5 digest is always 16 bytes, which matches the 128-bit key size set below.
            var key = CalcMD5(password);

            try
            {
                using (var objAes = new RijndaelManaged())
                {
                    // ECB uses no IV, so only the key and the data decide the output; zero padding
                    // means no padding bytes are checked when decrypting.
                    objAes.Mode = CipherMode.ECB;
                    objAes.KeySize = 128;
                    objAes.Key = key;
                    objAes.Padding = PaddingMode.Zeros;

                    var objCryptoTransform = objAes.CreateDecryptor();

                    decrypted = objCryptoTransform.TransformFinalBlock(encryptedData, 0, encryptedData.Length);
                }
            }
            catch (Exception error)
            {
                throw;
            }

            return decrypted;
        }

        private static byte[] CalcMD5(byte[] aPassword)
        {
            byte[] retVal = null;

            try
            {
                // The password bytes are hashed in one call; the result becomes the AES key in
                // DecryptFile.
                var hashBuilder = MD5.Create();

                retVal = hashBuilder.ComputeHash(aPassword);
            }
            catch (Exception exp)
            {
                throw;
            }

            return retVal;
        }

    }
}
