/*
 * Defines the XML shape of a solution element for XmlSerializer. Each public property becomes a
 * child element named exactly after the property, and solutionGroups becomes a groups element
 * holding one group element for each SolutionGroup.
 */
using System.Xml.Serialization;

namespace BrareTra.RALNOTEC.LexmarkRegistration.Models
{
    [XmlRoot("solution")]
    public class LoginSolution
    {
        /// <summary>
        /// The int fields default to 0, and XmlSerializer always writes int properties, so an unset
        /// one still appears as 0; a null string property is left out of the output.
        /// </summary>
        private int datasize;
        private string data;
        private int network;
        private int reqCredentials;
        private int reqUAD;
        private string robPath;
        private string serverUrl;
        private SolutionGroup[] groups;
        private string _translations;

        /// <summary>
        /// The @ lets the C# keyword dynamic serve as the property and element name; its value is
        /// stored in datasize.
        /// </summary>
        public int @dynamic
        {
            get => datasize;
            set
            {
                datasize = value;
            }
        }

        /// <summary>
        /// Field names do not match the properties: name is stored in data and req_network in
        /// network.
        /// </summary>
        public string name
        {
            get => data;
            set
            {
                data = value;
            }
        }

        public int req_credentials
        {
            get => reqCredentials;
            set
            {
                reqCredentials = value;
            }
        }

        public int req_network
        {
            get => network;
            set
            {
                network = value;
            }
        }

        public int req_user_at_device
        {
            get => reqUAD;
            set
            {
                reqUAD = value;
            }
        }

        public string rob_path
        {
            get => robPath;
            set
            {
                robPath = value;
            }
        }

        public string url
        {
            get => serverUrl;
            set
            {
                serverUrl = value;
            }
        }

        /// <summary>
        /// A null array is left out of the output, while an empty array produces an empty groups
        /// element.
        /// </summary>
        [XmlArrayItem("group")]
        [XmlArray("groups")]
        public SolutionGroup[] solutionGroups
        {
            get => groups;
            set
            {
                groups = value;
            }
        }

        public string translations
        {
            get => _translations;
            set
            {
                _translations = value;
            }
        }
    }
}
