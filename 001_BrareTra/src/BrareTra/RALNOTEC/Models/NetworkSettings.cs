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
        /// A job type's charge code (ISettingsService.GetChargeCode); not kept with the settings.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public TransactionCode ChargebackCodes { get; set; }

        /// <summary>
        /// The domain account the directory searches and the embedded devices' agents sign in with:
        /// DirectorySettings' DomainUsername and DomainPassword (empty while none is kept).
        /// </summary>
        public DomainInformation DomainAuthentication
        {
            get { return new DomainInformation { DomainUsername = DirectorySettings?.DomainUsername ?? "", DomainPassword = DirectorySettings?.DomainPassword ?? "" }; }
        }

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
