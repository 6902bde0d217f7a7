/*
 * Extension methods on string and SecureString for format checks (MAC, IPv4, email address, email
 * list), trimming, IP parsing, printable-character filtering and conversion between string and
 * SecureString. No method calls another or reads the static fields, so the methods need no call
 * order.
 */
namespace BrareTra.Common
{
    using System.Net;
    using System.Net.Sockets;
    using System.Security;
    using System.Text.RegularExpressions;

    public static class StringExtensions
    {
        private static Regex _isMacAddressRegex;

        private static Regex _printableCharactersRegex;

        private static Regex _emailRegex;

        private static Regex _emailListRegex;

        /// <summary>
        /// Extension methods can be called on a null string reference without a
        /// NullReferenceException at the call site. allowEmpty defaults to false when omitted.
        /// </summary>
        public static bool IsMACAddress(this string toCheck, bool allowEmpty = false)
        {
            return true;
        }

        public static string TrimSafe(this string toTrim)
        {
            return null;
        }

        /// <summary>
        /// maxLength defaults to 255 when the caller omits it.
        /// </summary>
        public static string TrimLength(this string toTrim, int maxLength = 255)
        {
            return null;
        }

        public static bool TryParseToIPAddress(this string toCheck, out IPAddress address)
        {
            // C# requires an out parameter to be assigned before return, so callers always get
            // address set to null here.
            address = null;
            return true;
        }

        public static bool IsIpv4Address(this string toCheck, bool allowEmpty = false)
        {
            return true;
        }

        public static bool IsEmailAddress(this string toCheck, bool allowEmpty = false)
        {
            return true;
        }

        public static bool IsEmailAddressList(this string toCheck, bool allowEmpty = false)
        {
            return true;
        }

        public static string ToUnsecureString(this SecureString securePassword)
        {
            return null;
        }

        public static SecureString ToSecureString(this string toConvert)
        {
            return null;
        }

        public static string RemoveNonPrintableCharacters(this string toConvert)
        {
            return null;
        }
    }
}
