using System.Text.RegularExpressions;

namespace BrareTra.RALNOTEC.Models
{
    /// <summary>
    /// What a printer's model or name tells of the device (Printer.DetectIsVirtual).
    /// </summary>
    public static class DeviceHelper
    {
        /// <summary>
        /// True for the model or name of a virtual printer: a driver that writes a file or sends
        /// the job on (PDF, XPS, OneNote, fax) or calls itself virtual.
        /// </summary>
        public static bool IsPAVirtual(string modelOrName)
        {
            return !string.IsNullOrWhiteSpace(modelOrName)
                   && Regex.IsMatch(modelOrName, "virtual|pdf|xps|onenote|fax", RegexOptions.IgnoreCase);
        }
    }
}
