using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;

namespace BrareTra.RALNOTEC.Core.Extensions
{
    public static class EnumFriendlyNameExtensions
    {
        /// <summary>
        /// The member's display name (ASP.EnumUtils), its words apart: CarriageReturnLineFeed as
        /// "Carriage Return Line Feed".
        /// </summary>
        public static string GetFriendlyName(this Enum value)
        {
            return Regex.Replace(ASP.EnumUtils.GetDisplayName(value), "(?<=[a-z])(?=[A-Z])", " ");
        }
    }
}

namespace BrareTra.RALNOTEC.Core.Extensions.String
{
    /// <summary>
    /// The SHA-1 hash of a text (its UTF-8 bytes) in lower-case hex, as a report widget's request
    /// carries it beside its URL.
    /// </summary>
    public static class Sha1
    {
        public static string Encode(string text)
        {
            using (var sha1 = SHA1.Create())
                return string.Concat(sha1.ComputeHash(Encoding.UTF8.GetBytes(text ?? string.Empty)).Select(b => b.ToString("x2")));
        }
    }
}

namespace BrareTra.RALNOTEC.Web.Reports
{
    /// <summary>
    /// The report parts a page's report widget (Html.WidgetReport) loads.
    /// </summary>
    public enum ReportFile
    {
        /// <summary>A fixed width export's column widths.</summary>
        FixedWidthFileFormat
    }
}
