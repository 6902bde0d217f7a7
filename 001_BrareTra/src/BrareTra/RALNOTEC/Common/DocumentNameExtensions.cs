/*
 * Recognizes a fixed-width tag at the start of a document name, where characters 24 and 25 are
 * numeric and character 26 is a hyphen. It can strip the tag or read those two characters as a job
 * id.
 */
using System;

namespace BrareTra.RALNOTEC.Common
{
    internal static class DocumentNameExtensions
    {

        /// <summary>
        /// Trim any system tags that may be attached to the document name.
        /// </summary>
        public static string TrimSpoolIdTag(this string documentName)
        {
            if (HasSpoolIdTag(documentName))
            {
                // Drops the first 27 characters, meaning the whole tag through its hyphen. A
                // tagged name of exactly 27 characters becomes an empty string.
                return documentName.Substring(27);
            }
            else
            {
                return documentName;
            }
        }

        /// <summary>
        /// Check if the document name has a PA system tag applied.
        /// </summary>
        public static bool HasSpoolIdTag(this string documentName)
        {
            // The first 24 characters are not checked. Char.IsNumber also accepts non-ASCII
            // numeric characters, and int.Parse may later reject those.
            return (!string.IsNullOrWhiteSpace(documentName) && documentName.Length >= 27 &&
                Char.IsNumber(documentName[24]) && Char.IsNumber(documentName[25]) && documentName[26] == '-');
        }

        /// <summary>
        /// Decode a RALNOTEC system tag in the document name to extract the job id.
        /// </summary>
        /// <returns>Returns -1 if decode failed.</returns>
        public static int SpoolJobIdFromTag(this string documentName)
        {
            try
            {
                if (documentName != null && documentName.Length >= 27)
                {
                    // This method does not check the hyphen. Example: characters 24 and 25 of "07"
                    // give 7, while "00" gives 0 and falls through to -1. Non-digit characters
                    // make Parse throw, and the catch returns -1.
                    int result = int.Parse(documentName.Substring(24, 2));
                    if (result > 0)
                    {
                        return result;
                    }
                }
                return -1;
            }
            catch
            {
                return -1;
            }
        }
    }
}
