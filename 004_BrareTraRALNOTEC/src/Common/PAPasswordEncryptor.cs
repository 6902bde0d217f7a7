using System;
using System.IO;
using System.Security.Cryptography;

namespace BrareTra.RALNOTEC.Common
{
    abstract class PAPasswordEncryptor
    {
        #region PUBLIC ACCESS METHODS
        /// <summary>
        /// Expects base64 text made by Encrypt: the IV followed by the ciphertext. Null or empty
        /// input is returned unchanged.
        /// </summary>
        public static string Decrypt(string toDecrypt)
        {
            if (!string.IsNullOrEmpty(toDecrypt))
            {
                // Byte array to hold source value
                byte[] inputByteArray = Convert.FromBase64String(toDecrypt);

                // Instantiate the crypto provider with our settings
                var output = GetCryptoProvider();

                // Read the initialisation vector stored ahead of the encrypted data
                byte[] iv = new byte[output.BlockSize / 8];
                // The first BlockSize/8 bytes, which is 16 here, are the IV that Encrypt wrote
                // first.
                Array.Copy(inputByteArray, iv, iv.Length);
                output.IV = iv;

                // Create the array into which we should write the decryption result
                using (var resultStream = new MemoryStream())
                {
                    // Create the object which will perform decryption
                    using (CryptoStream decrypter = new CryptoStream(resultStream, output.CreateDecryptor(), CryptoStreamMode.Write))
                    {
                        // Write the decrypted data to the array
                        decrypter.Write(inputByteArray, iv.Length, inputByteArray.Length - iv.Length);
                        // FlushFinalBlock processes the last block and strips its padding, so it
                        // must run before resultStream is read.
                        decrypter.FlushFinalBlock();

                        // Get the decrypted value
                        return System.Text.ASCIIEncoding.ASCII.GetString(resultStream.ToArray());
                    }
                }
            }
            return toDecrypt;
        }

        /// <summary>
        /// Text is converted with ASCII, so any non-ASCII character becomes '?' and does not
        /// round-trip. Null or empty input is returned unchanged.
        /// </summary>
        public static string Encrypt(string toEncrypt)
        {
            if (!string.IsNullOrEmpty(toEncrypt))
            {
                // Create the array into which we should write the encryption result
                using (var resultStream = new MemoryStream())
                {
                    // Instantiate the crypto provider with our settings
                    var crypto = GetCryptoProvider();

                    // Store the initialisation vector ahead of the encrypted data
                    resultStream.Write(crypto.IV, 0, crypto.IV.Length);

                    // Create the object which will perform encryption
                    using (CryptoStream decrypter = new CryptoStream(resultStream, crypto.CreateEncryptor(), CryptoStreamMode.Write))
                    {
                        // Get the byte array of the value we wish to encrypt
                        byte[] bytValue = System.Text.ASCIIEncoding.ASCII.GetBytes(toEncrypt);

                        // Write the encrypted value out to our stream
                        decrypter.Write(bytValue, 0, bytValue.Length);
                        // Without this call the final padded block is never written to
                        // resultStream.
                        decrypter.FlushFinalBlock();

                        // Return the value to the caller as an encoded 7 bit ASCII string
                        return Convert.ToBase64String(resultStream.ToArray());
                    }
                }
            }
            return toEncrypt;
        }
        #endregion
        #region PRIVATE RESOURCES
        /// <summary>
        /// Encrypt and Decrypt must build identical providers. Changing the key, mode or block size
        /// makes every stored value unreadable.
        /// </summary>
        private static SymmetricAlgorithm GetCryptoProvider()
        {
            var crypto = new AesCryptoServiceProvider();
            crypto.BlockSize = 128;
            crypto.KeySize = 256;
            crypto.Key = GenerateSecretKey(16);
            crypto.Mode = CipherMode.CBC;
            return crypto;
        }

        private static byte[] GenerateSecretKey(int count)
        {
            // Pads with spaces or truncates so the result is always exactly count bytes long.
            return System.Text.Encoding.ASCII.GetBytes("SECRET-KEY-PLACEHOLDER".PadRight(count).Substring(0, count));
        }
        #endregion
    }
}
