/*
 * Versioned settings blob for the Torvibex integration, holding an enable flag, a filter string
 * and a key. Each setter stores its value and then sets XmlForceUpdate.
 */
namespace BrareTra.RALNOTEC.Models
{
    public class TorvibexSettings : SettingsBlob<TorvibexSettings>
    {
        private bool m_IntegrationEnabled;
        private string m_Filter;
        private string m_TorvibexKey;

        public TorvibexSettings()
        {
        }

        public bool IntegrationEnabled
        {
            get { return m_IntegrationEnabled; }
            set { m_IntegrationEnabled = value; XmlForceUpdate = true; }
        }

        public string Filter
        {
            get { return m_Filter; }
            set { m_Filter = value; XmlForceUpdate = true; }
        }

        public string TorvibexKey
        {
            get { return m_TorvibexKey; }
            set { m_TorvibexKey = value; XmlForceUpdate = true; }
        }

    }
}
