/*
 * Converts email server settings to and from an XML string for database storage, carrying a
 * version number alongside the settings inherited from the base type. ToXml writes each setting as
 * an attribute of an EmailServerSettings element inside a BrareTra root. FromXml reads that shape
 * back into a new instance and falls back to a default for any missing attribute. Copy carries the
 * version across, because the copy constructor only passes the source to the base type.
 */
using System;
using System.Xml;
using System.Xml.Linq;


namespace BrareTra.RALNOTEC.Models
{
    //a class that supports versioning of its xml data.
    class EmailServerSettingsBlob : EmailServerSettings, ISettingsBlob<EmailServerSettingsBlob>, IModelValidate
    {
        /// <summary>
        /// Written to the XmlVersion attribute and read back from it; zero when a parsed document
        /// has no readable value.
        /// </summary>
        private int m_XmlVersion;
        private bool m_XmlForceUpdate;

        //
        // CLASS CONSTRUCTION
        //
        public EmailServerSettingsBlob()
            : base()
        {
        }
        public EmailServerSettingsBlob(EmailServerSettings copyFrom)
            : base(copyFrom)
        {
        }

        //
        // INTERFACE ISETTINGSBLOB METHODS
        //
        public int XmlVersion
        {
            get { return m_XmlVersion; }
            set { m_XmlVersion = value; }
        }

        public bool XmlForceUpdate
        {
            get { return m_XmlForceUpdate; }
        }

        //
        // EmailServerSettings structure is stored as XML in the database. 
        //
        public EmailServerSettingsBlob FromXml(string xml)
        {
            var xDoc = XDocument.Parse(xml);
            // Accepts both the wrapped form ToXml produces,
            // <BrareTra><EmailServerSettings/></BrareTra>, and a document whose root is the
            // settings element itself; XDocument.Parse above throws on malformed XML.
            var root = xDoc.Root.Element("EmailServerSettings") ?? xDoc.Root;

            var xVersion = root.Attribute("XmlVersion");
            var xFromName = root.Attribute("FromName");
            var xFromAddress = root.Attribute("FromAddress");
            var xEmailEnabled = root.Attribute("EmailEnabled");
            var xAuthenticationRequired = root.Attribute("AuthenticationRequired");
            var xUsername = root.Attribute("Username");
            var xPassword = root.Attribute("Password");
            var xSmtpServer = root.Attribute("SmtpServer");
            var xPort = root.Attribute("Port");

            short sPort, sXmlVersion;

            // Defaults kept for any attribute that is absent: version 0, null strings, false flags
            // and port 125.
            var Version = 0;
            string FromName = null;
            string FromAddress = null;
            bool EmailEnabled = false;
            bool AuthenticationRequired = false;
            string Username = null;
            string Password = null;
            string SmtpServer = null;
            ushort Port = 125;

            // Text that is not a whole number in the signed 16-bit range leaves Version at 0.
            if (xVersion != null)
                if (Int16.TryParse(xVersion.Value, out sXmlVersion)) 
                    Version = sXmlVersion;
            if (xFromName != null) FromName = xFromName.Value;
            if (xFromAddress != null) FromAddress = xFromAddress.Value;
            // Convert.ToBoolean accepts only "True" or "False" in any case, so any other text
            // throws FormatException and the whole parse fails.
            if (xEmailEnabled != null) EmailEnabled = Convert.ToBoolean(xEmailEnabled.Value);
            if (xAuthenticationRequired != null) AuthenticationRequired = Convert.ToBoolean(xAuthenticationRequired.Value);
            if (xUsername != null) Username = xUsername.Value;
            if (xPassword != null) Password = xPassword.Value;
            if (xSmtpServer != null) SmtpServer = xSmtpServer.Value;
            // Port is parsed as a signed 16-bit value, so "70000" fails and keeps 125, while "-1"
            // parses and is cast to ushort, giving 65535.
            if (xPort != null) 
                if (Int16.TryParse(xPort.Value, out sPort))
                    Port = (ushort)sPort;

            // The result is a fresh object; the instance FromXml is called on is left unchanged.
            EmailServerSettingsBlob svr = new EmailServerSettingsBlob();
            svr.XmlVersion = Version;
            svr.EmailEnabled = EmailEnabled;
            svr.FromName = FromName;
            svr.FromAddress = FromAddress;
            svr.AuthenticationRequired = AuthenticationRequired;
            svr.Username = Username;
            svr.Password = Password;
            svr.SmtpServer = SmtpServer;
            svr.Port = Port;

            return svr;
        }

        //
        // UTILITY EmailServerSettings METHODS
        // Converts this class to an XML string for storage.
        //
        public string ToXml()
        {
            XmlDocument doc = new XmlDocument();
            var xml = doc.CreateXmlDeclaration("1.0", null, null);
            // This root wraps the settings element, the shape FromXml looks for first.
            var root = doc.CreateElement("BrareTra");
            var elm = doc.CreateElement("EmailServerSettings");
            var sXmlVersion = UI.ClassWebHelper.GetIntegerString((Int32)XmlVersion);
            var sFromName = UI.ClassWebHelper.GetStringValue(FromName);
            var sFromAddress = UI.ClassWebHelper.GetStringValue(FromAddress);
            var sEmailEnabled = UI.ClassWebHelper.GetStringValue(EmailEnabled);
            var sAuthenticationRequired = UI.ClassWebHelper.GetStringValue(AuthenticationRequired);
            var sUsername = UI.ClassWebHelper.GetStringValue(Username);
            var sPassword = UI.ClassWebHelper.GetStringValue(Password);
            var sSmtpServer = UI.ClassWebHelper.GetStringValue(SmtpServer);
            var sPort = UI.ClassWebHelper.GetIntegerString((UInt16)Port);

            elm.SetAttribute("XmlVersion", sXmlVersion);
            elm.SetAttribute("FromName", sFromName);
            elm.SetAttribute("FromAddress", sFromAddress);
            elm.SetAttribute("EmailEnabled", sEmailEnabled);
            elm.SetAttribute("AuthenticationRequired", sAuthenticationRequired);
            elm.SetAttribute("Username", sUsername);
            elm.SetAttribute("Password", sPassword);
            elm.SetAttribute("SmtpServer", sSmtpServer);
            elm.SetAttribute("Port", sPort);

            root.AppendChild(elm);
            doc.AppendChild(root);
            // OuterXml returns the whole document as one string, with each setting as an attribute
            // of the inner element.
            var xmlStr = doc.OuterXml;
            return xmlStr;
        }

        //
        // COPY METHOD
        //
        public new EmailServerSettingsBlob Copy()
        {
            EmailServerSettingsBlob ret = new EmailServerSettingsBlob(this);
            // XmlVersion belongs to this class rather than the base, so without this line the copy
            // would report version 0.
            ret.XmlVersion = this.XmlVersion;
            return ret;
        }

    }
}
