namespace BrareTra.RALNOTEC.Models
{
    using System.Text.RegularExpressions;

    /// <summary>
    /// Defines an XML content holder which can be stored in its entirety in one database field.
    /// </summary>
    /// <typeparam name="T">The type of class which should be serialized/deserialized</typeparam>
    public abstract class SettingsBlob<T> : ISettingsBlob<T>, IModelValidate where T : class, new()
    {
        #region [     STATIC FIELDS     ] //-----[ STATIC FIELDS ]------------
        #endregion

        #region [     CONSTANTS     ] //-----[ CONSTANTS ]------------

        private static readonly System.Text.RegularExpressions.Regex xmlRegex = null;

        #endregion

        private bool xmlChanged;

        public SettingsBlob()
        {
        }

        /// <summary>
        /// The xml version used for this particular blob.
        /// </summary>
        public int XmlVersion { get; set; }

        /// <summary>
        /// Converts the xml text provided into an instance of this class.
        /// </summary>
        /// <param name="xml">The XML text provided</param>
        /// <returns>An initialized instance of the class</returns>
        public virtual T FromXml(string xml)
        {
            // Returns default(T), which is null because T is constrained to a class, for any input
            // including null or empty text.
            return default(T);
        }

        /// <summary>
        /// Converts this class into a text property for a field in the database.
        /// </summary>
        /// <returns>The XML text</returns>
        public virtual string ToXml()
        {
            // Returns null for every instance regardless of property values or XmlVersion.
            return null;
        }

        /// <summary>
        /// When an older version of the settings, that has not been updated yet, the model might need to be rewritten.
        /// </summary>
        public virtual ValidateResult Validate()
        {
            // Returns null whatever XmlVersion holds, so this base version performs no rewrite of
            // older settings.
            return null;
        }

        /// <summary>
        /// Creates a clone of the existing version settings blob
        /// </summary>
        public T Copy()
        {
            // Returns default(T), which is null for a class type, so callers get no instance back.
            return default(T);
        }

        /// <summary>
        /// Some instances, such as our key databases, we require a static version, and when we add columns
        /// it won't alter the value saved.
        /// </summary>
        public virtual bool XmlForceUpdate
        {
            get
            {
                // The base always reports true; a derived blob overrides this to return false when
                // its stored value must stay fixed as columns are added.
                return true;
            }
        }
    }
}
