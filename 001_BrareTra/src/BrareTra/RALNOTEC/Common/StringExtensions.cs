using System;
using System.Text.RegularExpressions;

namespace BrareTra.RALNOTEC.Common
{
    /// <language>C#</language>
    internal static partial class StringExtensions
    {
        /// <summary>
        /// Anchored with \A and \z and matched case-insensitively, so the whole trimmed string must
        /// be one address.
        /// </summary>
        private static readonly Regex _emailRegex = new Regex(@"\A[a-z0-9!#$%&'*+/=?^_‘{|}~-]+(?:\.[a-z0-9!#$%&'*+/=?^_‘{|}~-]+)*@(?:[a-z0-9](?:[a-z0-9-]*[a-z0-9])?\.)+[a-z0-9](?:[a-z0-9-]*[a-z0-9])?\z", RegexOptions.IgnoreCase | RegexOptions.Compiled);
        /// <summary>
        /// The optional leading [01] digit lets octets such as "010" match as well.
        /// </summary>
        private static readonly Regex _ipv4Regex = new Regex(@"\A(\b25[0-5]|\b2[0-4][0-9]|\b[01]?[0-9][0-9]?)(\.(25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)){3}\z", RegexOptions.Compiled);

        /// <summary>
        /// True for MAC addresses in the format of XX-XX-XX-XX-XX-XX (with dashes), or XXXXXXXXXXXXXXX (with no delimiters)
        ///  
        /// Patterns adapted from 
        /// http://en.wikipedia.org/wiki/MAC_address 
        /// http://answers.oreilly.com/topic/1006-how-to-validate-email-addresses-and-url-patterns-with-regular-expressions/
        /// </summary>
        /// <param name="toCheck">Value being checked</param>
        /// <param name="allowEmpty">Set to true to allow putting an empty string into the database.  Note - <c>null</c> strings
        /// will always be treated as valid simply because they are not complete data elements.</param>
        /// <returns><c>True</c> if MAC address is valid</returns>
        public static bool IsMACAddress(this string toCheck, bool allowEmpty = false)
        {
            // A null value counts as valid, so optional columns pass validation.
            if (toCheck == null)
                return true;

            var charsToTrim = new[] { '-', '/', ':' };
            // Only delimiters at the ends are trimmed here; inner delimiters are handled by
            // ReplaceDelimiter.
            toCheck = toCheck.TrimStart(charsToTrim).TrimEnd(charsToTrim);

            if (toCheck == string.Empty && allowEmpty)
                return true;

            // The upper-cased string, after ReplaceDelimiter, must be exactly 12 hex digits to
            // match.
            return Regex.Matches(ReplaceDelimiter(toCheck.ToUpper()), @"^([0-9A-F][0-9A-F]){5}[0-9A-F][0-9A-F]$").Count != 0;
        }

        /// <summary>
        /// True for IP Addresses
        /// 
        /// http://stackoverflow.com/a/109996/963746
        /// </summary>
        /// <param name="toCheck">The string to verify is a valid IP address</param>
        /// <param name="allowEmpty">Set to true to allow putting an empty string into the database.  Note - <c>null</c> strings
        /// will always be treated as valid simply because they are not complete data elements.</param>
        /// <returns><c>True</c> if IP address is valid</returns>
        public static bool IsIpv4Address(this string toCheck, bool allowEmpty = false)
        {
            if (toCheck == null)
                return true;

            toCheck = toCheck.Trim();
            if (toCheck == string.Empty && allowEmpty)
                return true;

            return _ipv4Regex.Matches(toCheck).Count != 0;
        }

        /// <summary>
        /// True for most emails, conforming to RFC 2822
        /// 
        /// http://www.regular-expressions.info/email.html
        /// </summary>
        /// <param name="toCheck">The string to verify is a valid email</param>
        /// <param name="allowEmpty">Set to true to allow putting an empty string into the database.  Note - <c>null</c> strings
        /// will always be treated as valid simply because they are not complete data elements.</param>
        /// <returns><c>True</c> if email address is valid</returns>
        public static bool IsEmailAddress(this string toCheck, bool allowEmpty = false)
        {
            if (toCheck == null)
                return true;

            // The value is trimmed before matching, so the anchored pattern is applied to the
            // trimmed text.
            toCheck = toCheck.Trim();
            if (toCheck == string.Empty && allowEmpty)
                return true;

            return _emailRegex.Matches(toCheck).Count != 0;
        }

        private static string ReplaceDelimiter(string toCheck)
        {
            return Regex.Replace(toCheck, "[-/:]", string.Empty);
        }

        public static bool IsNullOrEmptyOrWhiteSpace(this string toCheck)
        {
            return string.IsNullOrWhiteSpace(toCheck);
        }
    }
}
