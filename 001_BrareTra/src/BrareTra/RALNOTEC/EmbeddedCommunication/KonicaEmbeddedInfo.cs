namespace BrareTra.RALNOTEC.EmbeddedCommunication
{
    /// <summary>
    /// A Konica Minolta device's configuration as the KM screen shows it: the Konica server and the
    /// address it was registered through, and the authentication application the server has
    /// installed on it (none: not installed).
    /// </summary>
    public class KonicaEmbeddedInfo
    {
        public int DeviceId { get; set; }

        public string MFPHostOrIP { get; set; }

        public string IUMKonicaServer { get; set; }

        public bool Installed { get; set; }

        public int AppNumber { get; set; }
    }
}
