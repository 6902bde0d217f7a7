/*
 * Client configuration that extends CommonSettings with authentication, spooler, tray-icon,
 * disconnected-job and license options, marked serializable for XML. Each enum-typed setting is
 * paired with an int property: the enum property is excluded by XmlIgnore, and the int twin is
 * written under the enum's own element name, so the XML holds the numeric value. Reading the int
 * back casts it straight to the enum, and C# accepts any int in that cast, even one with no named
 * member.
 */
namespace BrareTra.RALNOTEC.ClientServices
{
    using BrareTra.RALNOTEC.Models;
    using System;
    using System.ComponentModel;
    using System.Xml.Serialization;
    [Serializable]
    public class ClientSettings : CommonSettings {
        [XmlIgnore]
        public PAAuthenticationOption AuthenticationType { get; set; }
        /// <summary>
        /// Hidden from property grids and IntelliSense so that code works with the enum property;
        /// this int only exists for serialization.
        /// </summary>
        [Browsable(false)]
        [XmlElement("AuthenticationType")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public int AuthenticationTypeSerialize {
            get {
                return (int)AuthenticationType;
            }
            set {
                AuthenticationType = (PAAuthenticationOption)value;
            }
        }

        public bool AlwaysPopEarly { get; set; }

        public bool AlwaysPopSecure { get; set; }

        public bool MonitorLocalSpooler { get; set; }

        public bool ListenForRemoteSpooler { get; set; }

        public bool DisplayClientTrayIcon { get; set; }

        public bool SupportThirdPartyJobs { get; set; }

        [XmlIgnore]
        public PADisconnectedOption DisconnectedJobOption { get; set; }
        /// <summary>
        /// Same int-backed pattern as AuthenticationTypeSerialize, keeping the XML element name
        /// DisconnectedJobOption.
        /// </summary>
        [Browsable(false)]
        [XmlElement("DisconnectedJobOption")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public int DisconnectedJobOptionSerialize {
            get {
                return (int)DisconnectedJobOption;
            }
            set {
                DisconnectedJobOption = (PADisconnectedOption)value;
            }
        }
        public int DisconnectedJobsOldIn { get; set; }
        public string DisconnectedJobsMesg { get; set; }

        public bool LicenseValid { get; set; }

        [XmlIgnore]
        public PALicenseViolationResponse LicenseResponse { get; set; }

        /// <summary>
        /// Same pattern again; the XML element stays LicenseResponse while its content is the
        /// enum's numeric value.
        /// </summary>
        [Browsable(false)]
        [XmlElement("LicenseResponse")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public int LicenseResponseSerialize {
            get {
                return (int)LicenseResponse;
            }
            set {
                LicenseResponse = (PALicenseViolationResponse)value;
            }
        }

        public bool PreAuthenticationRequired { get; set; }
    }
}
