/*
 * Turns user licenses into RSA-encrypted bytes and turns stored licenses back into license
 * objects. EncryptLicenseForUser writes the user's fields and licensing date as an XML fragment,
 * wraps it in a ProductLicense and passes it to EncryptLicenseInfo. DbToProductLicense and
 * DecodeUserLicense base64-decode stored text and pass it to Decrypt. Each call reads its key from
 * a PEM file under the application's base directory, so every encrypt or decrypt needs that file
 * to be present.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Licensing
{
    internal class LicenseEncryptDecrypt
    {
        private static LicenseEncryptDecrypt _providerInstance = new LicenseEncryptDecrypt();
        public byte[] EncryptLicenseForUser(User user, DateTime dateLicensed)
        {

            if (user == null)
                return null;

            // The alias attributes and the tracking_number element are added only when present; a
            // null piece joins as nothing, and string.Format ignores the unused {4} argument. The
            // date is formatted with the current culture.
            string xmlString =
               string.Format("<user type='{0}'{1}><username>{2}</username><display_name>{3}</display_name>"
                    + (!user.TrackingNumber.IsBlank() ? "<tracking_number>{4}</tracking_number>" : null) + "</user>" +
                    "<date_licensed>{5}</date_licensed>",
                    user.AuthenticationType,
                    (user.Alias != null ? " alias_type='" + user.Alias.Type + "' alias='" + user.Alias.Value + "'" : null),
                    user.Username, user.FullName, user.TrackingNumber, dateLicensed);

            ProductLicense license = new ProductLicense(LicensedProductCode.UserLicense, "BrareTra User License", string.Empty, xmlString);

            return EncryptLicenseInfo(license);
        }

        public byte[] EncryptLicenseInfo(ProductLicense license)
        {

            if (license == null)
                return null;

            var archivo = string.Format(@"{0}{1}", AppDomain.CurrentDomain.BaseDirectory, @"ValsaBex\ValsaBex.pem");
            RSACryptoServiceProvider cryptoServiceProvider = (RSACryptoServiceProvider)PemKeyUtils.GetRSAProviderFromPemFile(archivo);
            // The license XML is ASCII-encoded and RSA-encrypted with PKCS#1 v1.5 padding (false
            // means no OAEP), so it must fit in one block of the key's size less 11 bytes; longer
            // input is rejected.
            byte[] encryptedLicense = cryptoServiceProvider.Encrypt(Encoding.ASCII.GetBytes(license.ToXmlLicenseInfo().OuterXml), false);
            return encryptedLicense;
        }


        public ProductLicense DbToProductLicense(License dbLicense, bool allowNullLicenseInfo = false)
        {
            if (dbLicense == null)
                return null;

            ProductLicense license;
            try
            {
                // Any failure in base64 decoding, decryption or building the license is caught
                // below.
                byte[] be = Convert.FromBase64String(dbLicense.LicenseInfo);
                license = new ProductLicense(dbLicense.ID, (LicensedProductCode)dbLicense.LicenseType, "License", dbLicense.LicenseDescription, Decrypt(be), dbLicense.DateActivated, dbLicense.DateExpiration);
            }
            catch
            {
                // With allowNullLicenseInfo the caller gets null instead of an exception;
                // otherwise the error is replaced by LicenseEncryptDecryptException.
                if (allowNullLicenseInfo)
                {
                    return null;
                }

                throw new LicenseEncryptDecryptException("Encrypted License did not contain valid license information!");
            }

            return license;
        }


        public void DecodeUserLicense(UserLicense license, out User user, out DateTime dateActivated)
        {
            if (license == null)
            {
                user = null;
                dateActivated = DateTime.MinValue;
                return;
            }

            byte[] be = Convert.FromBase64String(license.UserInfo);

            string xml = Decrypt(be);

            // Spaces in the key are turned back into '+' before base64 decoding, so a key whose
            // '+' characters became spaces still decodes.
            license.Key = license.Key.Replace(" ", "+");
            byte[] cypherText = Convert.FromBase64String(license.Key);

            // The activation date comes from the license's DateLicensed field, not from the
            // decrypted XML.
            dateActivated = Convert.ToDateTime(license.DateLicensed);

            user = License.DeXmlizeLicenseUser(xml);
        }

        private byte[] Encrypt(string plainText)
        {
            var archivoPublico = string.Format(@"{0}{1}", AppDomain.CurrentDomain.BaseDirectory, @"ValsaBex\ValsaBex_public.pem");

            var cryptoServiceProvider = PemKeyUtils.GetCryptoProviderFromPemFile(archivoPublico);
            var encoding = new ASCIIEncoding();
            byte[] cypherText = cryptoServiceProvider.Encrypt(encoding.GetBytes(plainText), false);
            return cypherText;
        }


        private string Decrypt(byte[] cypherText)
        {
            var archivoPrivado = string.Format(@"{0}{1}", AppDomain.CurrentDomain.BaseDirectory, @"ValsaBex\ValsaBex.pem");
            var cryptoServiceProvider = PemKeyUtils.GetCryptoProviderFromPemFile(archivoPrivado);
            var encoding = new ASCIIEncoding();
            // Decryption uses the same PKCS#1 v1.5 padding as the encrypt methods, and the result
            // is read back as ASCII.
            byte[] decipherText = cryptoServiceProvider.Decrypt(cypherText, false);
            return encoding.GetString(decipherText);
        }


    }
}
