/*
 * Converts licence data to and from encrypted bytes. Account licences are serialised
 * ProductLicense text encrypted with License.L24. User licences are "login|email|Unix
 * milliseconds" text encrypted with License.L42, and user info is decrypted with License.L41.
 * DESEncrypt and DESDecrypt use TripleDES in ECB mode, keyed by the MD5 hash of the UTF-8
 * passphrase. DbToProductLicense decrypts a stored licence, or otherwise builds a trial licence
 * from the License trial constants.
 */
using NLog;
using BrareTra.RALNOTEC.Models;
using System;
using System.Diagnostics.Eventing.Reader;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace BrareTra.RALNOTEC.Licensing
{
    internal class LicenseManager
    {
        
        #region LIcense-User Encryption/Decription
        
        public byte[] EncryptLicenseForUser(User user, DateTime dateLicensed)
        {
            // Falls back to the UserId when there is no login name, and to empty text when there
            // is no email. The timestamp is formatted with the invariant culture so every machine
            // writes the same digits.
            string text = (user.LoginName ?? user.UserId.ToString()) + "|" + (user.PrimaryEmailAddress ?? "") + "|" + new DateTimeOffset(dateLicensed).ToUnixTimeMilliseconds().ToString(System.Globalization.CultureInfo.InvariantCulture);
            return Encrypt_UserLicense(text);
        }

        public byte[] EncryptLicenseInfo(ProductLicense license)
        {
            string licenseText = license.SerializeToString();
            return Encrypt_AccountLicense(licenseText);
        }

        public ProductLicense DbToProductLicense(License dbLicense, bool allowNullLicenseInfo = false)
        {
            // A null record or empty contents skips decryption and goes to the null or trial
            // result below.
            if (!string.IsNullOrEmpty(dbLicense?.FileContents))
            {
                // The stored text is treated as ASCII bytes both going into decryption and coming
                // out of it.
                string decodedLicense = Encoding.ASCII.GetString(
                    Decrypt_AccountLicense(Encoding.ASCII.GetBytes(dbLicense.FileContents))
                );

                
                var license = ProductLicense.BuildFromSerializedString(decodedLicense);

                if (license != null)
                {
                    license.LicenseGuid = dbLicense.LicenseId;
                    return license;
                }
            }
            // With allowNullLicenseInfo set, a missing or unreadable licence returns null instead
            // of a trial licence.
            if (allowNullLicenseInfo)
                return null;// return null when only checking the edition on startup

            // no license found: trial mode
            
            ProductLicense license2 = new ProductLicense();
            license2.LicenseGuid = Guid.Empty; //trial has no GUID
            if (dbLicense != null)
                license2.DateActivated = dbLicense.DateCreated;
            license2.DocumentsMonthly = License.TrialDocumentCount;
            license2.PrinterLimit = License.TrialPrinterCount;
            license2.UserCount = License.TrialUserCount;
            // Trial validity starts at the record's creation date, or today in UTC without a
            // record, and ends TrialDays later.
            license2.ValidFrom = dbLicense != null ? dbLicense.DateCreated : DateTime.UtcNow.Date;
            license2.ValidTo = license2.ValidFrom.Value.AddDays(License.TrialDays);

            return license2;
        }


        public void DecodeUserLicense(UserLicense license, out User user, out DateTime dateActivated)
        {
            string userText = GetUserInfo_AsString(license.License, out dateActivated);
            user = new User();
            // The decrypted text must hold at least two '|'-separated fields; the first becomes
            // the display name and the second the email.
            string[] split = userText.Split('|');
            user.DisplayName = split[0];
            user.PrimaryEmailAddress = split[1];
        }
        
        #endregion

        #region License Encryption/Decription

        private byte[] Encrypt_AccountLicense(string licenseText)
        {
            return DESEncrypt(licenseText, License.L24);
        }

        private byte[] Decrypt_AccountLicense(byte[] encrypedLicense)
        {
            return DESDecrypt(encrypedLicense, License.L24);
        }

        private byte[] Encrypt_UserLicense(string licenseText)
        {
            return DESEncrypt(licenseText, License.L42);
        }





        private byte[] DESEncrypt(string Message, string Passphrase)
        {

            byte[] LicenseBytes = Encoding.UTF8.GetBytes(Message);
            byte[] EncryptedBytes = null;
            using (MemoryStream LicenseMemoryStream = new MemoryStream(LicenseBytes))
            {
                byte[] Results = new byte[LicenseMemoryStream.Length];
                Results = LicenseMemoryStream.ToArray();


                MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
                byte[] md5hash = md5.ComputeHash(System.Text.Encoding.UTF8.GetBytes(Passphrase));


                System.Security.Cryptography.TripleDESCryptoServiceProvider tdes = new System.Security.Cryptography.TripleDESCryptoServiceProvider();

                // The 16-byte MD5 hash serves as a two-key TripleDES key, so the same passphrase
                // always yields the same key.
                tdes.Key = md5hash;
                tdes.Mode = CipherMode.ECB;
                ICryptoTransform ict = tdes.CreateEncryptor();
                EncryptedBytes = ict.TransformFinalBlock(Results, 0, Results.Length);
                tdes.Clear();

                return EncryptedBytes;
            }
        }

        /// <summary>
        /// Mirrors DESEncrypt with the same MD5-derived key and ECB mode.
        /// </summary>
        private byte[] DESDecrypt(byte[] Message, string Passphrase)
        {
            byte[] src = Message;
            byte[] values = null;


            MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
            byte[] md5hash = md5.ComputeHash(System.Text.Encoding.UTF8.GetBytes(Passphrase));

            TripleDESCryptoServiceProvider tdes = new TripleDESCryptoServiceProvider();
            tdes.Key = md5hash;
            tdes.Mode = CipherMode.ECB;
            ICryptoTransform ict = tdes.CreateDecryptor();
            values = ict.TransformFinalBlock(src, 0, src.Length);
            tdes.Clear();

            using (MemoryStream msCommentsKeyDecrypt = new MemoryStream(values))
            {
                msCommentsKeyDecrypt.Position = 0;
                // Reading through a StreamReader with byte-order-mark detection drops any BOM
                // before the text is re-encoded as UTF-8.
                using (StreamReader reader = new StreamReader(msCommentsKeyDecrypt, true))
                {
                    reader.BaseStream.Position = 0;
                    string msRead = reader.ReadToEnd();

                    return Encoding.UTF8.GetBytes(msRead);
                }
            }
        }

        private string GetUserInfo_AsString(byte[] encryptedInfo, out DateTime dateActivated)
        {
            string message = Encoding.UTF8.GetString(DESDecrypt(encryptedInfo, License.L41));
            // Tries '|' first and falls back to '!' when that does not give three fields.
            string[] info = (message ?? "").Split('|');

            if (info.Length != 3)
                info = (message ?? "").Split('!');
            // Takes the timestamp from the third field, then from the second, or from the second
            // of two fields. For example, "a|b|5000" gives 5000 ms after the Unix epoch in UTC;
            // anything else gives DateTime.MinValue.
            if (info.Length == 3 && Int64.TryParse(info[2], out long dbTime))
                dateActivated = DateTimeOffset.FromUnixTimeMilliseconds(dbTime).UtcDateTime;
            else if (info.Length == 3 && Int64.TryParse(info[1], out long dbTime2))
                dateActivated = DateTimeOffset.FromUnixTimeMilliseconds(dbTime2).UtcDateTime;
            else if (info.Length == 2 && Int64.TryParse(info[1], out long dbTime3))
                dateActivated = DateTimeOffset.FromUnixTimeMilliseconds(dbTime3).UtcDateTime;
            else
                dateActivated = DateTime.MinValue;

            return message;
        }
        #endregion

    }
}
