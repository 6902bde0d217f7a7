/*
 * Holds the Google integration settings as a versioned settings blob: registration identifiers,
 * user and robot tokens, an authorising email and flags. Each setter stores its value and then
 * sets XmlForceUpdate. ClearRegistration nulls the four registration values and leaves the flags
 * and AuthUserEmail as they are.
 */
using System.Web;


namespace BrareTra.RALNOTEC.Models
{
    //a class that supports versioning of its xml data.
    public class GoogleSettings : SettingsBlob<GoogleSettings>
    {
        private string m_ProxyId;
        private GoogleSettingsToken m_UserToken;
        private GoogleSettingsToken m_RobotToken;
        private string m_XMPPJabberId;
        private bool m_SelfRegistrationOn;
        private bool m_DeleteJobHistory;
        private string m_AuthUserEmail;
        private bool m_IntegrationEnabled;

        public GoogleSettings()
        {
        }

        public bool IntegrationEnabled
        {
            get { return m_IntegrationEnabled; }
            set { m_IntegrationEnabled = value; XmlForceUpdate = true; }
        }

        /// <summary>
        /// Clearing goes through the properties rather than the fields, so XmlForceUpdate is set as
        /// well.
        /// </summary>
        public void ClearRegistration()
        {
            ProxyId = null;
            XMPPJabberId = null;
            UserToken = null;
            RobotToken = null;
        }

        public string ProxyId
        {
            get { return m_ProxyId; }
            set { m_ProxyId = value; XmlForceUpdate = true; }
        }

        /// <summary>
        /// Only the reference is stored, so changing fields on the token object itself bypasses
        /// this setter and does not set XmlForceUpdate.
        /// </summary>
        public GoogleSettingsToken UserToken
        {
            get { return m_UserToken; }
            set { m_UserToken = value; XmlForceUpdate = true; }
        }

        public GoogleSettingsToken RobotToken
        {
            get { return m_RobotToken; }
            set { m_RobotToken = value; XmlForceUpdate = true; }
        }

        public string XMPPJabberId
        {
            get { return m_XMPPJabberId; }
            set { m_XMPPJabberId = value; XmlForceUpdate = true; }
        }

        public bool SelfRegistrationOn
        {
            get { return m_SelfRegistrationOn; }
            set { m_SelfRegistrationOn = value; XmlForceUpdate = true; }
        }

        public bool DeleteJobHistory
        {
            get { return m_DeleteJobHistory; }
            set { m_DeleteJobHistory = value; XmlForceUpdate = true; }
        }

        public string AuthUserEmail
        {
            get { return m_AuthUserEmail; }
            set { m_AuthUserEmail = value; XmlForceUpdate = true; }
        }
    }

}
