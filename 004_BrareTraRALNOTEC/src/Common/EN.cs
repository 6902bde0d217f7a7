/*
 * Encrypts and decrypts strings with AES using a key held in code. Encrypt turns text into UTF-8
 * bytes, passes them through EncryptBytes and returns Base64; Decrypt reverses each step through
 * DecryptBytes. Both public methods return null, empty or whitespace input unchanged. They log any
 * failure and replace it with a general exception. Each call builds its own algorithm object
 * through GetSymmetricAlgorithm, so calls share no state.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using NLog;

namespace BrareTra.RALNOTEC.Common
{
    /// <summary>
    /// Provides encrypt and decrypt functionality like URL encryption and connection string encryption
    /// </summary>
    internal abstract class en
    {
        /// <summary>
        /// Decrypts the specified string to be decrypted. The input URL is expected be Base64 encoded.
        /// </summary>
        /// <param name="toDecrypt">To decrypt.</param>
        /// <returns>Decrypted string equivalent of the input URL.</returns>
        public static string Decrypt(string toDecrypt)
        {
            try
            {
                // The key is used as raw UTF-8 bytes, so its byte length must be 16, 24 or 32 for
                // AES; any other length makes CreateDecryptor throw, which lands in the catch
                // below.
                var key = "<encryption-key>";

                // Blank input comes back as is, so Decrypt(Encrypt(x)) also returns x when x is
                // blank.
                if (string.IsNullOrWhiteSpace(toDecrypt))
                {
                    return toDecrypt;
                }

                // Input that is not valid Base64 throws FormatException here, which is caught,
                // logged and replaced by the general exception.
                var bytesToBeDecrypted = string.IsNullOrEmpty(toDecrypt) ? null : Convert.FromBase64String(toDecrypt);
                var encryptPassword = Encoding.UTF8.GetBytes(key);
                var decryptedData = DecryptBytes(bytesToBeDecrypted, encryptPassword);

                return string.IsNullOrEmpty(toDecrypt) ? null : Encoding.UTF8.GetString(decryptedData);
            }
            catch (Exception ex)
            {
                // The original exception is logged here with the input text because the exception
                // thrown next carries only a fixed message and no inner exception.
                LogManager.GetCurrentClassLogger().Error("{0}: {1}\r\n{2}", ex, ex.Message, toDecrypt);
                throw new Exception("Encryption failed, please contact your administrator for assistance");
            }
        }

        /// <summary>
        /// Encrypts the specified string to be encrypted. An Base64 encoded string would be returned can by accessed throught the returned result
        /// </summary>
        /// <param name="toEncrypt">String to be encrypted.</param>
        /// <returns>An Base64 encoded encrypted string.</returns>
        public static string Encrypt(string toEncrypt)
        {
            try
            {
                // Must be the same key as in Decrypt, or text encrypted here cannot be read back.
                var key = "<encryption-key>";

                if (string.IsNullOrWhiteSpace(toEncrypt))
                {
                    return toEncrypt;
                }

                var bytesToBeEncrypted = System.Text.Encoding.UTF8.GetBytes(toEncrypt);
                var encryptPassword = System.Text.Encoding.UTF8.GetBytes(key);
                var encryptedData = en.EncryptBytes(bytesToBeEncrypted, encryptPassword);

                // The output is the padded byte length in Base64: 40 UTF-8 bytes pad to 48, which
                // encode to 64 characters.
                return Convert.ToBase64String(encryptedData);
            }
            catch (Exception ex)
            {
                LogManager.GetCurrentClassLogger().Error("{0}: {1}", ex, ex.Message);
                throw new Exception("Encryption failed, please contact your administrator for assistance");
            }
        }

        /// <summary>
        /// Decrypt the given bytes using the given key.
        /// </summary>
        /// <param name="cipherText">
        /// The data to decrypt.
        /// </param>
        /// <param name="key">
        /// The key used for decryption.
        /// </param>
        /// <returns>
        /// Decrypted bytes.
        /// </returns>
        private static byte[] DecryptBytes(byte[] cipherText, byte[] key)
        {
            using (var algorithm = GetSymmetricAlgorithm())
            {
                // ECB handles each 16-byte block on its own and does not use the IV; mode and
                // padding must match EncryptBytes exactly for a round trip to work.
                algorithm.IV = new byte[16];
                algorithm.Mode = System.Security.Cryptography.CipherMode.ECB;
                algorithm.Padding = System.Security.Cryptography.PaddingMode.PKCS7;

                using (var decryptor = algorithm.CreateDecryptor(key, algorithm.IV))
                using (var input = new System.IO.MemoryStream(cipherText))
                using (var cryptoStream = new System.Security.Cryptography.CryptoStream(input, decryptor, System.Security.Cryptography.CryptoStreamMode.Read))
                using (var output = new System.IO.MemoryStream())
                {
                    var buffer = new byte[16];
                    int read;

                    // Reads until Read returns 0, and the decryptor strips the PKCS7 padding at
                    // the end; ciphertext whose length is not a multiple of 16, or whose padding
                    // is invalid, throws CryptographicException, which Decrypt catches.
                    while ((read = cryptoStream.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        output.Write(buffer, 0, read);
                    }

                    return output.ToArray();
                }
            }
        }

        /// <summary>
        /// Encrypt the given bytes using AES. The result can be decrypted using
        /// DecryptBytes() with the same key.
        /// </summary>
        /// <param name="data">The data to encrypt.</param>
        /// <param name="key">The key used for encryption.</param>
        private static byte[] EncryptBytes(byte[] data, byte[] key)
        {
            // Sixteen bytes is the AES block size, and this array serves both as the IV and as the
            // chunk size in the loop below.
            var iv = new byte[16];

            using (var algorithm = GetSymmetricAlgorithm())
            {
                algorithm.IV = iv;
                algorithm.Mode = System.Security.Cryptography.CipherMode.ECB;
                algorithm.Padding = System.Security.Cryptography.PaddingMode.PKCS7;

                using (var encryptor = algorithm.CreateEncryptor(key, iv))
                using (var output = new System.IO.MemoryStream())
                using (var cryptoStream = new System.Security.Cryptography.CryptoStream(output, encryptor, System.Security.Cryptography.CryptoStreamMode.Write))
                {
                    int offset = 0;
                    int remaining = data.Length;

                    // Feeds the data in chunks of up to 16 bytes, e.g. 40 bytes go in as 16, 16
                    // and 8; the cipher output is the same as if the whole array were written at
                    // once.
                    while (remaining > 0)
                    {
                        //Find out how much to buffer this cycle
                        int count = Math.Min(iv.Length, remaining);
                        var chunk = new byte[count];

                        //Copy the data
                        Buffer.BlockCopy(data, offset, chunk, 0, count);

                        //Remove the copied data
                        remaining -= count;

                        //increment buffered byte count
                        offset += count;

                        //Now copy the data to the output
                        cryptoStream.Write(chunk, 0, chunk.Length);
                    }

                    // Writes the last partial block with its PKCS7 padding and must run before
                    // ToArray, or the output would lack its final block. When the length is
                    // already a multiple of 16, a full block of padding is added.
                    cryptoStream.FlushFinalBlock();

                    return output.ToArray();
                }
            }
        }

        /// <summary>
        /// Gets the symmetric key algorithm.
        /// </summary>
        /// <returns></returns>
        private static SymmetricAlgorithm GetSymmetricAlgorithm()
        {
            //Choose an encryption algorithm
            return new System.Security.Cryptography.AesManaged();
        }
    }
}
