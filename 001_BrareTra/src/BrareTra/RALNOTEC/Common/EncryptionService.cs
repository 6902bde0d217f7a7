/*
 * Encrypts and decrypts strings with AES in CBC mode and PKCS7 padding, and exchanges them as
 * Base64 text. Each direction builds a fresh cipher from GetCipher, which always applies the same
 * static key and IV, so text decrypts only with the key and IV it was encrypted with. Encrypt pads
 * the input with spaces to about 1.7 times its length. Decrypt returns the padded text and turns
 * any failure into an empty string.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace BrareTra.RALNOTEC.Common
{
    internal static class EncryptionService
    {
        /// <summary>
        /// GetCipher needs 32 key bytes for the 256-bit key size and 16 IV bytes for the AES block;
        /// other lengths make it throw.
        /// </summary>
        private static byte[] keyBytes = Encoding.ASCII.GetBytes("REPLACE_WITH_32_BYTE_SECRET_KEY!");
        private static byte[] ivBytes = Encoding.ASCII.GetBytes("REPLACE_16B_IV!!");

        public static string Decrypt(string toDecrypt)
        {

            // Tampered data check
            try
            {
                // Invalid Base64, a null input or bad padding after decryption all throw inside
                // this block and end in the catch, so callers cannot tell a failure from an empty
                // plaintext.
                byte[] decodeByteArray = Convert.FromBase64String(toDecrypt);
                byte[] sourceByteArray = null;
                using (SymmetricAlgorithm chiper = GetCipher())
                {

                    // Converting encrypted string in readable format
                    using (var memoryStream = new System.IO.MemoryStream(decodeByteArray))
                    using (var cryptoStream = new CryptoStream(memoryStream, chiper.CreateDecryptor(), CryptoStreamMode.Read))
                    using (var resultStream = new System.IO.MemoryStream())
                    {
                        // Get decrypted array
                        cryptoStream.CopyTo(resultStream);
                        sourceByteArray = resultStream.ToArray();
                        var PlainText = Encoding.UTF8.GetString(sourceByteArray);
                        return PlainText;
                    }
                }
            }
            catch (Exception)
            {
                // If some data encrypetd value is tampered
                return string.Empty;
            }
        }

        /// <summary>
        /// Method to encrypt string. For SQL query length, keep length of return encrypted string
        /// to 1.7 times of source string. Otherwise increase 'safeLength' to increase return string 
        /// length. 
        /// </summary>
        /// <param name="toEncrypt"></param>
        /// <returns>Encrypted string</returns>
        public static string Encrypt(string toEncrypt)
        {
            int safeLength = 0;
            string addPadding = string.Empty;
            // Convert.ToInt32 rounds the product to the nearest integer. An empty input makes the
            // divisor zero, so the modulo throws DivideByZeroException. For 9 characters, 15.3
            // rounds to 15 and 16 % 15 is 1, so safeLength becomes 16.
            if (ivBytes.Length % System.Convert.ToInt32((toEncrypt.Length * 1.7)) == 1)
            {
                safeLength = System.Convert.ToInt32((toEncrypt.Length * 1.7)) + 1;
            }
            else
            {
                safeLength = System.Convert.ToInt32((toEncrypt.Length * 1.7));
            }

            // Arranging padding space in a buffer
            int padLength = safeLength - toEncrypt.Length;
            // The loop is inclusive, so it adds one more space than padLength: 9 characters get 16
            // - 9 + 1 = 8 spaces, for a padded length of 17.
            for (int i = 0, loopTo = padLength; i <= loopTo; i++)
            {
                addPadding = " " + addPadding;
            }

            // Padding encrypted string with space so the exact length of source string
            toEncrypt = toEncrypt + addPadding;
            byte[] sourceBytes = Encoding.UTF8.GetBytes(toEncrypt);
            using (SymmetricAlgorithm chiper = GetCipher())
            {
                // Transform the bytes as requested
                using (var memoryStream = new System.IO.MemoryStream())
                using (var cryptoStream = new CryptoStream(memoryStream, chiper.CreateEncryptor(), CryptoStreamMode.Write))
                {

                    // Writing
                    cryptoStream.Write(sourceBytes, 0, sourceBytes.Length);
                    // FlushFinalBlock writes the last padded block before the memory stream is
                    // read below.
                    cryptoStream.FlushFinalBlock();

                    // Get encrypted array of bytes
                    byte[] encryptedArray = memoryStream.ToArray();

                    // Return Base64 string
                    var str = System.Convert.ToBase64String(encryptedArray);
                    return str;
                }
            }
        }

        /// <summary>
        /// Each call returns a new cipher, which the callers dispose. KeySize is set before Key,
        /// and the key assigned afterwards must match those 256 bits.
        /// </summary>
        private static SymmetricAlgorithm GetCipher()
        {
            // Initilize cipher
            var cipher = Aes.Create();
            // Set length of key to match the key array
            cipher.KeySize = 256;
            cipher.IV = ivBytes;

            // Setting padding mode of cipher
            // PKCS7 padding removes entire padding blocks 
            cipher.Padding = PaddingMode.PKCS7;

            // Setting cipher mode
            cipher.Mode = CipherMode.CBC;
            // Set key
            cipher.Key = keyBytes;
            return cipher;
        }
    }
}
