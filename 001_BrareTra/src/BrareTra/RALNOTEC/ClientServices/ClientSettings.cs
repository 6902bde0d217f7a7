using System;
using System.Xml.Serialization;
using System.ComponentModel;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.ClientServices
{
    /// <summary>
    /// The client settings
    /// </summary>
    [Serializable]
    public class ClientSettings : CommonSettings
    {
        private PAAuthenticationOption _AuthenticationType;
        /// <summary>
        /// Gets or sets the authentication type.
        /// </summary>
        /// <value>The authentication type.</value>
        [XmlIgnore]
        public PAAuthenticationOption AuthenticationType
        {
            get { return _AuthenticationType; }
            set { _AuthenticationType = value; }
        }

        /// <summary>
        /// Holds the enum as its integer value in the AuthenticationType XML element, while the
        /// enum property itself is ignored by XmlSerializer. Renaming the element breaks existing
        /// settings files.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), 
        XmlElement("AuthenticationType"), 
        Browsable(false)]
        public Int32 AuthenticationTypeSerialize
        {
            // The cast is unchecked, so an integer with no matching PAAuthenticationOption member
            // is kept as it is and can reach callers.
            get { return (int) _AuthenticationType; }
            set { _AuthenticationType = (PAAuthenticationOption) value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to always use early pre-emptive authentication
        /// If _PreAuthRequired is false then _AlwaysPreAuth is irrelavent
        /// If _PreAuthRequired is true then _AlwaysPreAuth determines whether the user declined authentication has created a session.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [always attempt authentication first]; otherwise, <c>false</c>.
        /// </value>
        public bool AlwaysPopEarly { get; set; }

        /// <summary>
        /// If a JobDocument has no associated user and we require authentication before release
        /// and pop the login page at this point.
        /// </summary>
        public bool AlwaysPopSecure { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [monitor local spooler].
        /// </summary>
        /// <value><c>true</c> if [monitor local spooler]; otherwise, <c>false</c>.</value>
        public bool MonitorLocalSpooler { get; set; }

        /// <summary>
        /// Enables the possibility of having a non-local spooler server to start a presence session
        /// </summary>
        public bool ListenForRemoteSpooler { get; set; }
        
        /// <summary>
        /// If true display a BrareTra client tray icon
        /// </summary>
        public bool DisplayClientTrayIcon { get; set; }

        /// <summary>
        /// Whether the desktop client shows the job's messages as notifications, and with the
        /// print server's name in front.
        /// </summary>
        public bool ShowDesktopNotifications { get; set; }

        public bool IncludeMachineNameInNotifications { get; set; }

        /// <summary>
        /// Whether the desktop client hides a job's document name when it asks about the job.
        /// </summary>
        public bool IsConfidentialityEnabled { get; set; }

        /// <summary>
        /// Should we handle legacy third party job type as server print jobs
        /// </summary>
        public bool SupportThirdPartyJobs { get; set; }

        /// <summary>
        /// TrackNormal is the value kept when the DisconnectedJobOption element is absent from the
        /// XML, because the serializer then never calls the setter.
        /// </summary>
        private PADisconnectedOption _DisconnectedJobOption = PADisconnectedOption.TrackNormal;
        /// <summary>
        /// Gets or sets the disconnected job option.
        /// </summary>
        /// <value>The disconnected job option.</value>
        [XmlIgnore]
        public PADisconnectedOption DisconnectedJobOption
        {
            get { return _DisconnectedJobOption; }
            set { _DisconnectedJobOption = value; }
        }

        /// <summary>
        /// Stored as an integer under the DisconnectedJobOption element. This works together with
        /// the ignored enum property so that only one element is written.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never),
        XmlElement("DisconnectedJobOption"),
        Browsable(false)]
        public Int32 DisconnectedJobOptionSerialize
        {
            get { return (int) _DisconnectedJobOption; }
            // An unknown integer is cast without checks, so the enum can hold a value outside its
            // defined members.
            set { _DisconnectedJobOption = (PADisconnectedOption) value; }
        }

        /// <summary>
        /// Gets or sets the disconnected jobs old in hours.
        /// </summary>
        /// <value>The disconnected jobs old in hours.</value>
        public int DisconnectedJobsOldIn { get; set; }

        /// <summary>
        /// Gets or sets the disconnected jobs mesg.
        /// </summary>
        /// <value>The disconnected jobs mesg.</value>
        public string DisconnectedJobsMesg { get; set; }

        /// <summary>
        /// Gets or sets the license valid.
        /// </summary>
        /// <value>The license valid.</value>
        public bool LicenseValid { get; set; }

        /// <summary>
        /// With no initializer and no XML element, this is the default (zero)
        /// PALicenseViolationResponse value.
        /// </summary>
        private PALicenseViolationResponse _LicenseResponse;
        /// <summary>
        /// Gets or sets the license response.
        /// </summary>
        /// <value>The license response.</value>
        [XmlIgnore]
        public PALicenseViolationResponse LicenseResponse
        {
            get { return _LicenseResponse; }
            set { _LicenseResponse = value; }
        }

        /// <summary>
        /// Gets or sets the license response serialize.
        /// </summary>
        /// <value>The license response serialize.</value>
        [EditorBrowsable(EditorBrowsableState.Never),
        XmlElement("LicenseResponse"),
        Browsable(false)]
        public Int32 LicenseResponseSerialize
        {
            // Changing the order or numbering of PALicenseViolationResponse members changes what
            // saved settings mean, because only the number is stored.
            get { return (Int32) _LicenseResponse; }
            set { _LicenseResponse = (PALicenseViolationResponse)value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [pre-authentication required].
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [pre-authentication required]; otherwise, <c>false</c>.
        /// </value>
        public bool PreAuthenticationRequired { get; set; }
    }
}
