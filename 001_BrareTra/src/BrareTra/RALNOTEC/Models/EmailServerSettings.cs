namespace BrareTra.RALNOTEC.Models
{
    /// <summary>
    /// Declares IModelValidate, yet no validation logic appears in this class's own members.
    /// </summary>
    public class EmailServerSettings : IModelValidate
    {
        public string EmailAddressNotifications
        {
            get;
            set;
        }

        public string EmailAddressSystem
        {
            get;
            set;
        }

        public string EmailServer
        {
            get;
            set;
        }

        /// <summary>
        /// ushort limits the port to 0–65535; zero is not rejected here.
        /// </summary>
        public ushort EmailServerPort
        {
            get;
            set;
        }

        public string EmailServerLogin
        {
            get;
            set;
        }

        public string EmailServerPassword
        {
            get;
            set;
        }

        public bool EmailServerRequiresSSL
        {
            get;
            set;
        }

        public string EmailSystemUrl
        {
            get;
            set;
        }
        public ValidateResult Validate()
        {
            return new ValidateResult();
        }

        /// <summary>
        /// The settings under the names the mail sender reads: the system address sends, the
        /// server's SSL flag picks the security type; no sender alias is stored.
        /// </summary>
        public string Sender => EmailAddressSystem;
        [System.Xml.Serialization.XmlIgnore]
        public string Alias { get; set; }
        public string Server => EmailServer;
        public int Port => EmailServerPort;
        public SecurityType SecurityType => EmailServerRequiresSSL ? SecurityType.Default : SecurityType.Anonymous;

        /// <summary>
        /// The settings under the names the notification service fills them by.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public string EmailServerHost { get { return EmailServer; } set { EmailServer = value; } }
        [System.Xml.Serialization.XmlIgnore]
        public bool EmailServerSSL { get { return EmailServerRequiresSSL; } set { EmailServerRequiresSSL = value; } }
        [System.Xml.Serialization.XmlIgnore]
        public string EmailServerUsername { get { return EmailServerLogin; } set { EmailServerLogin = value; } }
        [System.Xml.Serialization.XmlIgnore]
        public string EmailFrom { get { return EmailAddressSystem; } set { EmailAddressSystem = value; } }
    }

    /// <summary>
    /// How the mail client meets the server: Default over SSL, Anonymous in the clear.
    /// </summary>
    public enum SecurityType
    {
        Default,
        Anonymous
    }
}
