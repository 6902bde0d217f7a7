using System;
using System.Linq;
using System.Net;
using System.Security;
using System.Text.RegularExpressions;

namespace BrareTra.RALNOTEC.Common
{
	/// <summary>
	/// Provides extension methods that perform various common tasks
	/// </summary>
	public static class Common
	{
		#region Private Fields

		/// <summary>
		/// Represents a regular expression for ipv4 address validation
		/// </summary>
		private static Regex ipv4AddressRegex;

		/// <summary>
		/// Represents a regular expression for email address validation
		/// </summary>
		private static Regex emailRegex;

		/// <summary>
		/// Represents a regular expression for MAC address validation
		/// </summary>
		private static Regex macRegex;

		/// <summary>
		/// Represents a regular expression that matches content that contains non printable characters
		/// </summary>
		private static Regex nonPrintableCharactersRegex;

		#endregion Private Fields

		#region Private Constructors

		/// <summary>
		/// Static constructor
		/// </summary>
		static Common()
		{
			emailRegex = new Regex(pattern: @"^[-A-Za-z0-9]+([-\.\+_]{1}[A-Za-z0-9-]+)*@[-A-Za-z0-9]+(\.[-A-Za-z0-9]+)*(\.[A-Za-z]{2,63})$", options: (RegexOptions.IgnoreCase | RegexOptions.Compiled));

			// Six pairs of hex digits, separated by colons or hyphens or not at all.
			macRegex = new Regex(pattern: @"^([0-9A-F]{2}[:-]?){5}[0-9A-F]{2}$", options: (RegexOptions.IgnoreCase | RegexOptions.Compiled));

			ipv4AddressRegex = new Regex(pattern: @"^(([0-9]|[0-9][0-9]|1[0-9][0-9]|2[0-4][0-9]|25[0-5])\.){3}([0-9]|[0-9][0-9]|1[0-9][0-9]|2[0-4][0-9]|25[0-5])$", options: RegexOptions.Compiled);

			// Everything outside printable ASCII (0x20 to 0x7E) matches: control characters, tabs,
			// line breaks and characters beyond ASCII are removed.
			nonPrintableCharactersRegex = new Regex(pattern: @"[^\x20-\x7E]", options: RegexOptions.Compiled);
		}

		#endregion Private Constructors

		#region Public Methods

		/// <summary>
		/// Checks whether the item is a valid MAC Address.
		/// </summary>
		/// <param name="toCheck">The item to check for validity.</param>
		/// <param name="allowEmpty">Whether or not it's valid if the item is null(a null or empty item is a valid macaddress until validated further)</param>
		/// <returns>Whether the supplied toCheck item is a valid MAC address.</returns>
		public static bool IsMACAddress(this String toCheck, bool allowEmpty = false)
		{
			// When allowEmpty is false, null or blank input goes straight to the regex: blank text
			// is no MAC address, and a null toCheck throws ArgumentNullException, as in IsIpv4Address.
			if (allowEmpty && String.IsNullOrWhiteSpace(toCheck))
				return true;
			else
				return (macRegex?.IsMatch(toCheck) ?? false);
		}

		/// <summary>
		/// Performs a String.Trim() operation in a null-safe way
		/// </summary>
		/// <param name="toTrim">The String to be trimmed</param>
		/// <returns>A String that represents the current String object, with whitespaces removed from both the beginning and end of the system of the current string object.
		/// returns null if theCurrent instance is null.</returns>
		public static String TrimSafe(this string toTrim)
		{
			return toTrim == null ? null : toTrim.Trim();
		}

		/// <summary>
		/// Checks whether the current string is longer than the maxLength before, trims and returns
		/// <para>null is returned if the supplied string is null</para>
		/// </summary>
		/// <param name="toTrim">The String to be trimmed</param>
		/// <param name="maxLength">The maximum length allowed</param>
		/// <returns>Trimmed String</returns>
		public static String TrimLength(this String toTrim, int maxLength = 255)
		{
			// The cut to maxLength happens before trimming, so the result can be shorter than
			// maxLength. With maxLength 5, "abcd efg" becomes "abcd". Null input stays null.
			return toTrim?.Length > maxLength ? toTrim.Substring(startIndex: 0, length: maxLength).Trim() : toTrim?.Trim();
		}

		/// <summary>
		/// Tries to parse the current string to a ip address(ipv4)
		/// <para>Returns true/false, if true, the out param will have the parsed IPAddress</para>
		/// <para>On false, the outparam will have a null value</para>
		/// </summary>
		/// <param name="toCheck">The item to convert.</param>
		/// <param name="address">The variable to hold the converted result if valid.</param>
		/// <returns>true/false for whether the conversion was successful or not</returns>
		public static bool TryParseToIPAddress(this String toCheck, out IPAddress address)
		{
			// Parsing runs only after the strict four-octet regex accepts the text, so
			// IPAddress.Parse is not reached with shorthand forms such as "1.2.3" that it would
			// otherwise accept.
			if (IsIpv4Address(toCheck, false))
			{
				address = IPAddress.Parse(toCheck);
				return true;
			}

			address = null;
			return false;
		}

		/// <summary>
		/// Checks whether the current item matches the ipv4 regex.
		/// </summary>
		/// <param name="toCheck">The item to check for validity.</param>
		/// <param name="allowEmpty">Whether or not it's valid if the item is null(a null or empty item is a valid ipaddress until validated further)</param>
		/// <returns>Whether the supplied String - toCheck - matches the ipv4 regular expression - ipv4AddressRegex.</returns>
		public static bool IsIpv4Address(this String toCheck, bool allowEmpty = false)
		{
			if (allowEmpty && String.IsNullOrWhiteSpace(toCheck))
				return true;

			// A null toCheck with allowEmpty false reaches IsMatch, which throws
			// ArgumentNullException for null input.
			return ipv4AddressRegex?.IsMatch(toCheck) ?? false;
		}

		/// <summary>
		/// Checks whether the current item matches the email regex (emailRegex)
		/// </summary>
		/// <param name="toCheck">The item to check for validity.</param>
		/// <param name="allowEmpty">Whether or not it's valid if the item is null(a null or empty item is a valid email until validated further)</param>
		/// <returns>Whether the supplied String - toCheck - matches the email regular expression - emailRegex.</returns>
		public static bool IsEmailAddress(this String toCheck, bool allowEmpty = false)
		{
			if (allowEmpty && String.IsNullOrWhiteSpace(toCheck))
				return true;

			return emailRegex?.IsMatch(toCheck) ?? false;
		}

		/// <summary>
		/// Checks whether the current item matches each email address in a comma separated string list (emailRegex)
		/// </summary>
		/// <param name="toCheck">The item to check for validity.</param>
		/// <param name="allowEmpty">Whether or not it's valid if the item is null(a null or empty item is a valid email until validated further)</param>
		/// <returns>Whether or not all addresses match the email regular expression - emailRegex.</returns>
		public static bool IsEmailAddressList(this String toCheck, bool allowEmpty = false)
		{
			if (allowEmpty && String.IsNullOrWhiteSpace(toCheck))
				return true;

			var split = toCheck.Split(new Char[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries);
			// A string made only of separators, such as ",;", leaves nothing to check and is
			// rejected even when allowEmpty is true.
			if (split == null || split.Count() <= 0)
				return false;
			foreach (var emailItem in split)
			{
				if (!IsEmailAddress(emailItem, allowEmpty))
					return false;
			}

			return true;
		}

		/// <summary>
		/// Returns the unsecure value of the SecureString supplied.
		/// </summary>
		/// <param name="securePassword">The secure string to convert.</param>
		/// <returns>The unsecured version of the supplied secure string.</returns>
		public static String ToUnsecureString(this SecureString securePassword)
		{
			if (securePassword == null)
				throw new ArgumentNullException(paramName: nameof(securePassword));

			IntPtr unmanagedString = IntPtr.Zero;
			try
			{
				// The plain-text copy lives in unmanaged memory only until the managed string is
				// built.
				unmanagedString = System.Runtime.InteropServices.Marshal.SecureStringToGlobalAllocUnicode(securePassword);
				return System.Runtime.InteropServices.Marshal.PtrToStringUni(unmanagedString);
			}
			finally
			{
				// This runs even if the copy throws, zeroing the buffer before it is freed. When
				// allocation failed, the pointer is still IntPtr.Zero.
				System.Runtime.InteropServices.Marshal.ZeroFreeGlobalAllocUnicode(unmanagedString);
			}
		}

		/// <summary>
		/// Converts the item to a secure string.
		/// </summary>
		/// <param name="toConvert">The string to convert.</param>
		/// <returns>The secure string representation of the supplied unsecure string.</returns>
		public static SecureString ToSecureString(this String toConvert)
		{
			// Whitespace-only input is rejected as well as null, even though it is not null.
			if (String.IsNullOrWhiteSpace(toConvert))
				throw new ArgumentNullException(paramName: nameof(toConvert));

			SecureString returnString = new SecureString();
			foreach (var s in toConvert)
			{
				returnString.AppendChar(s);
			}

			// The result is sealed, so callers cannot append to or change the secret afterwards.
			returnString.MakeReadOnly();
			return returnString;
		}

		/// <summary>
		/// Removes non printable characters from the source string
		/// </summary>
		/// <param name="toConvert">The string to convert.</param>
		/// <returns>The supplied string with non printable characters removed.</returns>
		public static string RemoveNonPrintableCharacters(this string toConvert)
		{
			// Null and whitespace-only input both give null, not an empty string.
			return String.IsNullOrWhiteSpace(toConvert) ? null : nonPrintableCharactersRegex.Replace(input: toConvert, replacement: String.Empty);
		}

		#endregion Public Methods
	}
}
