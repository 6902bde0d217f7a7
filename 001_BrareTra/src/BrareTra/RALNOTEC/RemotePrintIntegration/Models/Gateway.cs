/*
 * Holds one URL string; it defines no other members or behavior.
 */
using Newtonsoft.Json;

namespace BrareTra.RALNOTEC.RemotePrintIntegration.Models
{
    public class Gateway
    {
        public string Url { get; set; }
    }
}
