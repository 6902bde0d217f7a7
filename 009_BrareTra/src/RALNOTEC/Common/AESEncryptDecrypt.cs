using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Caching;
using System.Security.Cryptography;
using System.Text;

namespace BrareTra.RALNOTEC.Common
{
    /// <summary>
    /// Using the supplied key, implements AES encryption.
    /// </summary>
    internal sealed partial class AESEncryptDecrypt
    {
        #region Members
        /// <summary>
        /// Encoding to use for the input message before encryption...
        /// </summary>
        Encoding encoding;
        /// <summary>
        /// Private key to use during encryption...
        /// </summary>
        string key;
        /// <summary>
        /// Geneerated mac for the input message.
        /// </summary>
        string macKey;

        /// <summary>
        /// AES requires a preconfigured block size...
        /// </summary>
        static readonly int AesBlockSize = 128;

        /// <summary>
        /// Size of the AES key...
        /// </summary>
        static readonly int SecurityKeySize = 256;
        /// <summary>
        /// Number of bytes in the MAC key...
        /// </summary>
        static readonly int MacKeyByteSize = 64;
        /// <summary>
        /// Number of iterations when retrieving random bits for the key.
        /// </summary>
        static readonly int KeyThreads = 10000;
        #endregion

        #region Constructor
        /// <summary>
        /// Used to create an AES Encryption objecct required for encrypting and decryptiing strings.
        /// </summary>
        public AESEncryptDecrypt(Encoding encoding, string key, string macKey)
        {
            this.encoding = encoding;
            this.key = key;
            this.macKey = macKey;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Encrypts the string specified and returns 
        /// a base64 encoded string.
        /// </summary>
        /// <param name="plain"></param>
        /// <returns></returns>
        public string Encrypt(string plain)
        {
            if (plain.Length == 40 && plain[0] == '_')
                return plain;
            var encrypted = this.EncryptBytes(plain);
            string cipher = encrypted == null ? string.Empty : Convert.ToBase64String(encrypted);
            return cipher;
        }

        /// <summary>
        /// Encrypts the string specified and returns
        /// the encrypted bytes of the message as a byte array.
        /// </summary>
        /// <param name="plain"></param>
        /// <returns></returns>
        public byte[] EncryptBytes(string plain)
        {
            // Empty input returns null, not an empty array.
            Contract.Requires(key.Length > 0, @"The key is missing.");
            byte[] output = null;
            if (plain.Length > 0)
            {
                //If the plain text has a password length
                // but the first character has _, then return the plain
                // string...
                if(plain.Length == 40 && plain[0] == '_')
                {
                    // A 40-character value starting with an underscore is not encrypted: the
                    // underscore is dropped and the remaining 39 characters are returned as
                    // encoded bytes.
                    plain = plain.Remove(0, 1);
                    output = encoding.GetBytes(plain);
                    return output;
                }

                byte[] encrypted;

                // 128 bits gives a 16-byte IV; it also serves as the PBKDF2 salt, so every message
                // gets its own key.
                byte[] iv = RandomBits(AesBlockSize);

                using (var rijndael = new RijndaelManaged() { KeySize = SecurityKeySize, BlockSize = AesBlockSize })
                {
                    // The derived key is 256 / 8 = 32 bytes. With 10000 iterations per call, each
                    // encrypt and decrypt pays that cost.
                    var pdb = new Rfc2898DeriveBytes(key, iv, KeyThreads);
                    rijndael.Key = pdb.GetBytes(rijndael.KeySize / 8);
                    rijndael.Mode = CipherMode.CBC;
                    rijndael.Padding = PaddingMode.PKCS7;

                    using (var ms = new MemoryStream())
                    {
                        // The IV is written in the clear ahead of the ciphertext; DecryptBytes
                        // reads the first 16 bytes back as the IV, so this layout must not change.
                        ms.Write(iv, 0, iv.Length);

                        using (var cs = new CryptoStream(ms, rijndael.CreateEncryptor(rijndael.Key, iv), CryptoStreamMode.Write))
                        {
                            var plainBytes = encoding.GetBytes(plain);
                            cs.Write(plainBytes, 0, plainBytes.Length);
                            // Writes the final PKCS7-padded block; without it the last block would
                            // be lost.
                            cs.FlushFinalBlock();
                        }
                        encrypted = ms.ToArray();
                    }
                }
                output = encrypted;
            }
            return output;
        }

        /// <summary>
        /// Decrypts the object supplied as a base64 string with a custom encoding...
        /// </summary>
        /// <param name="bytes"></param>
        /// <returns></returns>
        public string Decrypt(byte[] bytes)
        {
            // Round-trips through base64 only to reuse the string overload, so a 40-character
            // underscore-prefixed base64 form would skip decryption.
            return Decrypt(Convert.ToBase64String(bytes));
        }

        /// <summary>
        /// Decrypts the object supplied as a base64 string with a custom encoding...
        /// </summary>
        /// <param name="cipher"></param>
        /// <returns></returns>
        public string Decrypt(string cipher)
        {
            Contract.Requires(key.Length > 0, @"The key is missing.");
            string result = null;

            //If the cipher as 40 chars in length and _, then return the
            //non-encrypted string...
            if (cipher.Length == 40 && cipher[0] == '_')
            {
                // Mirrors the plain-text pass-through in EncryptBytes: the leading underscore is
                // removed and the rest is returned as is.
                result = cipher.Remove(0, 1);
                return result;
            }

            // Throws FormatException on text that is not valid base64; input that decodes to no
            // bytes returns null.
            byte[] bytes = Convert.FromBase64String(cipher);

            if (bytes.Length > 0)
            {
                result = encoding.GetString(DecryptBytes(bytes));
            }

            return result;
        }

        /// <summary>
        /// Decrypts the bytes supplied to a string...
        /// </summary>
        /// <param name="encrypted"></param>
        /// <returns></returns>
        public byte[] DecryptBytes(byte[] encrypted)
        {
            const int BlockSize = 128;
            byte[] result = null;
            // The first 16 bytes are the IV written by EncryptBytes, and the rest is ciphertext;
            // input shorter than 16 bytes leaves the ciphertext empty.
            byte[] iv = encrypted.Take(BlockSize / 8).ToArray();

            byte[] cipher = encrypted.Skip(BlockSize / 8).ToArray();

            using (var rijndael = new RijndaelManaged() { KeySize = SecurityKeySize, BlockSize = AesBlockSize })
            {
                var pdb = new Rfc2898DeriveBytes(key, iv, KeyThreads);
                rijndael.Key = pdb.GetBytes(rijndael.KeySize / 8);
                rijndael.Mode = CipherMode.CBC;
                rijndael.Padding = PaddingMode.PKCS7;

                using (MemoryStream memStream = new MemoryStream())
                {
                    using (var cryptStream = new CryptoStream(memStream, rijndael.CreateDecryptor(rijndael.Key, iv), CryptoStreamMode.Write))
                    {
                        cryptStream.Write(cipher, 0, cipher.Length);
                        // A wrong key or corrupted data usually fails here with a
                        // CryptographicException over bad padding rather than returning garbage.
                        cryptStream.FlushFinalBlock();
                    }
                    result = memStream.ToArray();
                }
            }
            return result;
        }
        #endregion
    }
}
