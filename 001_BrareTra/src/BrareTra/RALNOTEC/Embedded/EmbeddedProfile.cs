using BrareTra.RALNOTEC.Models;
using System;

namespace BrareTra.RALNOTEC.Embedded
{
    /// <summary>
    /// Provides a generic base implementation for profiles, with custom object support. Allows the protocol implementation DLL to store additional data required for its implementation. This is not directly stored into the database, but amalgamated into the PAProfileSettings table. For self-describing types, includes serialization with XmlSerializer, however this does not handle serializing proprietary types such as CJaDeviceConfigurationIdentifier as built for Xerox systems, at present.
    /// </summary>
    public abstract class EmbeddedProfile : IEmbedded, IModelValidate
    {
        int _copierProfileId;
        string _profileName;
        EmbeddedConfiguration _configuration;
        
        public int CopierProfileId
        {
            get { return _copierProfileId; }
            set { _copierProfileId = value; }
        }

        public string Name
        {
            get { return _profileName; }
            set { _profileName = value; }
        }

        public EmbeddedConfiguration Configuration
        {
            get { return _configuration; }
            protected set { _configuration = value; }
        }

        /// <summary>
        /// Same value as CopierProfileId, exposed under the IEmbedded name.
        /// </summary>
        public int EmbeddedId
        {
            get { return _copierProfileId; }
        }

        public virtual ValidateResult Validate()
        {
            ValidateResult result = new ValidateResult();

            if (string.IsNullOrEmpty(_profileName))
                result.AddError("Name must be specified.", "Name");

            // Zero passes as a valid ID; only negative values are rejected.
            if (_copierProfileId < 0)
                result.AddError("Profile ID must be specified.", "CopierProfileId");

            return result;
        }

        /// <summary>
        /// Configuration must be set first, since it gives the copier type and the stored settings;
        /// a null configuration throws here.
        /// </summary>
        public CopierProfile ToProfile()
        {
            return (new CopierProfile()
            {
                CopierProfileId = _copierProfileId,
                Name = _profileName,
                CopierType = Configuration.Type,
                Config = Configuration.Serialize(),
                HostActivity = false,
                HostReplication = false,
                HostCodeProxyCounters = false,
                HostKeystrokeProxyCounters = false
            });
        }

        /// <summary>
        /// Only Xerox is supported; any other type throws ArgumentException naming the numeric type
        /// value.
        /// </summary>
        public static EmbeddedProfile Create(PACopierType copierType)
        {
            switch (copierType)
            {
                case PACopierType.Xerox:
                    return new XeroxEmbeddedProfile();
                default:
                    throw new ArgumentException(String.Format("Unsupported copier type {0} for embedded profile settings", (int)copierType), "copierType");
            }
        }

        /// <summary>
        /// Returns null, not an exception, when the record has no settings or is not a Xerox type,
        /// so callers must check the result.
        /// </summary>
        public static EmbeddedProfile Create(CopierProfile profile)
        {
            EmbeddedProfile settings = null;

            if (profile.Config != null)
            {
                switch (profile.CopierType)
                {
                    case PACopierType.Xerox:
                        settings = new XeroxEmbeddedProfile();
                        break;
                }
            }

            if (settings != null)
            {
                settings._copierProfileId = profile.CopierProfileId;
                settings._profileName = profile.Name;
                // The stored settings are read back as the profile's own configuration type.
                settings._configuration = settings._configuration.Deserialize(profile.Config);
            }

            return settings;
        }
    }
}
