using System.ComponentModel;
using Newtonsoft.Json;
using System.Xml.Serialization;
using BrareTra.RALNOTEC.Serialization;

namespace BrareTra.RALNOTEC.ClientServices
{
    /// <summary>
    /// Describes a release queue server and its health.
    /// </summary>
    public class ReleaseQueue
    {
        /// <summary>
        /// Gets or sets this fake release queue's queue ID. Leave it zero to specify the localhost
        /// </summary>
        public int QueueId { get; set; }

        /// <summary>
        /// The friendly name of the release queue server
        /// </summary>
        public string FriendlyName { get; set; }

        /// <summary>
        /// Gets or sets the release queue's connection string
        /// </summary>
        public string QueueServerName { get; set; }

        /// <summary>
        /// Gets or sets the release queue's URL
        /// </summary>
        public string QueueServerUrl { get; set; }

        /// <summary>
        /// Unknown until a health check assigns a value, so a queue that has never been checked is
        /// not reported as healthy.
        /// </summary>
        private FenvoVoQueueHealth _health = FenvoVoQueueHealth.Unknown;
        /// <summary>
        /// Gets or sets the overall health of this release queue
        /// </summary>
        [XmlIgnore()]
        public FenvoVoQueueHealth Health
        {
            get { return _health; }
            set { _health = value; }
        }

        /// <summary>
        /// Because it is an XMLElement, the Health cannot be accessed to set the value of the integer behind it
        /// This will cast the value as an XMLElement so it can be set, but not read
        /// </summary>
        [XmlElement("Health"), Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public int HealthSerialize
        {
            // Health crosses XML as its integer value under the element name "Health". The setter
            // casts without a range check, so values a newer server adds still deserialize.
            get { return (int)_health; }
            set { _health = (FenvoVoQueueHealth)value; }
        }
    }
}
