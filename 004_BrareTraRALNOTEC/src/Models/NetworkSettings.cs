namespace BrareTra.RALNOTEC.Models
{
    /// <summary>
    /// Sub-settings to system settings
    /// </summary>
    public class NetworkSettings : SettingsBlob<NetworkSettings>
    {
        #region Fields
        /// <summary>
        /// Validate on NetworkUser treats this same default as "not set". Settings that keep it
        /// give users an Any() network type unless the caller supplies one.
        /// </summary>
        private PANetworkType _NetworkType = APITools.InternalNetworks.Any();
        /// <summary>
        /// A value of 0 stands for the default token lifetime, not a lifetime of zero minutes.
        /// </summary>
        private int _TokenExpiry = 0;
        /// <summary>
        /// The default sign-in mode is the card reader.
        /// </summary>
        private PAAuthenticationOption _WebAuthOption = PAAuthenticationOption.CardReader;
        private bool _AllowSingleFactor = false;
        private bool _RequireSSL = false;
        /// <summary>
        /// The sub-settings are created here so ReaderSettings and DirectorySettings are non-null
        /// on a new instance. Their setters still accept null.
        /// </summary>
        private CardReaderSettings _ReaderSettings = new CardReaderSettings();
        private ActiveDirectorySettings _DirectorySettings = new ActiveDirectorySettings();

        /// <summary>
        /// Defines some 'texts' that will be displayed with the PIN entry for user instructions
        /// This is not part of the PIN, it is informational for users to know what to enter
        /// </summary>
        private string _PINLabel = "Enter the PIN as displayed:";
        /// <summary>
        /// Defines a label that will be displayed on the push button to submit the PIN (may be empty if not required)
        /// </summary>
        private string _PINPasswordLabel = string.Empty;
        #endregion

        #region Properties
        /// <summary>
        /// Get the network type, default is <see cref="APITools.InternalNetworks"/>
        /// </summary>
        public PANetworkType NetworkType { get => _NetworkType; set => _NetworkType = value; }
        /// <summary>
        /// Get the amount of minutes before a token expires, whether it is from an external API source or internally generated
        /// </summary>
        /// <remarks>Uses ApplicationSettings.Web.TokenExpiry or 0 for default</remarks>
        public int TokenExpiry { get => _TokenExpiry; set => _TokenExpiry = value; }
        /// <summary>
        /// Web authentication mode, whether single factor or multi-factor
        /// </summary>
        public PAAuthenticationOption WebAuthOption { get => _WebAuthOption; set => _WebAuthOption = value; }
        /// <summary>
        /// Get/Set allow single-factor authentication
        /// </summary>
        public bool AllowSingleFactor { get => _AllowSingleFactor; set => _AllowSingleFactor = value; }
        /// <summary>
        /// Get/Set require SSL from web applications
        /// </summary>
        public bool RequireSSL { get => _RequireSSL; set => _RequireSSL = value; }
        /// <summary>
        /// Get/Set the PIN instruction label
        /// </summary>
        public string PINLabel { get => _PINLabel; set => _PINLabel = value; }
        /// <summary>
        /// Get/Set the PIN login button label (set to empty to not display, meaning submit on PIN entry)
        /// </summary>
        public string PINPasswordLabel { get => _PINPasswordLabel; set => _PINPasswordLabel = value; }
        /// <summary>
        /// Gets the inner settings relating to card reader options
        /// </summary>
        public CardReaderSettings ReaderSettings { get => _ReaderSettings; set => _ReaderSettings = value; }
        /// <summary>
        /// Gets the inner settings relating to directory services options
        /// </summary>
        public ActiveDirectorySettings DirectorySettings { get => _DirectorySettings; set => _DirectorySettings = value; }
        #endregion

        #region Methods
        /// <summary>
        /// Validates the network settings
        /// </summary>
        public override ValidateResult Validate() { return Validate(false); }

        /// <summary>
        /// XmlForceUpdate is always true for this blob, as required by the SettingsBlob base class.
        /// </summary>
        public override bool XmlForceUpdate => true;
        #endregion
    }
}
