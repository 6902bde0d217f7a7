using System;
using System.Text.RegularExpressions;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Jobs.ShipmentUpload
{
    public static class HtmlSanitizing
    {
        private static readonly Regex Tag = new Regex("<[^>]*>");

        /// <summary>The text with every HTML tag taken out (a rule's messages are shown as plain text).</summary>
        public static string SanitizeHtmlStrict(this string text)
        {
            return text == null ? null : Tag.Replace(text, "");
        }

        private static readonly Regex UnsafeElement = new Regex(@"<(script|style|iframe|object|embed)\b[^>]*>.*?</\1\s*>|<(script|style|iframe|object|embed)\b[^>]*>", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        private static readonly Regex UnsafeAttribute = new Regex(@"\s+(on\w+|(href|src)\s*=\s*[""']?\s*javascript:)[^\s>]*(\s*=\s*(""[^""]*""|'[^']*'|[^\s>]*))?", RegexOptions.IgnoreCase);

        /// <summary>
        /// The text with its tags and their attributes kept but for scripts, styles and embedded objects, event
        /// handler attributes and javascript: links (an e-mail action's body).
        /// </summary>
        public static string SanitizeHtmlAllowAttributesRelaxed(this string text)
        {
            return text == null ? null : Tag.Replace(UnsafeElement.Replace(text, ""), tag => UnsafeAttribute.Replace(tag.Value, ""));
        }
    }

    /// <summary>The application's shared helpers, as the action mappers reach them.</summary>
    public static class PAApp
    {
        public static class EnumHelper
        {
            /// <summary>The value's text in the site's resources (EnumTranslator), else its name.</summary>
            public static string GetLocalizedEnumDescription(Enum value)
            {
                return EnumTranslator.Translate(value);
            }
        }
    }
}
