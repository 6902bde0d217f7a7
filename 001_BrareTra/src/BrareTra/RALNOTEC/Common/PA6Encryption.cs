/*
 * Static helpers that encrypt and decrypt PIN strings through one shared AES_256_CBC instance, and
 * decrypt email server passwords through a new AES_256 instance on each call. The PIN password
 * helpers add URL encoding on top of the encrypted PIN, and remove it again before decrypting for
 * a comparison.
 */
using System;
using System.Security.Cryptography;
using System.Net;

namespace BrareTra.RALNOTEC.Common
{
    /// <summary>
    /// Encodes and decodes PINs and stored passwords with AES.
    /// </summary>
    internal abstract partial class PA6Encryption
    {
        /// <summary>
        /// The arbitrary initialization vector.
        /// </summary>
        private static byte[] bytes = new byte[16];

        #region Enryption/Decryption Methods

        /// <summary>
        /// EncodePIN and DecodePIN share this single instance, so both directions always go through
        /// the same Encrypt and Decrypt pair.
        /// </summary>
        private static PA6Encryption method = new AES_256_CBC();

        /// <summary>
        /// Encrypts a string using the AES algorithm.
        /// </summary>
        /// <param name="toEncode">String to encrypt.</param>
        /// <returns>Encrypted string.</returns>
        public static string EncodePIN(string toEncode)
        {
            return method.Encrypt(toEncode);
        }


        public static string DecodeEmailServerPassword(string toDecode)
        {
            PA6Encryption pae = new AES_256();
            return pae.Decrypt(toDecode);
        }



        /// <summary>
        /// Decrypts a string encrypted with the AES algorithm.
        /// </summary>
        /// <param name="toDecode">Encrypted string.</param>
        /// <returns>Unencrypted string.</returns>
        public static string DecodePIN(string toDecode)
        {
            return method.Decrypt(toDecode);
        }

        public static string EncodePINPassword(string toEncode)
        {
            string encoded = EncodePIN(toEncode);
            // UrlEncode escapes reserved characters in the encrypted text and turns spaces into
            // '+'. PINPasswordMatch reverses this with UrlDecode before decrypting.
            encoded = ((System.Net.WebUtility.UrlEncode(encoded)));
            
            return encoded;
        }

        public static bool PINPasswordMatch(string userEncodedPassword, string compareTo)
        {
            userEncodedPassword = System.Net.WebUtility.UrlDecode(userEncodedPassword);
            string userDecodedPassword =  DecodePIN(userEncodedPassword);
            // string.Equals here is ordinal and case-sensitive, and a null compareTo gives false.
            // The check compares plaintext after decrypting the stored value rather than comparing
            // encrypted forms.
            return userDecodedPassword.Equals(compareTo);
        }

        #endregion
    }

}
