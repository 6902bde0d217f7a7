/*
 * Groups static encode and decode helpers for PIN values, PIN passwords and an email server
 * password, plus a password comparison. All are reached through the type, since the class is
 * abstract and has no instance members. They share one static 16-byte initializationVector,
 * allocated once by the static constructor.
 */
using System.Security.Cryptography;

namespace BrareTra.RALNOTEC.Common
{
  internal abstract class PA6Encryption 
    {
        private static byte[] initializationVector;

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

        static PA6Encryption()
        {
        initializationVector = new byte[16];
        }
    }
}
