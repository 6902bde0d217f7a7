namespace BrareTra.RALNOTEC.Models
{
    public partial class NetworkSettings : SettingsBlob<NetworkSettings>
    {
        public NetworkSettings()
        {
        }

        /// <summary>
        /// Network sign-in settings, stored through SettingsBlob. Web sign-in defaults to card,
        /// with single-factor sign-in allowed and SSL required.
        /// </summary>
        public PANetworkType NetworkType { get; set; }
        public int TokenExpiry { get; set; }
        public PAAuthenticationOption WebAuthOption { get; set; } = PAAuthenticationOption.CardReader;
        public bool AllowSingleFactor { get; set; } = true;
        public bool RequireSSL { get; set; } = true;
        public string PINLabel { get; set; }
        public string PINPasswordLabel { get; set; }
        public CardReaderSettings ReaderSettings { get; set; }
        public ActiveDirectorySettings DirectorySettings { get; set; }
        /// <summary>
        /// How the web login decides who may sign in (AuthenticationController).
        /// </summary>
        public Managers.NetworkAudit.NetworkSecurity NetworkSecurity { get; set; } = new Managers.NetworkAudit.NetworkSecurity();

        /// <summary>
        /// Always true, so the base class is told to force the XML update on every save.
        /// </summary>
        public override bool XmlForceUpdate => true;

        public override ValidateResult Validate()
        {
            return null;
        }
    }
}
