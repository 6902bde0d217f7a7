using System.Linq;
using System.Text.RegularExpressions;

namespace BrareTra.RALNOTEC.Common
{
    /// <summary>
    /// Extensions that are specialized for dealing with Document Names.
    /// </summary>
    internal static class DocumentNameExtensions
    {
        /// <summary>
        /// Checks to see if the spool id tag prefix in the
        /// document name.
        /// </summary>
        /// <param name="documentName"></param>
        /// <returns></returns>
        public static string TrimSpoolIdTag(this string documentName)
        {
            string trimmed = documentName;
            const string tagPattern = @"^(?:[0-9]{1,16}\|)(.*)";
            const RegexOptions regexOptions = RegexOptions.Compiled;
            
            var match = Regex.Match(documentName, tagPattern, regexOptions);
            if(match.Success)
            {
                trimmed = match.Groups[1].Value;
            }
            return trimmed;
        }

        public static bool HasSpoolIdTag(this string documentName)
        {
            bool hasSpoolIdTag = false;
            
            // The pattern is anchored at the start, so a digits-and-pipe sequence later in the
            // name is not a tag.
            const string tagPattern = @"^(?:[0-9]{1,16}\|)";
            const RegexOptions regexOptions = RegexOptions.Compiled;

            hasSpoolIdTag = Regex.IsMatch(documentName, tagPattern, regexOptions); 

            return hasSpoolIdTag;
        }

        /// <summary>
        /// Converts the document name from the OS driver associated spool job.
        /// This value will be zero if the spool id tag is not properly formatted.
        /// </summary>
        /// <param name="documentName"></param>
        /// <returns></returns>
        public static int SpoolJobIdFromTag(this string documentName)
        {
            int? job = 0;
            const string tagPattern = @"^(?:([0-9]{1,16})\|)";
            const RegexOptions regexOptions = RegexOptions.Compiled;

            var match = Regex.Match(documentName, tagPattern, regexOptions);
            if (match.Success)
            {
                // Up to 16 digits are accepted but an int holds fewer, so a tag like
                // "9999999999|x" gives 0 when ToInt returns null; "42|x" gives 42.
                job = match.Groups[1].Value.ToInt(null);
            }

            return job.HasValue ? job.Value : 0;
        }
    }
}
