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
