/*
 * Describes a printer by name and host, and whether its connection is remote.
 */
namespace BrareTra.RALNOTEC.ClientServices
{
    public class SpoolPrinterBasic
    {
        public string Name { get; set; }
        public string Host { get; set; }
        public bool IsRemoteConnection { get; set; }
    }
}
