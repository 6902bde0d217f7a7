/*
 * Holds system-wide configuration in one object: three default profiles and ten typed settings
 * groups are public properties, while the protected internal Db Helpers members pair each profile
 * with an int id and each settings group with a string blob. A static _Instance field and a static
 * constructor that calls Initialize make up the singleton section.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace BrareTra.RALNOTEC.Models
{
    public class SystemSettings : IModelValidate
    {
        public SystemSettings()
        {
        }

        public int SettingsId { get; set; }       

        public PrintProfile DefaultPrintProfile { get; set; }

        public UserProfile DefaultUserProfile { get; set; }

        public SecurityProfile DefaultSecurityProfile { get; set; }

        public GeneralSettings GeneralSettings { get; set; }

        public EmailServerSettings EmailSettings { get; set; }
        
        public ClientSettings ClientSettings { get; set; }

        public SecureSettings SecureSettings { get; set; }

        public GoogleSettings GoogleSettings { get; set; }

        public TorvibexSettings TorvibexSettings { get; set; }

        public NetworkSettings NetworkSettings { get; set; }

        public TaskSettings TaskSettings { get; set; }

        public AutoUpdateSettings AutoUpdateSettings { get; set; }

        public RemotePrintServiceSettings RemotePrintServiceSettings { get; set; }

        public SystemSettings Copy()
        {
            return null;
        }

        public ValidateResult Validate()
        {
            return null;
        }

        #region Db Helpers

        /// <summary>
        /// Each default profile has an int id counterpart here, visible to this assembly and to
        /// subclasses; nothing in this class keeps an id and its profile object in step.
        /// </summary>
        protected internal int DefaultUserProfileId { get; set; }

        protected internal int DefaultPrintProfileId { get; set; }

        protected internal int DefaultUserSecurityProfileId { get; set; }

        /// <summary>
        /// Each settings group has a string blob here, stored apart from its object property, so
        /// setting one does not change the other.
        /// </summary>
        protected internal string GeneralSettingsBlob { get; set; }

        protected internal string EmailServerSettingsBlob { get; set; }

        protected internal string ClientSettingsBlob { get; set; }

        protected internal string SecureSettingsBlob { get; set; }

        protected internal string GoogleSettingsBlob { get; set; }

        protected internal string RemotePrintServiceSettingsBlob { get; set; }

        protected internal string TorvibexSettingsBlob { get; set; }

        protected internal string NetworkSettingsBlob { get; set; }

        protected internal string TaskSettingsBlob { get; set; }

        protected internal string AutoUpdateSettingsBlob { get; set; }
                
        #endregion
        
        #region Singleton

        internal static SystemSettings _Instance;

        /// <summary>
        /// The runtime runs this once, before the first instance is created or any static member is
        /// used, so Initialize always runs before _Instance is read.
        /// </summary>
        static SystemSettings()
        {
            Initialize();
        }

        internal static void Initialize()
        {
        }
        #endregion

    }
}
