/*
 * Holds a licence's key, seat count and universal code; a null universal code marks an embedded
 * licence.
 */
using NLog;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Licensing
{
    internal sealed partial class LicenseSettings
    {
        public string Key { get; internal set; }
        public int Seats { get; internal set; }
        /// <summary>
        /// The universal code of the licence; none means an embedded licence.
        /// </summary>
        public string UniversalCode { get; internal set; }
        public bool IsEmbedded => UniversalCode == null;
    }
}
