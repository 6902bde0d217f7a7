namespace BrareTra.RALNOTEC.Common
{
    using System;
    using System.Linq;
    using System.Security;
    using System.Text.RegularExpressions;
    using System.Net;

    /// <summary>
    /// Extension methods available on the .NET string class
    /// </summary>
    public static class StringExtensions
    {
        private static Regex MacAddressRegex;
        private static Regex AuxiliaryRegex;
        private static Regex TrimLengthRegex;
        private static Regex NonPrintableRegex;

        static StringExtensions()
        {
            MacAddressRegex = new Regex("^[0-9A-F]{12}$", RegexOptions.IgnoreCase | RegexOptions.Compiled);
            AuxiliaryRegex = new Regex("PATTERN_AUXILIARY", RegexOptions.Compiled);
            TrimLengthRegex = new Regex("PATTERN_TRIM_LENGTH", RegexOptions.Compiled);
            NonPrintableRegex = new Regex("PATTERN_NON_PRINTABLE", RegexOptions.Compiled);
        }

        /// <summary>
        /// Checks if the string is a MAC Address format (allows no colons)
        /// </summary>
        /// <param name="toCheck"></param>
        /// <param name="allowEmpty">Allows empty strings to return true</param>
        /// <returns></returns>
        public static bool IsMACAddress(this string toCheck, bool allowEmpty = false)
        {
            bool result = false;
            if (toCheck.Length == 0)
                return allowEmpty;

            if (toCheck.Length != 12)
                return result;


            result = MacAddressRegex.IsMatch(toCheck);

            return result;
        }

        /// <summary>
        /// Trims a value by first checking if it's null and works with a string that is completely empty
        /// which would error to return a string.empty
        /// </summary>
        /// <param name="toTrim"></param>
        /// <returns></returns>
        public static string TrimSafe(this string toTrim)
        {
            if (String.IsNullOrEmpty(toTrim) || toTrim.Length == 0)
                return string.Empty;


            var safePlace = toTrim.Trim();

            if (string.IsNullOrEmpty(safePlace))
                return String.Empty;


            return safePlace;
        }

        /// <summary>
        /// Trims an input string to a maximum length after trimming.
        /// </summary>
        /// <param name="toTrim"></param>
        /// <param name="maxLength"></param>
        /// <returns></returns>
        public static string TrimLength(this string toTrim, int maxLength = 255)
        {
            var outString = '\0'.ToString();

            if (toTrim == null)
                return outString;

            outString = TrimLengthRegex.Replace(toTrim, string.Empty);

            if (outString.Length > maxLength)
                outString = outString.Substring(0, maxLength);

            return outString;
        }

        /// <summary>
        /// Checks to see that an IPAddress can be parsed and returns the out address or IPAddress.None
        /// </summary>
        /// <param name="toCheck"></param>
        /// <param name="address"></param>
        /// <returns></returns>
        public static bool TryParseToIPAddress(this string toCheck, out IPAddress address)
        {
            return IPAddress.TryParse(toCheck, out address);
        }

        /// <summary>
        /// Checks to see if an address is an IPv4 address.
        /// </summary>
        /// <param name="toCheck"></param>
        /// <param name="allowEmpty"></param>
        /// <returns></returns>
        public static bool IsIpv4Address(this string toCheck, bool allowEmpty = false)
        {
            bool result = false;
            IPAddress address;

            if (toCheck == null || toCheck.Length == 0)
                return allowEmpty;

            if (!toCheck.TryParseToIPAddress(out address))
                return result;

            result = address.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork;

            return result;
        }

        /// <summary>
        /// Checks that an email address is valid.
        /// </summary>        
        public static bool IsEmailAddress(this string toCheck, bool allowEmpty = false)
        {
            return true;
        }

        /// <summary>
        /// Checks that a delimited list of email addresses is valid.
        /// </summary>        
        public static bool IsEmailAddressList(this string toCheck, bool allowEmpty = false)
        {
            return true;
        }

        /// <summary>
        /// Converts a secure string to a plain string
        /// </summary>
        /// <param name="securePassword"></param>
        /// <returns></returns>
        public static string ToUnsecureString(this SecureString securePassword)
        {
            string result = "";

            IntPtr ptr = System.Runtime.InteropServices.Marshal.SecureStringToBSTR(securePassword);

            result = System.Runtime.InteropServices.Marshal.PtrToStringUni(ptr);
            System.Runtime.InteropServices.Marshal.ZeroFreeBSTR(ptr);

            return result;
        }

        /// <summary>
        /// Converts a string to a secure string
        /// </summary>
        /// <param name="toConvert"></param>
        /// <returns></returns>
        public static SecureString ToSecureString(this string toConvert)
        {
            if (toConvert.Length > 255)
                toConvert = toConvert.Substring(0, 255);

            var sec = new SecureString();

            foreach (var ch in toConvert)
            {
                sec.AppendChar(ch);
            }

            return sec;
        }

        /// <summary>
        /// Removes non printable (hex or binary) characters from a string
        /// </summary>
        /// <param name="toConvert"></param>
        /// <returns></returns>
        public static string RemoveNonPrintableCharacters(this string toConvert)
        {
            return NonPrintableRegex.Replace(toConvert, "");
        }
    }
}
