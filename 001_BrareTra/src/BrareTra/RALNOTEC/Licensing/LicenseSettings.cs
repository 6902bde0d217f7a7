using NLog;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Licensing
{
    internal sealed partial class LicenseSettings
    {
        public string Key { get; internal set; }
        public int Seats { get; internal set; }
        public bool IsEmbedded => UniversalCode == null;
    }
}
