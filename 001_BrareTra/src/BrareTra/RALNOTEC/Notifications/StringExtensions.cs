using System.Text.RegularExpressions;

namespace BrareTra.RALNOTEC.Notifications
{
    internal static class StringExtensions
    {
        private static readonly Regex ScriptElement = new Regex(@"<script\b[^>]*>.*?</script\s*>", RegexOptions.IgnoreCase | RegexOptions.Singleline);

        /// <summary>
        /// A mail's HTML body with its script elements taken out; null gives an empty body.
        /// </summary>
        public static string Sanitize(this string text)
        {
            return ScriptElement.Replace(text ?? string.Empty, string.Empty);
        }
    }
}
