namespace BrareTra.RALNOTEC.Models
{
    /// <summary>
    /// What Printer reads from its port and its configuration: the port engine over Port, and the
    /// printer's configuration setting that its colour and duplex flags depend on.
    /// </summary>
    public partial class Printer
    {
        /// <summary>
        /// The port string read by the port engine (kind of port, IP address and TCP port).
        /// </summary>
        public PersistentClientLib.CPortEngine CPortEngine => new PersistentClientLib.CPortEngine(Port);

        /// <summary>
        /// Whether the device's verified capabilities (colour, duplex) are used; on unless turned
        /// off for the printer.
        /// </summary>
        public bool ConfigurationSetting { get; set; } = true;
    }
}
