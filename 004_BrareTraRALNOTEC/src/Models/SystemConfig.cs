namespace BrareTra.RALNOTEC.Models
{
    using BrareTra.RALNOTEC.Shared;
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// Caches important information about the setup of this application, to determine what features are available.
    /// </summary>
    [DataContract(Name = "SystemConfig", Namespace = "http://schemas.example/RALNOTEC")]
    public class SystemConfig
    {
        #region [     STATIC FIELDS     ] //-----[ STATIC FIELDS ]------------
        #endregion

        #region [     CONSTANTS     ] //-----[ CONSTANTS ]------------
        #endregion

        #region [    PROPERTIES    ] //-----[ PROPERTIES ]------------

        /// <summary>
        /// The required version of the database schema.
        /// </summary>
        public static int RequiredSchemaVersion
        {
            get
            {
                // Always 0. Because SchemaVersion omits its value when it is 0, a stored version
                // of 0 is not written when the config is serialized.
                return 0;
            }
        }

        /// <summary>
        /// The version of the schema stored in the database
        /// </summary>
        [DataMember(Name = "schemaVersion", EmitDefaultValue = false)]
        public int SchemaVersion { get; set; }

        /// <summary>
        /// The current state of the "wizard", which helps us provide the correct notices to the user.
        /// </summary>
        [DataMember(Name = "setupState", EmitDefaultValue = false)]
        public PASetupState SetupState { get; set; }

        /// <summary>
        /// An internal ID, used to help identify the instance. Used with git version control, to keep export updated.
        /// </summary>
        [DataMember(Name = "systemId", EmitDefaultValue = false)]
        public Guid SystemId { get; set; }

        /// <summary>
        /// An logo provided by the client for this reporting server
        /// </summary>
        [DataMember(Name = "clientLogo", EmitDefaultValue = false)]
        public ClientLogo ClientLogo { get; set; }
        #endregion

        #region [    PUBLIC METHODS    ] //-----[ PUBLIC METHODS ]------------
        #endregion
    }
}
