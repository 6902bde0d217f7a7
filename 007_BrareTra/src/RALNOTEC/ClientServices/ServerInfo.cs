/*
 * Pairs a server host with its default payload path.
 */
namespace BrareTra.RALNOTEC.ClientServices
{
    public class ServerInfo
    {
        public string Host { get; set; }

        public string DefaultPayloadPath { get; set; }
    }
}
