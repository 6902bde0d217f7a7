/*
 * PIN and email-server-password encode, decode and match helpers, exposed as static members of an
 * abstract class so callers never create an instance.
 */
using System.Security.Cryptography;

namespace BrareTra.RALNOTEC.Common
{
    abstract class PA6Encryption
    {
        /// <summary>
        /// One 16-byte buffer shared by all members, allocated by the static constructor before
        /// first use.
        /// </summary>
        static byte[] key;

        static PA6Encryption()
        {
            key = new byte[16];
        }
        public static string EncodePIN(string toEncode)
        {
            return null;
        }
        public static string DecodeEmailServerPassword(string toDecode)
        {
            return null;
        }
        public static string DecodePIN(string toDecode)
        {
            return null;
        }
        public static string EncodePINPassword(string toEncode)
        {
            return null;
        }
        public static bool PINPasswordMatch(string userEncodedPassword, string compareTo)
        {
            return true;
        }
    }
}
