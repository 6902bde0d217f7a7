/*
 * Converts license records to and from fixed-layout byte buffers. EncryptLicenseInfo packs a
 * ProductLicense into a 254-byte record of BitConverter numbers and space-padded ASCII text, and
 * DbToProductLicense reads the hex-string form of that record from a License back into a
 * ProductLicense at the same offsets. EncryptLicenseForUser builds a 324-byte buffer whose first
 * 320 bytes hold a NUL-padded email, and DecodeUserLicense splits a hex key of that shape into a
 * User and an activation date. The two hex helpers convert between stored strings and bytes, and
 * LicenseServerResult pairs a result code with an XML document.
 */
using BrareTra.RALNOTEC.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace BrareTra.RALNOTEC.Licensing
    {
    /// <summary>
    /// Holds no state, so every method works only on its arguments. Each writer and reader pair
    /// must agree on the same byte offsets.
    /// </summary>
    class LicenseEncryptDecrypt
        {

        /// <summary>
        /// Returns a new 324-byte buffer, or null when the email has 320 or more characters,
        /// because the email must fit the 320-byte area ahead of the trailing date bytes.
        /// </summary>
        public byte[] EncryptLicenseForUser(User user, DateTime dateLicensed)
            {
            // A new array is zero-filled, so every byte after the email stays NUL.
            // DecodeUserLicense finds the end of the email at the first NUL.
            var licenseInfo = new byte[324];

            //Copy the unencrypted username into Licens Info Byte Array
            if (user.Email.Length < 320)
                {
                var usernameBytes = ASCIIEncoding.ASCII.GetBytes(user.Email);
                Array.Copy(usernameBytes, licenseInfo, usernameBytes.Length);

                byte[] dateLicensedBytes;
                //Copy Date Licensed into License Info Byte Array
                try
                    {
                    // ToFileTimeUtc throws for dates before the file-time epoch. The catch then
                    // falls back to the bytes of the int zero.
                    dateLicensedBytes = BitConverter.GetBytes(dateLicensed.ToFileTimeUtc());
                    }
                catch (Exception)
                    {
                    dateLicensedBytes = BitConverter.GetBytes(0);
                    }
                var dateLicensedByteArray = new byte[324];
                Array.Copy(dateLicensedBytes, dateLicensedByteArray, dateLicensedBytes.Length);
                for (var i = 320; i < 324; i++)
                    {
                    licenseInfo[i] = dateLicensedByteArray[i];
                    }
                return licenseInfo.ToArray();
                }
            return null;
            }


        /// <summary>
        /// When every text field fits its width, this writes Id at 0, company name at 4, product
        /// name at 104, version at 204, device limit at 214, the expiry, upgrade and delivery file
        /// times at 218, 226 and 234, grace days at 242 and the valid-licensed file time at 246.
        /// That makes 254 bytes, and DbToProductLicense reads exactly these offsets.
        /// </summary>
        public byte[] EncryptLicenseInfo(ProductLicense license)
            {
            var licenseInfo = new List<byte>();

            var companyNameBytes = Encoding.ASCII.GetBytes(license.CompanyName);
            var productNameBytes = Encoding.ASCII.GetBytes(license.ProductName);
            var productVersionBytes = Encoding.ASCII.GetBytes(license.ProductVersion);

            // A pad count stays zero when the text already meets or exceeds its width. Longer text
            // is appended whole, which moves every later field past the offsets the reader
            // expects.
            var companyNameLengthRemainder = 0;
            var productNameLengthRemainder = 0;
            var productVersionLengthRemainder = 0;

            if (license.CompanyName.Length < 100)
                {
                // Example: a company name of 30 characters gets 70 spaces, so the product name
                // still starts at byte 104.
                companyNameLengthRemainder = 100 - license.CompanyName.Length;
                }
            if (license.ProductName.Length < 100)
                {
                productNameLengthRemainder = 100 - license.ProductName.Length;
                }
            if (license.ProductVersion.Length < 10)
                {
                productVersionLengthRemainder = 10 - license.ProductVersion.Length;
                }



            licenseInfo.AddRange(BitConverter.GetBytes(license.Id));
            licenseInfo.AddRange(companyNameBytes);  // Sometimes above 100 chars.

            if (companyNameLengthRemainder > 0)
                {
                // Spaces (0x20) are used for padding so the reader can strip them with Trim.
                licenseInfo.AddRange(Enumerable.Repeat((byte)0x20, companyNameLengthRemainder));
                }

            licenseInfo.AddRange(productNameBytes); // Validated to be less than 50 chars.

            if (productNameLengthRemainder > 0)
                {
                licenseInfo.AddRange(Enumerable.Repeat((byte)0x20, productNameLengthRemainder));
                }

            licenseInfo.AddRange(productVersionBytes); // Validated to be less than 10 chars.

            if (productVersionLengthRemainder > 0)
                {
                licenseInfo.AddRange(Enumerable.Repeat((byte)0x20, productVersionLengthRemainder));
                }

            licenseInfo.AddRange(BitConverter.GetBytes(license.DeviceLimit));
            licenseInfo.AddRange(BitConverter.GetBytes(license.ExpiryDate.ToFileTimeUtc()));
            licenseInfo.AddRange(BitConverter.GetBytes(license.DateUpgraded.ToFileTimeUtc()));
            licenseInfo.AddRange(BitConverter.GetBytes(license.DateDelivered.ToFileTimeUtc()));

            // A missing grace period is written as 0, and DbToProductLicense turns 0 back into
            // null.
            if (license.NumGracePeriodDays.HasValue)
                {
                licenseInfo.AddRange(BitConverter.GetBytes(license.NumGracePeriodDays.Value));
                }
            else
                {
                licenseInfo.AddRange(BitConverter.GetBytes(0));
                }

            // ValidDateLicensed must have a value, because Value on an empty nullable throws
            // InvalidOperationException.
            licenseInfo.AddRange(BitConverter.GetBytes(license.ValidDateLicensed.Value.ToFileTimeUtc()));

            return licenseInfo.ToArray();
            }

        /// <summary>
        /// Returns null for a null license, for missing LicenseInfo unless allowNullLicenseInfo is
        /// true, and for any failure while reading fields. When LicenseInfo is missing and allowed,
        /// it returns a ProductLicense with default values.
        /// </summary>
        public ProductLicense DbToProductLicense(License dbLicense, bool allowNullLicenseInfo = false)
            {
            if (dbLicense == null)
                {
                return null;
                }

            if (!allowNullLicenseInfo && dbLicense.LicenseInfo == null)
                {
                return null;
                }

            if (dbLicense.LicenseInfo != null)
                {
                // The hex conversion runs before the try block, so an odd-length or non-hex string
                // throws to the caller instead of returning null.
                var licenseInfoBytes = HexStringToByteArray(dbLicense.LicenseInfo);
                try
                    {
                    var id = BitConverter.ToInt32(licenseInfoBytes, 0);
                    // Each text field is read at its full padded width and trimmed later. Trimming
                    // removes the padding and also any spaces at either end of the text itself.
                    var companyName = Encoding.ASCII.GetString(licenseInfoBytes, 4, 100);
                    var productName = Encoding.ASCII.GetString(licenseInfoBytes, 104, 100);
                    var productVersion = Encoding.ASCII.GetString(licenseInfoBytes, 204, 10);
                    var deviceLimit = BitConverter.ToInt32(licenseInfoBytes, 214);
                    var expiryDate = DateTime.FromFileTimeUtc(BitConverter.ToInt64(licenseInfoBytes, 218));
                    var dateUpgraded = DateTime.FromFileTimeUtc(BitConverter.ToInt64(licenseInfoBytes, 226));
                    var dateDelivered = DateTime.FromFileTimeUtc(BitConverter.ToInt64(licenseInfoBytes, 234));
                    var numGracePeriodDays = BitConverter.ToInt32(licenseInfoBytes, 242);
                    DateTime dateValidLicensed;
                    try
                        {
                        // A 246-byte record has no room for this eight-byte field, so ToInt64
                        // throws and the catch below supplies the date instead.
                        dateValidLicensed = DateTime.FromFileTimeUtc(BitConverter.ToInt64(licenseInfoBytes, 246));
                        }
                    catch (Exception)
                        {
                        // If the database has not been converted from 7, the license info will not have a date valid license field on it so we'll assume the date is the date the license is valid from.
                        dateValidLicensed = dateDelivered;
                        }
                    // Grace days of 0 or less become null, which mirrors the 0 that
                    // EncryptLicenseInfo writes for a missing value.
                    var pl = new ProductLicense()
                        {
                        Id = id,
                        CompanyName = companyName.Trim(),
                        ProductName = productName.Trim(),
                        ProductVersion = productVersion.Trim(),
                        DeviceLimit = deviceLimit,
                        ExpiryDate = expiryDate,
                        DateUpgraded = dateUpgraded,
                        DateDelivered = dateDelivered,
                        NumGracePeriodDays = numGracePeriodDays > 0 ? (int?)numGracePeriodDays : null,
                        ValidDateLicensed = dateValidLicensed
                        };

                    return pl;
                    }
                catch (Exception)
                    {
                    // If anything goes wrong operating on the license info bytes (maybe license is corrupt), return null.
                    return null;
                    }
                }
            else
                {
                return new ProductLicense();
                }
            }

        /// <summary>
        /// The key must decode to at least 324 bytes, or the copy loops throw
        /// IndexOutOfRangeException.
        /// </summary>
        public void DecodeUserLicense(UserLicense license, out User user, out DateTime dateActivated)
            {
            var licenseBytes = HexStringToByteArray(license.Key);
            var usernameBytes = new byte[320];
            var dateBytes = new byte[324];
            var dateBytesAreZero = true;

            for (var i = 0; i < 320; i++)
                {
                usernameBytes[i] = licenseBytes[i];
                }
            // This scan covers all 324 bytes, the email area included, so the flag stays true only
            // for a key that is entirely zero.
            for (var i = 0; i < 324; i++)
                {
                dateBytes[i] = licenseBytes[i];
                if (dateBytes[i] != 0)
                    {
                    dateBytesAreZero = false;
                    }
                }


            // Get the left of the username bytes (trim anything after the first empty character)
            var usernameString = ASCIIEncoding.ASCII.GetString(usernameBytes);
            var usernameStringEmptyChars = string.Empty;
            for (var i = 0; i < usernameString.Length; i++)
                {
                if (usernameString[i] == '\0')
                    {
                    break;
                    }
                usernameStringEmptyChars += usernameString[i];
                }
            var usernameByteCount = usernameStringEmptyChars.Length;

            user = new User()
                {
                Email = ASCIIEncoding.ASCII.GetString(usernameBytes.Take(usernameByteCount).ToArray())
                };
            dateActivated = DateTime.FromFileTimeUtc(BitConverter.ToInt64(dateBytes, 320));

            // Falls back to the license's own DateLicensed only when the decoded date equals the
            // file-time epoch and the whole key is zero.
            if (dateActivated == DateTime.FromFileTimeUtc(0) && dateBytesAreZero)
                {
                dateActivated = license.DateLicensed;
                }
            }



        /// <summary>
        /// Reads two hex digits, upper or lower case, for each output byte, so 0aFF gives 0x0A and
        /// 0xFF. An odd length makes the last Substring call throw, and a non-hex digit makes
        /// Convert.ToByte throw FormatException.
        /// </summary>
        private byte[] HexStringToByteArray(string hex)
            {
            var NumberChars = hex.Length;
            var bytes = new byte[NumberChars / 2];
            for (var i = 0; i < NumberChars; i += 2)
                bytes[i / 2] = Convert.ToByte(hex.Substring(i, 2), 16);
            return bytes;
            }
        /// <summary>
        /// Writes each byte as two lowercase hex digits, so 0x0A becomes 0a. HexStringToByteArray
        /// reads this form back.
        /// </summary>
        private string ByteArrayToString(byte[] ba)
            {
            var hex = new StringBuilder(ba.Length * 2);
            foreach (var b in ba)
                hex.AppendFormat("{0:x2}", b);
            return hex.ToString();
            }

        }



    sealed class LicenseServerResult
        {
        /// <summary>
        /// Success is computed from ResultCode rather than stored, so setting ResultCode is the
        /// only way to change it.
        /// </summary>
        public bool Success => ResultCode == LicenseServerResultCode.Success;

        public LicenseServerResultCode ResultCode { get; set; }

        public System.Xml.Linq.XDocument SoapResult { get; set; }
    }
}
